namespace TeamReporter.App.Shared.Models.REST
{
    public class UploadFileModel
    {
        /// <summary>
        /// The object key the file is uploaded under.
        /// </summary>
        public string Key { get; set; }

        public string UniqueName { get; set; }
    }
}
