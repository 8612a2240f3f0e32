/*
 * Describes one guideline set. It holds a number, a user-defined flag, a year, the organisation,
 * region and patient age type as enums, and a day-month-year modification stamp. FromByteArray and
 * ToByteArray walk the nine fields in the same order, with the three enums going through ToEnum
 * and Append. ModifiedDate combines the three stamp fields into a DateTime each time it is read.
 */
using System;
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class GuidelinesDescription : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public byte Number { get; set; }
        public bool IsUserDefined { get; set; }
        public ushort Year { get; set; }
        public GuidelinesOrganisation Organization { get; set; }
        public GeographicRegion GeographicRegion { get; set; }
        public PatientAgeType PatientAgeType { get; set; }
        public byte ModifiedDay { get; set; }
        public byte ModifiedMonth { get; set; }
        public ushort ModifiedYear { get; set; }

        /// <summary>
        /// A new DateTime is built on every access. The constructor throws
        /// ArgumentOutOfRangeException when the stored fields are not a real date, as with the
        /// default zero values before FromByteArray runs.
        /// </summary>
        public DateTime ModifiedDate => new DateTime(ModifiedYear, ModifiedMonth, ModifiedDay);

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            Number = byteArray.ToByte(ref offset);
            IsUserDefined = byteArray.ToBoolean(ref offset);
            Year = byteArray.ToUInt16(ref offset);
            // The three enums sit between Year and ModifiedDay, so the width that ToEnum reads for
            // each of them decides where the stamp begins.
            Organization = byteArray.ToEnum<GuidelinesOrganisation>(ref offset);
            GeographicRegion = byteArray.ToEnum<GeographicRegion>(ref offset);
            PatientAgeType = byteArray.ToEnum<PatientAgeType>(ref offset);
            ModifiedDay = byteArray.ToByte(ref offset);
            ModifiedMonth = byteArray.ToByte(ref offset);
            ModifiedYear = byteArray.ToUInt16(ref offset);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(Number)
                .Append(IsUserDefined)
                .Append(Year)
                .Append(Organization)
                .Append(GeographicRegion)
                .Append(PatientAgeType)
                .Append(ModifiedDay)
                .Append(ModifiedMonth)
                .Append(ModifiedYear)
                .ToByteArray();
        }

        public override string ToString()
        {
            // Shows the stamp as day-month-year with no zero padding, and puts the user-defined
            // flag last.
            return $"{Number} : {Organization}, {Year}, {GeographicRegion}, {PatientAgeType}, {ModifiedDay}-{ModifiedMonth}-{ModifiedYear}, {IsUserDefined}";
        }
    }
}
