/*
 * Keeps a process-wide table mapping flag names to minimum log levels. Callers fill it through
 * SetFlag and SetFlags and query it through HasFlag and HasFlags.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zalrevel.Helpers.Logging {
    public static class Flags {
        /// <summary>
        /// Seeded with "NoFlag" at Trace, so messages logged under the default flag pass at Trace
        /// and at any level comparing above it.
        /// </summary>
        private static Dictionary<string, LogLevel> FlagList { get; } = new Dictionary<string, LogLevel> {{"NoFlag", LogLevel.Trace}};

        public static void SetFlag(string flag, LogLevel shouldLog) {
            if (FlagList.ContainsKey(flag)) {
                FlagList[flag] = shouldLog;
            }
            else {
                FlagList.Add(flag, shouldLog);
            }
        }

        public static void SetFlags(string[] flags, LogLevel shouldLog) {
            foreach (var flag in flags) {
                SetFlag(flag, shouldLog);
            }
        }

        public static void SetFlags(IDictionary<string, LogLevel> flags) {
            foreach (var flag in flags) {
                SetFlag(flag.Key, flag.Value);
            }
        }

        public static bool HasFlag(string flag, LogLevel logLevel) {
            // An unregistered flag never passes, and a registered one passes when the requested
            // level compares at or above its stored threshold.
            return FlagList.ContainsKey(flag) && logLevel >= FlagList[flag];
        }

        public static bool HasFlags(string[] flags, LogLevel shouldLog) {
            // An empty array yields true, since All over no elements is true.
            return flags.All(flag => HasFlag(flag, shouldLog));
        }
    }
}
