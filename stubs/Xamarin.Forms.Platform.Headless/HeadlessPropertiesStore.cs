// Stand-in for a platform's store of Application.Properties (Xamarin.Forms' IDeserializer) on the headless
// platform: properties.json in the app's data folder (the Essentials stand-in's DataFolder), each value
// kept with its type, so they survive a restart as on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Headless
{
    sealed class HeadlessPropertiesStore : IDeserializer
    {
        static string FilePath => Path.Combine(Xamarin.Essentials.DataFolder.Path, "properties.json");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(FilePath))
            {
                foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
                    properties[entry.Key] = Convert.ChangeType(entry.Value[1], Type.GetType(entry.Value[0]));
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            var stored = properties.Where(p => p.Value is IConvertible)
                .ToDictionary(p => p.Key, p => new[] { p.Value.GetType().FullName, Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture) });
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
            return Task.CompletedTask;
        }
    }
}
