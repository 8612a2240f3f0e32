
/*
 * Title, subtitle, SVG source and an untyped extra object for one welcome carousel item.
 */
namespace TeamReporter.App.Shared.Models.WelcomeModule
{
    public class CarouselDataModel
    {
        #region Public Properties

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string SvgSource { get; set; }

        public object AdditionalInformation { get; set; }
        #endregion
    }
}
