/*
 * Settable model identifying a guideline set: a number, a user-defined flag, a year, organization,
 * geographic region and patient age type. It also stores the modification day, month and year as
 * separate nullable ints.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class GuidelinesDescription : IGuidelinesDescription
    {
        public int? Number { get; set; }
        public bool? IsUserDefined { get; set; }
        public int? Year { get; set; }
        public string Organization { get; set; }
        public string GeographicRegion { get; set; }
        public string PatientAgeType { get; set; }
        public int? ModifiedDay { get; set; }
        public int? ModifiedMonth { get; set; }
        public int? ModifiedYear { get; set; }
    }
}
