/*
 * Holds a manikin's device details, such as type, serial number, totals, battery level, lifetime
 * data and hardware version entries, as bindable properties. Each setter first compares the
 * incoming value with the stored one and returns early when they match, so PropertyChanged is
 * raised only for real changes. Listeners get the property's own name, supplied by
 * CallerMemberName through the shared OnPropertyChanged helper.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.LifeTime;

namespace TeamReporter.App.Shared.Models.ConnectionModule
{
    public class ManikinDeviceInfo : Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo.IManikinInfo, INotifyPropertyChanged
    {
        private string _manikinType;
        private string _serialNumber;
        private string _totalComperssions;
        private string _totalVentilations;
        private double _batteryLevel;
        private byte _warningFeedbackTimeoutInSeconds;
        /// <summary>
        /// Starts as a new LifeTimeData object, so LifetimeData is not null until a caller assigns
        /// null.
        /// </summary>
        private ILifetimeData _lifetimeData = new LifeTimeData();
        /// <summary>
        /// Starts as an empty list rather than null, so callers can enumerate or add entries
        /// straight away.
        /// </summary>
        private List<IHardwareCanInfo> _firmwareVersion = new List<IHardwareCanInfo>();

        public string ManikinType
        {
            get => _manikinType;
            set
            {
                // string.Equals is an ordinal comparison that treats two nulls as equal, so
                // setting null over null raises nothing.
                if (string.Equals(_manikinType, value)) return;
                _manikinType = value;
                OnPropertyChanged();
            }
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (string.Equals(_serialNumber, value)) return;
                _serialNumber = value;
                OnPropertyChanged();
            }
        }

        public string TotalComperssions
        {
            get => _totalComperssions;
            set
            {
                if (string.Equals(_totalComperssions, value)) return;
                _totalComperssions = value;
                OnPropertyChanged();
            }
        }

        public string TotalVentilations
        {
            get => _totalVentilations;
            set
            {
                if (string.Equals(_totalVentilations, value)) return;
                _totalVentilations = value;
                OnPropertyChanged();
            }
        }

        public double BatteryLevel
        {
            get => _batteryLevel;
            set
            {
                // Uses plain == on doubles, so assigning NaN while NaN is stored still raises a
                // change, because NaN never equals itself.
                if (_batteryLevel == value) return;
                _batteryLevel = value;
                OnPropertyChanged();
            }
        }

        public byte WarningFeedbackTimeoutInSeconds
        {
            get => _warningFeedbackTimeoutInSeconds;
            set
            {
                if (_warningFeedbackTimeoutInSeconds == value) return;
                _warningFeedbackTimeoutInSeconds = value;
                OnPropertyChanged();
            }
        }

        public ILifetimeData LifetimeData
        {
            get => _lifetimeData;
            set
            {
                // The static object.Equals returns true for the same reference or two nulls, and
                // otherwise calls the stored object's own Equals.
                if (Equals(_lifetimeData, value)) return;
                _lifetimeData = value;
                OnPropertyChanged();
            }
        }

        public List<IHardwareCanInfo> FirmwareVersion
        {
            get => _firmwareVersion;
            set
            {
                // Compares list references, so adding or removing items in the existing list
                // raises no notification; only assigning a different list does.
                if (Equals(_firmwareVersion, value)) return;
                _firmwareVersion = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, so SerialNumber's setter reports
        /// "SerialNumber" without passing it.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips raising the event when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
