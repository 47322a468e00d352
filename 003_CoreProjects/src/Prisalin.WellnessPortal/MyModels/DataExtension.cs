/*
 * Declares two unrelated classes named DataExtension. The global one carries file extension,
 * thumbnail extension, size and message text. The namespaced one holds only a file ID, so a
 * caller's namespace imports decide which one it gets.
 */
using Newtonsoft.Json;

public class DataExtension
{
    [JsonProperty("FileExtension")]
    public string FileExtension { get; set; }
    [JsonProperty("thumbExtension")]
    public string ThumbExtension { get; set; }
    [JsonProperty("filesize")]
    public string FileSize { get; set; }
    [JsonProperty("message")]
    public string Message { get; set; }
}
namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// Keeps all members from linker stripping, so reflection-based JSON binding still finds
    /// FileID.
    /// </summary>
    [Xamarin.Forms.Internals.PreserveAttribute(AllMembers = true)]
    public class DataExtension
    {
        [JsonProperty("fileid")]
        public string FileID { get; set; }
    }
}
