using System;

namespace TeamReporter.App.Shared.AOP.Attributes
{
    /// <summary>
    /// Marks a method for the LogAspect aspect. It is a marker only: no weaver runs in this build, so
    /// exceptions of the marked method reach its caller unchanged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class LogAspectAttribute : Attribute
    {
    }
}
