/*
 * Declares asynchronous guideline operations on a Zalrevel.Ble Device: enumerating a guideline by
 * number, activating one, building or fetching GuidelinesDescription values for an organisation or
 * a user-defined set, and toggling hand-position and pre-ventilation feedback. Every member takes
 * the target Device.
 */
using Zalrevel.Ble;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Guideline;
using System.Threading.Tasks;

namespace TeamReporter.App.Shared.Services
{
    public interface IGuidelinesService
    {
        Task<GuidelinesStatus> EnumerateGuideline(Device device, int number);

        Task<GuidelinesStatus> ActivateGuideline(Device device, int guidelineNumber);

        Task<GuidelinesDescription> SetAsUserDefinedGuideline(Device device, GuidelinesDescription description = null);

        /// <summary>
        /// Unlike the other Configure calls, this one also takes a CprProtocolEnum value.
        /// </summary>
        Task ConfigureAHAGuideline(Device device, CprProtocolEnum cprProtocol);

        Task<GuidelinesDescription> GetGuidelineDescription(Device device, GuidelinesOrganisation guidelinesOrganisation, GuidelinesDescription description = null);

        Task ConfigureSRFACGuideline(Device device);

        Task ChangeHandPositionAndPreVentilationFeedbackAsync(Device device, bool handPositionEnabled, bool preVentilationEnabled);

        Task ConfigureCustomGuidelineAsync(Device device);
    }
}
