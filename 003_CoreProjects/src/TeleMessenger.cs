/*
 * Chat message with sender, receiver and room IDs. ChatService reads it from ReceiveTeleMessage
 * strings and sends it serialized to SendTeleMessage. Uploaded, Message and DownloadProgress raise
 * property changes through BaseViewModel for UI bindings, and the other properties are plain JSON
 * fields.
 */
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using Xamarin.Forms.Internals;

[Preserve(AllMembers = true)]
public class TeleMessenger : BaseViewModel
{
    /// <summary>
    /// Has no JsonProperty, so Newtonsoft uses its own name as the key; a payload without that key
    /// keeps the start value -1.
    /// </summary>
    private int downloadProgress = -1;
    public int DownloadProgress
    {
        get
        { return downloadProgress; }
        set
        {
            downloadProgress = value;
            OnPropertyChanged(nameof(DownloadProgress));

        }
    }

    private bool _Uploaded;
    [JsonProperty("uploaded")]
    public bool Uploaded { get { return _Uploaded; } set
        {
            _Uploaded = value;
            OnPropertyChanged(nameof(Uploaded));
        } }

    [JsonProperty("mid")]
    public long MID { get; set; }

    /// <summary>
    /// Parsed as a Guid; Newtonsoft throws on a string that is not a valid Guid.
    /// </summary>
    [JsonProperty("messageid")]
    public Guid MessageID { get; set; }

    [JsonProperty("chatroomid")]
    public long ChatRoomID { get; set; }


    [JsonProperty("senderid")]
    public long SenderID { get; set; }
    [JsonProperty("receiverid")]
    public long ReceiverID { get; set; }
    [JsonProperty("dated")]
    public DateTime Dated { get; set; }

    [JsonProperty("isreaad")]
    public bool IsRead { get; set; }



  

    [JsonProperty("mediatype")]
    public string MediaType { get; set; }

    [JsonProperty("documentextension")]
    public string DocumentExtension { get; set; }

    private string _Message;
    [JsonProperty("message")]
    public string Message
    {
        get
        {
            return _Message;
        }
        set 
        { 
            _Message = value;
            OnPropertyChanged(nameof(Message));
        }
    }
}
