using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Model.Enums;

namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    /// <summary>
    /// The manikin's feedback as the compression stack shows it.
    /// </summary>
    public class CompressionViewFeedback : IFeedback
    {
        public CompressionStackFeedback CompressionStackFeedback { get; set; }

        public int FeedbackLevel { get; set; }
    }
}
