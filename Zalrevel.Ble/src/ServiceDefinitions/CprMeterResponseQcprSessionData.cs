namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Typed response for its message id; nothing reads its parameters, so it adds no member to
    /// the base response.
    /// </summary>
    public class CprMeterResponseQcprSessionData : CprMeterResponse
    {
    }
}
