/*
 * Edits depth and volume limits for one Guideline. The limits are stored through a settings
 * manager under keys built from the guideline's string form plus a constant suffix. Initialize
 * loads stored values, falling back to guideline defaults, so Guideline must be assigned before it
 * runs. SetDefaultSettings resets the values in memory only, and Save writes them back. If a
 * manikin is connected, Save also refreshes the session recording limits. Toggling
 * IsTooDeepCompressionEnabled rewrites UpperDepthValue, so the order of assignments in the loading
 * methods matters.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MvvmHelpers;
using MvvmHelpers.Commands;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels;
using Xamarin.Essentials;

namespace TeamReporter.App.Shared.ViewModels.ProfileModule
{
	public class GuidelineSettinsViewModel : BaseViewModel
	{
		#region Fields

		/// <summary>
		/// Starts as the shared UserSettingsStorageManager instance; every read and write goes
		/// through the SettingsManager property, so replacing it redirects all of them.
		/// </summary>
		private UserSettingsStorageManager settingsManager = UserSettingsStorageManager.Current;
		private bool isTooDeepCompressionEnabled;
		private DepthUnits depthUnits;
		private int maxDepth;
		private int maxVolume;
		private int minDepth;
		private int minVolume;
		private int upperDepthValue;
		private int lowerDepthValue;
		private int upperVolumeValue;
		private int lowerVolumeValue;
		private Guideline guideline;

		#endregion

		#region Properties

		public int MaxDepth
		{
			get => maxDepth;
			set
			{
				if (maxDepth == value)
					return;

				maxDepth = value;
				OnPropertyChanged(nameof(MaxDepth));
			}
		}

		public int MaxVolume
		{
			get => maxVolume;
			set
			{
				if (maxVolume == value)
					return;

				maxVolume = value;
				OnPropertyChanged(nameof(MaxVolume));
			}
		}

		public int MinDepth
		{
			get => minDepth;
			set
			{
				if (minDepth == value)
					return;

				minDepth = value;
				OnPropertyChanged(nameof(MinDepth));
			}
		}

		public int MinVolume
		{
			get => minVolume;
			set
			{
				if (minVolume == value)
					return;

				minVolume = value;
				OnPropertyChanged(nameof(MinVolume));
			}
		}

		public int UpperDepthValue
		{
			get => upperDepthValue;
			set
			{
				if (upperDepthValue == value)
					return;

				upperDepthValue = value;
				OnPropertyChanged(nameof(UpperDepthValue));
			}
		}

		public int LowerDepthValue
		{
			get => lowerDepthValue;
			set
			{
				if (lowerDepthValue == value)
					return;

				lowerDepthValue = value;
				OnPropertyChanged(nameof(LowerDepthValue));
			}
		}

		public int UpperVolumeValue
		{
			get => upperVolumeValue;
			set
			{
				if (upperVolumeValue == value)
					return;

				upperVolumeValue = value;
				OnPropertyChanged(nameof(UpperVolumeValue));
			}
		}

		public int LowerVolumeValue
		{
			get => lowerVolumeValue;
			set
			{
				if (lowerVolumeValue == value)
					return;

				lowerVolumeValue = value;
				OnPropertyChanged(nameof(LowerVolumeValue));
			}
		}

		public DepthUnits DepthUnits
		{
			get => depthUnits;
			set
			{
				if (depthUnits == value)
					return;

				depthUnits = value;
                // The stored numbers do not change with the units, but every depth-related
                // property is re-announced so bindings re-read and re-render them.
                OnPropertyChanged(nameof(DepthUnits));
                OnPropertyChanged(nameof(MaxDepth));
                OnPropertyChanged(nameof(MinDepth));
                OnPropertyChanged(nameof(LowerDepthValue));
                OnPropertyChanged(nameof(UpperDepthValue));
                OnPropertyChanged(nameof(IsTooDeepCompressionEnabled));
			}
		}

		public Guideline Guideline
		{
			get => guideline;
			set
			{
				if (guideline == value)
					return;

				guideline = value;
				OnPropertyChanged(nameof(Guideline));
			}
		}

		public UserSettingsStorageManager SettingsManager
		{
			get => settingsManager;
			set
			{
				if (Equals(settingsManager, value))
					return;

				settingsManager = value;
				OnPropertyChanged(nameof(SettingsManager));
			}
		}

		public bool IsTooDeepCompressionEnabled
		{
			get => isTooDeepCompressionEnabled;
			set
			{
				// Unlike the other setters there is no equality check, so assigning the same value
				// still notifies and recomputes UpperDepthValue.
				isTooDeepCompressionEnabled = value;
				OnPropertyChanged(nameof(IsTooDeepCompressionEnabled));

				if (value)
				{
					// When enabled, the upper depth is reloaded from storage, or from the
					// guideline default if none is stored; int.Parse throws if the stored text is
					// not an integer.
					UpperDepthValue = int.Parse(SettingsManager.GetSetting($"{Guideline}{ManikinSettingsConstants.UpperDepth}",
										ManikinSettingsConstants.GetDefaultUpperDepth(Guideline).ToString()));
				}

				else
				{
					// When disabled, the upper depth is pinned to the ceiling, e.g. with MaxDepth
					// 70 the upper limit becomes 70.
					UpperDepthValue = MaxDepth;
				}
			}
		}

		public AsyncCommand OpenFAQCommand { get; }

		#endregion

		public GuidelineSettinsViewModel()
		{
			OpenFAQCommand = new AsyncCommand(OnOpenFAQAsync);
		}

		public void Initialize()
		{
			// Both minimums share the same detection threshold through the chained assignment.
			MinDepth = MinVolume = ManikinSettingsConstants.MinimumValueForDetection;

			LowerDepthValue = int.Parse(SettingsManager.GetSetting($"{Guideline}{ManikinSettingsConstants.LowerDepth}",
								ManikinSettingsConstants.GetDefaultLowerDepth(Guideline).ToString()));

			// This value is assigned again by the IsTooDeepCompressionEnabled setter below: either
			// the same stored value or MaxDepth.
			UpperDepthValue = int.Parse(SettingsManager.GetSetting($"{Guideline}{ManikinSettingsConstants.UpperDepth}",
								ManikinSettingsConstants.GetDefaultUpperDepth(Guideline).ToString()));

			LowerVolumeValue = int.Parse(SettingsManager.GetSetting($"{Guideline}{ManikinSettingsConstants.LowerVolume}",
								ManikinSettingsConstants.GetDefaultLowerVolume(Guideline).ToString()));

			UpperVolumeValue = int.Parse(SettingsManager.GetSetting($"{Guideline}{ManikinSettingsConstants.UpperVolume}",
								ManikinSettingsConstants.GetDefaultUpperVolume(Guideline).ToString()));

			// Assigned last because its setter recomputes UpperDepthValue; bool.Parse throws on
			// text other than a boolean.
			IsTooDeepCompressionEnabled = bool.Parse(SettingsManager.GetSetting($"{Guideline}{ManikinSettingsConstants.IsTooDeepCompressionEnabled}",
											ManikinSettingsConstants.DefaultIsTooDeepCompressionEnabled.ToString()));
		}

        /// <summary>
        /// Restores guideline defaults in memory only; nothing is persisted until Save is called.
        /// </summary>
        public void SetDefaultSettings()
        {
            MinDepth = MinVolume = ManikinSettingsConstants.MinimumValueForDetection;
            LowerDepthValue = ManikinSettingsConstants.GetDefaultLowerDepth(Guideline);
            UpperDepthValue = ManikinSettingsConstants.GetDefaultUpperDepth(Guideline);
            UpperVolumeValue = ManikinSettingsConstants.GetDefaultUpperVolume(Guideline);
            LowerVolumeValue = ManikinSettingsConstants.GetDefaultLowerVolume(Guideline);
            // The setter runs here too, so UpperDepthValue then follows the rule in
            // IsTooDeepCompressionEnabled rather than staying at the default set above.
            IsTooDeepCompressionEnabled = ManikinSettingsConstants.DefaultIsTooDeepCompressionEnabled;
        }

        [AsyncErrorHandler]
		public async Task Save()
		{
			// The same string form is used in Initialize's key interpolation, so saved keys match
			// the ones read back.
			var guideline = Guideline.ToString();

			// Records that this guideline now has saved settings alongside the limits themselves.
			SettingsManager.AddSetting($"{guideline}{ManikinSettingsConstants.GuidelineIsSet}", true.ToString());
			SettingsManager.AddSetting($"{guideline}{ManikinSettingsConstants.LowerDepth}", LowerDepthValue.ToString());
			SettingsManager.AddSetting($"{guideline}{ManikinSettingsConstants.LowerVolume}", LowerVolumeValue.ToString());
			SettingsManager.AddSetting($"{guideline}{ManikinSettingsConstants.UpperVolume}", UpperVolumeValue.ToString());
			// With too-deep detection off, the in-memory upper depth equals MaxDepth, so the
			// guideline default is stored instead and re-enabling later loads a guideline value.
			SettingsManager.AddSetting($"{guideline}{ManikinSettingsConstants.UpperDepth}", !isTooDeepCompressionEnabled
											? ManikinSettingsConstants.GetDefaultUpperDepth(Guideline).ToString()
											: UpperDepthValue.ToString());
			SettingsManager.AddSetting($"{guideline}{ManikinSettingsConstants.IsTooDeepCompressionEnabled}", IsTooDeepCompressionEnabled.ToString());

			// Session limits are recomputed only while a manikin is connected; DefineLimits'
			// result replaces SessionLimitsSettings.
			if (ManikinManager.Current.IsConnected)
			{
				var sessionRecordingManager = SessionRecordingManager.Current;

				sessionRecordingManager.SessionLimitsSettings = await ManikinManager.Current.DefineLimits();
			}
		}

		private Task OnOpenFAQAsync()
		{
			// Opens the FAQ link in the platform's preferred browser mode.
			return Browser.OpenAsync(UriConstants.FAQPageLink, BrowserLaunchMode.SystemPreferred);
		}
	}
}
