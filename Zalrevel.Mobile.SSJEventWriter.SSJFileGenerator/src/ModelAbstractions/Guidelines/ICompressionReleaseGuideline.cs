/*
 * Release limits for a compression: the acceptable remaining depth and the acceptable remaining
 * force, both nullable integers under keys prefixed compression_acceptable_.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICompressionReleaseGuideline
    {
        [JsonProperty("compression_acceptable_release_depth")]
        int? AcceptableReleaseDepth { get; set; }

        [JsonProperty("compression_acceptable_release_force")]
        int? AcceptableReleaseForce { get; set; }
    }
}
