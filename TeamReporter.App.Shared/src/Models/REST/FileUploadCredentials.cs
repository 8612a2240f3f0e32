using System.Collections.Generic;

namespace TeamReporter.App.Shared.Models.REST
{
    /// <summary>
    /// Temporary storage credentials for one upload. Files keeps the order of the requested file
    /// paths.
    /// </summary>
    public class FileUploadCredentials
    {
        public string Region { get; set; }

        public string AccessKeyId { get; set; }

        public string SecretAccessKey { get; set; }

        public string SessionToken { get; set; }

        public string Bucket { get; set; }

        public List<UploadFileModel> Files { get; set; }
    }
}
