/*
 * Notification mapped to JSON, which ChatService serializes for GeneratNotification and
 * deserializes from RecieveNotification strings.
 */
using Newtonsoft.Json;
using System;

public class Notification
{
    [JsonProperty("connectionid")]
    public string ConnectionID { get; set; }
    /// <summary>
    /// Has no JsonProperty, so Newtonsoft uses the property name NotificationID as its key.
    /// </summary>
    public long NotificationID { get; set; }
    [JsonProperty("extensiondata")]
    public string ExtensionData { get; set; }

    [JsonProperty("message")]
    public string Message { get; set; }

    /// <summary>
    /// The long IDs are non-nullable: a missing key leaves 0, while a JSON null makes Newtonsoft
    /// throw.
    /// </summary>
    [JsonProperty("patientID")]
    public long PatientId { get; set; }

    [JsonProperty("patientName")]
    public string PatientName { get; set; }

    [JsonProperty("practiceID")]
    public long PracticeId { get; set; }

    [JsonProperty("practiceLocationID")]
    public long PracticeLocationId { get; set; }

    [JsonProperty("practiceName")]
    public string PracticeName { get; set; }

    [JsonProperty("providerID")]
    public long ProviderId { get; set; }

    [JsonProperty("providerName")]
    public string ProviderName { get; set; }

    [JsonProperty("requestBy")]
    public long RequestBy { get; set; }

    [JsonProperty("requestStatus")]
    public string RequestStatus { get; set; }

    [JsonProperty("sendTime")]
    public DateTime SendTime { get; set; }

    [JsonProperty("type")]
    public long Type { get; set; }
}
