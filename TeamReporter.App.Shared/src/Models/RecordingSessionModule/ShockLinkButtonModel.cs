/*
 * Shock-link models: the button model holds an image for each of its default, selected and
 * awaiting states, plus priority, rhythm and label text, while the data model pairs a
 * ShockLinkType with rhythm and priority.
 */
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    public class ShockLinkButtonModel
    {
        public ImageSource DefaultStateImageSource { get; set; }

        public ImageSource SelectedStateImageSource { get; set; }

        public ImageSource AwaitingStateImageSource { get; set; }

        public int Priority { get; set; }

        public int Rhytm { get; set; }

        public string Text { get; set; }
    }

    public class ShockLinkDataModel
    {
        public ShockLinkType ShockLinkType { get; set; }

        public int Rhytm { get; set; }

        public int Priority { get; set; }
    }       
}
