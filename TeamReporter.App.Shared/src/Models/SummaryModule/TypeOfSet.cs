namespace TeamReporter.App.Shared.Models.SummaryModule
{
    /// <summary>
    /// The highlight sets of the summary video; up to three are shown, one per value.
    /// </summary>
    public enum TypeOfSet
    {
        Compression,
        Ventilation,
        Transition,
    }
}
