/*
 * Names the CPRmeter 2 command service by its GUID and binds its two characteristics to typed
 * values: commands are CprMeterCommand objects, responses are CprMeterResponse objects.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Message channel of the CPRmeter 2: commands are written, responses arrive as notifications.
    /// </summary>
    [ServiceDefinition]
    public static class CprMeterCommandService
    {
        public static readonly string Name = "CPRmeter Command Service";
        /// <summary>
        /// The characteristic ids below count up from this id in the first group, from B0 to B1 and
        /// B2, and keep the same suffix.
        /// </summary>
        public static readonly Guid Id = new ("00B000B0-D746-4092-84E7-DAD34863FE4A");

        public static readonly CharacteristicAccessService<CprMeterCommand>  Command  = CharacteristicAccessService.Create<CprMeterCommand>(new Guid("00B000B1-D746-4092-84E7-DAD34863FE4A"), "Command");
        public static readonly CharacteristicAccessService<CprMeterResponse> Response = CharacteristicAccessService.Create<CprMeterResponse>(new Guid("00B000B2-D746-4092-84E7-DAD34863FE4A"), "Response");
    }
}
