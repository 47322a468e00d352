/*
 * Group chat message that ChatService passes to and from the hub as an object, not a JSON string.
 */
using System;

public class ChatMessage
{
    public string SenderConenctionid { get; set; }
    public DateTime SendDateTime { get; set; }
    public string message { get; set; }
}
