/*
 * Contract for reading the running app's name, package namespace and version as strings.
 */
namespace JsonEvents.CPREvents.ClientSpecificClass.Abstractions
{
    public interface IApplicationInfo 
    {
        string GetApplicationName();
        string GetApplicationNameSpace();
        string GetApplicationVersion();
    }
}
