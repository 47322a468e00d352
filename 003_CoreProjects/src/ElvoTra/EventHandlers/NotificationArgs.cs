/*
 * Wraps the single Notification deserialized from a RecieveNotification hub string before
 * ChatService raises the event.
 */
using ElvoTra.EventHandlers;

namespace ElvoTra.EventHandlers
{
    public class NotificationArgs : INotificationEventArgs
    {
        public NotificationArgs(Notification notifications) => Notifications = notifications;
        public Notification Notifications { get; }
    }
}
