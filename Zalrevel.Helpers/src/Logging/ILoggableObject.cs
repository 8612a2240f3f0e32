namespace Zalrevel.Helpers.Logging {
    /// <summary>
    /// Marks an object that logs through LoggableObjectExtensions; its ToString() heads every line.
    /// </summary>
    public interface ILoggableObject {
    }
}
