/*
 * Holds a manikin's type, serial number, firmware list and lifetime data. The two object-valued
 * setters do not store what they are given: they pass it through MapAndValidate into the concrete
 * HardwareCanInfo and LifeTimeData models, and reads return that result.
 */
using System.Collections.Generic;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.LifeTime;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.DeviceInfo
{
    public class ManikinInfo : IManikinInfo
    {
        private ILifetimeData _lifetimeData;
        private List<IHardwareCanInfo> _firmwareVersion;

        public string ManikinType { get; set; }
        public string SerialNumber { get; set; }

        public List<IHardwareCanInfo> FirmwareVersion
        {
            get => _firmwareVersion;
            // The stored list is built fresh from MapList's output, so it is a different list
            // object from the one assigned.
            set => _firmwareVersion = new List<IHardwareCanInfo>(MapAndValidate.MapList<IHardwareCanInfo, HardwareCanInfo>(value));
        }

        public ILifetimeData LifetimeData
        {
            get => _lifetimeData;
            set => _lifetimeData = MapAndValidate.Map<ILifetimeData, LifeTimeData>(value);
        }
    }
}
