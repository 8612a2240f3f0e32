using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;
using TeamReporter.App.Shared.Localization.SessionFeedModule;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels.SessionFeedModule;

using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components.SessionFeedModule
{
    public partial class SessionFeedView : BaseContentView<SessionFeedViewModel>
    {
    }
}
