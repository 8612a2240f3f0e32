/*
 * Parses a comma-separated UTF-8 module description into node, board, application and library
 * identifiers, file-system information and four version strings. Positions 0 to 5 go through
 * ParseInt and are cast to enums. Positions 6 to 9 are kept both as raw text and as Version
 * objects. Blank or "-" fields become 0 or version 0.0.0.0. Malformed numbers throw, and
 * TryParseFromBytes catches and logs those exceptions.
 */
using System;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.ServiceDefinitions.ModuleInformation
{
    public class CanModuleDefinition: IPredefinedReadableCharacteristicObject
    {
        public CanModuleNodeId ModuleNodeId { get; private set; }
        public CanModuleBoardType ModuleBoardType { get; private set; }
        public CanModuleApplicationId ModuleApplicationId { get; private set; }
        public CanModuleCanLibId ModuleCanLibId { get; private set; }
        public bool IsCanModule { get; private set; }
        public CanModuleFilesystemType ModuleFilesystemType { get; private set; }
        public CanModuleFilesystemContent ModuleFilesystemContent { get; private set; }
        public string BootloadVersionString { get; private set; }
        public Version BootloadVersion { get; private set; }
        public string ApplicationVersionString { get; private set; }
        public Version ApplicationVersion { get; private set; }
        public string CanLibVersionString { get; private set; }
        public Version CanLibVersion { get; private set; }
        public string ExternalVersionString { get; private set; }
        public Version ExternalVersion { get; private set; }

        public void FromByteArray(byte[] byteArray)
        {
            var splittedString = byteArray.ToUtf8String().Split(',');

            ModuleNodeId = (CanModuleNodeId) ParseInt(splittedString, 0);
            ModuleBoardType = (CanModuleBoardType) ParseInt(splittedString, 1);
            ModuleApplicationId = (CanModuleApplicationId) ParseInt(splittedString, 2);
            ModuleCanLibId = (CanModuleCanLibId) ParseInt(splittedString, 3);
            // IsCanModule is true for any nonzero library identifier, so a blank or "-" at
            // position 3 makes it false.
            IsCanModule = ModuleCanLibId != 0;
            ModuleFilesystemType = (CanModuleFilesystemType) ParseInt(splittedString, 4);
            ModuleFilesystemContent = (CanModuleFilesystemContent) ParseInt(splittedString, 5);
            BootloadVersionString = ParseString(splittedString, 6);
            BootloadVersion = ParseVersion(splittedString, 6);
            ApplicationVersionString = ParseString(splittedString, 7);
            ApplicationVersion = ParseVersion(splittedString, 7);
            CanLibVersionString = ParseString(splittedString, 8);
            CanLibVersion = ParseVersion(splittedString, 8);
            ExternalVersionString = ParseString(splittedString, 9);
            ExternalVersion = ParseVersion(splittedString, 9);
        }

        /// <summary>
        /// output is always a new instance, even on failure, when it may hold the fields parsed
        /// before the exception. Check the return value before using it.
        /// </summary>
        public static bool TryParseFromBytes(byte[] byteArray, out CanModuleDefinition output)
        {
            output = new CanModuleDefinition();

            try
            {
                output.FromByteArray(byteArray);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "FirmwareInformationReading");
                return false;
            }
        }

        /// <summary>
        /// Blank or "-" yields 0. Any other text goes to int.Parse, which throws FormatException on
        /// non-numeric text and OverflowException past the Int32 range.
        /// </summary>
        private static int ParseInt(string[] values, int index)
        {
            var item = values.GetOrDefault(index, "-");
            if (string.IsNullOrWhiteSpace(item) || item == "-")
                return 0;

            return int.Parse(item);
        }

        private static Version ParseVersion(string[] values, int index)
        {
            var item = values.GetOrDefault(index, "-");
            if (string.IsNullOrWhiteSpace(item) || item == "-")
                return new Version("0.0.0.0");

            // A trailing dot is padded with 0, so "2.1." becomes "2.1.0". Version.Parse still
            // needs two to four numeric parts, so "3" alone throws.
            if (item.EndsWith("."))
            {
                item += "0";
            }

            return Version.Parse(item);
        }

        /// <summary>
        /// Unlike the numeric parsers, this returns a "-" field as the text "-" rather than
        /// clearing it.
        /// </summary>
        private static string ParseString(string[] values, int index)
        {
            return values.GetOrDefault(index, string.Empty);
        }
    }
}
