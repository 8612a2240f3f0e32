using System.ComponentModel;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction;

#pragma warning disable CS1591

public partial interface IScanner : ILoggableObject, INotifyPropertyChanged
{
}
