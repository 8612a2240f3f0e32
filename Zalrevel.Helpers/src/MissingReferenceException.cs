/*
 * Defines an exception type with only a parameterless constructor and no data of its own.
 */
namespace Zalrevel.Helpers
{
    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException() {}
    }
}
