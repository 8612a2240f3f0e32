/*
 * Describes which guideline set applies: its number, year, organization, region and patient age
 * type, and whether a user defined it. It also holds the date of its last change.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace TeamReporter.DataBase.Models.Guideline
{
    public class GuidelinesDescription : IGuidelinesDescription
    {
        public int? Number { get; set; }
        public bool? IsUserDefined { get; set; }
        public int? Year { get; set; }
        public string Organization { get; set; }
        public string GeographicRegion { get; set; }
        public string PatientAgeType { get; set; }
        /// <summary>
        /// The change date is kept as three separate nullable parts rather than one date value.
        /// </summary>
        public int? ModifiedDay { get; set; }
        public int? ModifiedMonth { get; set; }
        public int? ModifiedYear { get; set; }
    }
}
