/*
 * Holds one chat group member as mapped to and from JSON. ChatService reads it from the
 * JoinedChatRoom and LeftChatRoom hub strings and sends it serialized to AddToGroup. IsSelected is
 * the one property that raises a change notice, so bound Xamarin.Forms views refresh.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;

public class ChatGroupMember  : BindableObject
{
    /// <summary>
    /// Backing field for IsSelected; writing it directly skips the change notice.
    /// </summary>
    private bool _IsSelected;

    [JsonProperty("lat")]
    public double? Lat { get; set; }

    [JsonProperty("lng")]
    public double? Lng { get; set; }

    [JsonProperty("chatgroupid")]
    public long ChatGroupID { get; set; }

    [JsonProperty("connectiondatetime")]
    public DateTime ConnectionDateTime { get; set; }

    [JsonProperty("connectionid")]
    public string ConnectionID { get; set; }

    [JsonProperty("groupname")]
    public string GroupName { get; set; }

    [JsonProperty("username")]
    public  string UserName { get; set; }

    [JsonProperty("practiceid")]
    public  long PracticeID { get; set; }

    [JsonProperty("providerid")]
    public  long ProviderID { get; set; }

    [JsonProperty("practicelocationid")]
    public long? PracticeLocationID { get; set; }

    [JsonProperty("uerid")]
    public string UserID { get; set; }

    [JsonProperty("extensiondata")]
    public string ExtensionData { get; set; }

    [JsonProperty("isselected")]
    public bool IsSelected
    {
        get
        {
            return _IsSelected;
        }
        set
        {
            _IsSelected = value;
            OnPropertyChanged(nameof(IsSelected));
        }
    }
}
