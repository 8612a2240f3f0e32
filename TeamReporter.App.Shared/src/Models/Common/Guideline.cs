namespace TeamReporter.App.Shared.Models.Common
{
    /// <summary>
    /// The values double as the page indexes of the training settings tabs.
    /// </summary>
    public enum Guideline
    {
        Adult = 0,
        Child,
        Baby,
    }
}
