using System.Threading.Tasks;
using Zalrevel.Ble;
using Zalrevel.Ble.ServiceDefinitions;

namespace TeamReporter.App.Shared.Services.Interfaces
{
    public interface IAedLinkService
    {
        /// <summary>
        /// Writes the ECG rhythm the AED skin simulates from now on.
        /// </summary>
        Task SetCurrentRhythm(Device device, AedEcgRhythms rhythm);
    }
}
