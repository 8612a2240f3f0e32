/*
 * Holds the library's tunable settings as bindable properties on a replaceable static instance and
 * stores that instance as JSON in the platform preferences. Load reads the stored JSON and falls
 * back to defaults when nothing usable is stored. Save writes the current instance, and auto-save
 * hooks property changes so that each change triggers Save. Property getters return built-in
 * defaults until a value is set.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Zalrevel.Helpers;
using Xamarin.Essentials;
using Zalrevel.Ble.Abstraction;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble
{
    public class Configuration : BindableObject, IConfiguration
    {
        public Configuration()
        {
        }

        /// <summary>
        /// Load replaces this object wholesale, so code that cached Instance keeps the old object.
        /// </summary>
        public static Configuration Instance { get; private set; } = new();
        public static void Load(Configuration configuration)
        {
            Instance = configuration;
        }

        private const string PreferencesSharedName = "Zalrevel.Ble";
        private const string PreferencesSharedKey = "Configuration";

        public static void Save()
        {
            try
            {
                // The whole current instance is serialized. Failures are logged and not rethrown.
                var json = JsonConvert.SerializeObject(Instance);
                Preferences.Set(PreferencesSharedKey, json, PreferencesSharedName);
            }
            catch (Exception e)
            {
                Logger.Error(e, PreferencesSharedKey);
            }
        }

        /// <summary>
        /// Load config from preferences
        /// </summary>
        public static void Load()
        {
            try
            {
                // When nothing is stored the lookup yields null, JsonConvert throws on the null
                // string, and the catch installs a fresh default instance. Malformed JSON takes
                // the same path.
                var json = Preferences.Get(PreferencesSharedKey, null, PreferencesSharedName);
                Load(JsonConvert.DeserializeObject<Configuration>(json!));
            }
            catch (Exception)
            {
                Load(new Configuration());
            }
        }

        public static void StartAutoSave()
        {
            // Subscribes to the instance current at call time, so call this after Load. A later
            // Load swaps Instance and leaves the handler on the previous object.
            Instance.PropertyChanged += ConfigurationOnPropertyChanged;
        }

        public static void StopAutoSave()
        {
            // Must run against the same instance that StartAutoSave subscribed to, or the handler
            // stays attached.
            Instance.PropertyChanged -= ConfigurationOnPropertyChanged;
        }

        private static void ConfigurationOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change saves the whole configuration.
            Save();
        }

        /// <summary>
        /// Delay in Ms after which an idle/suspended/crashed device is disconnected
        /// </summary>
        public int IdleTimeoutInMilliseconds
        {
            // Defaults apply until a value is set, and they are what a fresh instance or a failed
            // load exposes.
            get => GetValue(10_000);
            set => SetValue(value);
        }

        /// <summary>
        /// Delay in Ms after which a connection is aborted
        /// </summary>
        public int PreConnectionPingTimeout
        {
            get => GetValue(10_000);
            set => SetValue(value);
        }

        /// <summary>
        /// Maximum number of simultaneous connections
        /// </summary>
        public int MaxSimultaneousConnections
        {
            get => GetValue(6);
            set => SetValue(value);
        }

        /// <summary>
        /// Behavior of service exploration
        /// </summary>
        public ServicesExplorationBehavior ServicesExplorationBehavior
        {
            get => GetValue(ServicesExplorationBehavior.WhenNeeded);
            set => SetValue(value);
        }

        /// <summary>
        /// Behavior of authentication
        /// </summary>
        public AuthenticationBehavior AuthenticationBehavior
        {
            get => GetValue(AuthenticationBehavior.WhenNeeded);
            set => SetValue(value);
        }

        /// <summary>
        /// Range from 1-0;
        /// </summary>
        public double BatteryLevelFullGoodThreshold
        {
            // The three battery thresholds default to descending values: 0.75, then 0.5, then 0.2.
            get => GetValue(0.75);
            set => SetValue(value);
        }

        /// <summary>
        /// Range from 1-0;
        /// </summary>
        public double BatteryLevelGoodBadThreshold
        {
            get => GetValue(0.5);
            set => SetValue(value);
        }

        /// <summary>
        /// Range from 1-0;
        /// </summary>
        public double BatteryLevelBadEmptyThreshold
        {
            get => GetValue(0.2);
            set => SetValue(value);
        }

        /// <summary>
        /// Range from 1-0;
        /// </summary>
        public double SignalStrengthPerfectGoodThreshold
        {
            // The two signal thresholds also default to descending values: 0.65, then 0.4.
            get => GetValue(0.65);
            set => SetValue(value);
        }

        /// <summary>
        /// Range from 1-0;
        /// </summary>
        public double SignalStrengthGoodBadThreshold
        {
            get => GetValue(0.4);
            set => SetValue(value);
        }
    }
}
