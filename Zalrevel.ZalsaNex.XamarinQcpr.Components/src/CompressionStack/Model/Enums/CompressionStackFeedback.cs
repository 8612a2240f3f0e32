namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Model.Enums
{
    /// <summary>
    /// Kinds of corrective feedback shown on the compression stack.
    /// </summary>
    public enum CompressionStackFeedback
    {
        FeedbackIncompleteRelease,
        FeedbackCompressionTooShallow,
        FeedbackCompressionTooDeep,
        // Rate feedback; the compression stack shows no arrow for it.
        SlowerCompression,
        FasterCompression
    }
}
