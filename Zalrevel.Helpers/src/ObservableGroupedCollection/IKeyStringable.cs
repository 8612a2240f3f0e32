namespace Zalrevel.Helpers.ObservableGroupedCollection {
    /// <summary>
    /// Exposes a key in string form through KeyAsString.
    /// </summary>
    public interface IKeyStringable {
        string KeyAsString { get; }
    }
}
