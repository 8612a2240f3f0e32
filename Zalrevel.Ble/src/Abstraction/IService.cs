/*
 * Describes a service that belongs to a Device and has a Guid and a name. Its characteristics can
 * be explored, cleared and queried asynchronously by Guid or by predicate. The explore call takes
 * a flag that asks for a clear before exploring.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction;

#pragma warning disable CS1591

[SuppressMessage("ReSharper", "UnusedMemberInSuper.Global")]
public interface IService : ILoggableObject, INotifyPropertyChanged
{
    Device Device { get; }
    Guid Id { get; }
    string Name { get; }
    string ToString();

    Task ExploreCharacteristicsAsync(bool clearBeforeExploring = false);

    Task ClearCharacteristicsAsync();

    Task<bool> HasCharacteristicAsync(Guid id);
    
    Task<Characteristic> GetCharacteristicOrDefaultAsync(Guid id);
    Task<Characteristic> GetCharacteristicOrDefaultAsync(Func<Characteristic, bool> filter);
    
    Task<IEnumerable<Characteristic>> GetCharacteristicsAsync(Func<Characteristic, bool> filter = null);
}
