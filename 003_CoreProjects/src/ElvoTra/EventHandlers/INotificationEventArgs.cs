/*
 * Contract for notification payloads; NotificationArgs implements it for
 * ChatService.OnRecieveNotification.
 */
namespace ElvoTra.EventHandlers
{
    public interface INotificationEventArgs
    {
        Notification Notifications { get; }
    }

}
