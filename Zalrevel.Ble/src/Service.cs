/*
 * A GATT service of a Device that explores its characteristics lazily and answers every lookup
 * from the cached list. Each lookup first awaits ExploreCharacteristicsAsync, which a one-slot
 * semaphore serialises and which skips native exploration while the list is non-empty.
 * ClearCharacteristicsAsync stops notify listeners and empties the list, so the next lookup
 * explores again. Lookup failures are logged and turned into false or null instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Bluetooth;
using Zalrevel.Ble.Abstraction;
using Zalrevel.Ble.Specific;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;
using static Zalrevel.Ble.LoggingFlags;

namespace Zalrevel.Ble {
	public partial class Service : BindableObject, IService {
		public Device Device { get; }
		public Guid Id { get; }
		public string Name { get; }

		protected readonly List<Characteristic> Characteristics = new List<Characteristic>();

		private readonly SemaphoreSlim _exploreCharacteristicSemaphoreSlim = new SemaphoreSlim(1);

		protected Service(Device device, Guid id) {
			Device = device;
			Id = id;
			// An id missing from Known.Services takes the name stored under Guid.Empty and is
			// traced as an unknown service.
			Name = Known.Services.ContainsKey(Id) ? Known.Services[Id] : Known.Services[Guid.Empty];

			if (!Known.Services.ContainsKey(Id)) {
				this.Trace($"! : {this} was found in {device}", nameof(ServiceAndCharacteristicsExploration), ".ctor");
			}
		}

		public override string ToString() {
			return $"{Device.DeviceType} {Device.Name} > {Name} ({Id})";
		}

		public async Task ExploreCharacteristicsAsync(bool clearBeforeExploring = false) {
			// The non-short-circuit & evaluates both operands, but clearing runs only when both
			// hold, and it runs before the semaphore is taken.
			if (Characteristics.Any() & clearBeforeExploring) {
				await ClearCharacteristicsAsync();
			}

			try {
				await _exploreCharacteristicSemaphoreSlim.WaitAsync();

				// A list already filled by an earlier or waiting call ends the work here, so
				// concurrent callers cause only one native exploration.
				if (Characteristics.Any()) {
					return;
				}

				this.Info("Exploring characteristics", nameof(ServiceAndCharacteristicsExploration), nameof(ExploreCharacteristicsAsync));

				try {
					// The same text is removed in finally, so the device is not left busy when
					// native exploration throws.
					Device.AddIsBusy($"Exploring Characteristics in {Id}");

					await NativeExploreCharacteristicsAsync();
				}
				catch (Exception exc) {
					// The error is logged and not rethrown, so callers continue with whatever the
					// list holds, possibly nothing.
					this.Error(exc, nameof(ServiceAndCharacteristicsExploration), nameof(ExploreCharacteristicsAsync));
				}
				finally {
					Device.RemoveIsBusy($"Exploring Characteristics in {Id}");
				}

				this.Trace($"Explored characteristics, found {Characteristics.Count} : {string.Join("\t", Characteristics)}", nameof(ServiceAndCharacteristicsExploration), nameof(ExploreCharacteristicsAsync));
			}
			finally {
				_exploreCharacteristicSemaphoreSlim.Release();
			}
		}

		public async Task ClearCharacteristicsAsync() {
			this.Trace("Clearing characteristics", nameof(ServiceAndCharacteristicsExploration), nameof(ClearCharacteristicsAsync));

			// ToList takes a snapshot, so the list is not enumerated across the awaits of
			// StopListeningAsync.
			foreach (var listeningCharacteristic in Characteristics
				.Where(c => c.IsNotify && c.IsListening)
				.ToList()) {
				await listeningCharacteristic.StopListeningAsync();
			}

			lock (Characteristics) {
				Characteristics.Clear();
			}
		}

		public async Task<bool> HasCharacteristicAsync(Guid id) {
			try {
				await ExploreCharacteristicsAsync();

				return Characteristics.Any(characteristic => characteristic.Id == id);
			}
			catch (Exception e) {
				this.Error(e, nameof(ServiceAndCharacteristicsExploration), nameof(HasCharacteristicAsync));
				return false;
			}
		}

		public Task<Characteristic> GetCharacteristicOrDefaultAsync(Guid id) {
			return GetCharacteristicOrDefaultAsync(characteristic => characteristic.Id == id);
		}

		public async Task<Characteristic> GetCharacteristicOrDefaultAsync(Func<Characteristic, bool> filter) {
			try {
				await ExploreCharacteristicsAsync();

				// SingleOrDefault throws when more than one characteristic passes the filter; the
				// catch then logs it and returns null.
				return Characteristics.SingleOrDefault(filter);
			}
			catch (Exception e) {
				this.Error(e, nameof(ServiceAndCharacteristicsExploration), nameof(GetCharacteristicOrDefaultAsync));
				return null;
			}
		}

		public async Task<IEnumerable<Characteristic>> GetCharacteristicsAsync(Func<Characteristic, bool> filter = null) {
			try {
				await ExploreCharacteristicsAsync();

				// With a filter, this returns a lazy Where over the live list, evaluated only when
				// enumerated; without one, it returns a copy.
				return filter != null ? Characteristics.Where(filter) : Characteristics.ToList();
			}
			catch (Exception e) {
				this.Error(e, nameof(ServiceAndCharacteristicsExploration), nameof(GetCharacteristicsAsync));
				return null;
			}
		}
	}
}
