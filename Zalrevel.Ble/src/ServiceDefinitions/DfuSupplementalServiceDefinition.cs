using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.DfuControl;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Puts a module of the device into or out of firmware update mode; the result is notified on
    /// Control Response.
    /// </summary>
    [ServiceDefinition]
    public static class DfuSupplementalServiceDefinition
    {
        public static readonly string Name = "DFU Supplemental Service";
        public static readonly Guid Id = new ("00900090-D746-4092-84E7-DAD34863FE4A");

        public static readonly CharacteristicAccessService<DfuControlObject> DfuControl      = CharacteristicAccessService.Create<DfuControlObject>(new Guid("00900091-D746-4092-84E7-DAD34863FE4A"), "DFU Control");
        public static readonly CharacteristicAccessService<DfuControlResult> ControlResponse = CharacteristicAccessService.CreateForEnum<DfuControlResult>(new Guid("00900092-D746-4092-84E7-DAD34863FE4A"), "Control Response");
    }
}
