/*
 * The component that reported a simulation event, written as snake_case strings;
 * InstructorApplication becomes "instructor_application".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum SimulationReporter
    {
        ASLConnector,
        InstructorApplication,
        Manikin,
        PatientMonitorApplication,
        Scenario,
    }
}
