/*
 * Chat room membership record mapped to JSON; unlike ChatGroupMember it has a patient demographics
 * ID and a non-nullable location ID.
 */
using System;
using Newtonsoft.Json;

public class ChatRoomGroupMember
{
   
    [JsonProperty("chatgroupid")]
    public long ChatGroupID { get; set; }

    /// <summary>
    /// Reads the same "connectiondatetime" key that ChatGroupMember maps to ConnectionDateTime.
    /// </summary>
    [JsonProperty("connectiondatetime")]
    public DateTime CreationDateTime { get; set; }

    [JsonProperty("groupname")]
    public string GroupName { get; set; }
   
    [JsonProperty("practiceid")]
    public long PracticeID { get; set; }

    [JsonProperty("providerid")]
    public long ProviderID { get; set; }

    /// <summary>
    /// Non-nullable, so Newtonsoft throws on a JSON null here.
    /// </summary>
    [JsonProperty("practicelocationid")]
    public long PracticeLocationID { get; set; }

    [JsonProperty("patientdemographicsid")]
    public long PatientDemographicsID{ get; set; }
}
