/*
 * Records a delivered shock's pre-shock and post-shock times. PeriShock is always their sum, so
 * 3000 and 2000 give 5000, and its setter discards any written value.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.DataBase.Models
{
    public class ShockEventModel : BaseEventModel, IShockDeliveredEvent
    {
        public long PreShock { get; set; }

        public long PostShock { get; set; }

        public long PeriShock
        {
            get => this.PreShock + this.PostShock;
            set { }
        }
    }
}
