// Stand-in for CClarke.Plugin.Calendars: the device's calendar kept in memory (one calendar); events are added, updated
// and deleted by their ExternalID.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Calendars.Abstractions;

namespace Plugin.Calendars.Abstractions
{
    public class Calendar
    {
        public string Name { get; set; }
        public string ExternalID { get; set; }
    }

    public class CalendarEvent
    {
        public string Name { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public IList<CalendarEventReminder> Reminders { get; set; }
        public string ExternalID { get; set; }
    }

    public class CalendarEventReminder
    {
    }

    public interface ICalendars
    {
        Task<IList<Calendar>> GetCalendarsAsync();
        Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent);
        Task<bool> DeleteEventAsync(Calendar calendar, CalendarEvent calendarEvent);
    }
}

namespace Plugin.Calendars
{
    public static class CrossCalendars
    {
        public static ICalendars Current { get; } = new MemoryCalendars();

        sealed class MemoryCalendars : ICalendars
        {
            readonly Calendar calendar = new Calendar { Name = "Calendar", ExternalID = "1" };
            readonly List<CalendarEvent> events = new List<CalendarEvent>();
            int lastId;

            List<CalendarEvent> EventsOf(Calendar c)
            {
                if (c?.ExternalID != calendar.ExternalID)
                    throw new ArgumentException("Specified calendar not found on device");
                return events;
            }

            public Task<IList<Calendar>> GetCalendarsAsync() => Task.FromResult<IList<Calendar>>(new List<Calendar> { calendar });

            public Task AddOrUpdateEventAsync(Calendar c, CalendarEvent calendarEvent)
            {
                lock (events)
                {
                    var list = EventsOf(c);
                    if (calendarEvent.ExternalID == null)
                    {
                        // Here IDs come from a counter that starts at 1, and nothing outlives the
                        // process. The plugin instead writes the event to the device calendar,
                        // which assigns its ID.
                        calendarEvent.ExternalID = (++lastId).ToString();
                        list.Add(calendarEvent);
                    }
                    else
                    {
                        var at = list.FindIndex(e => e.ExternalID == calendarEvent.ExternalID);
                        if (at < 0)
                            throw new ArgumentException("Specified calendar event not found on device");
                        list[at] = calendarEvent;
                    }
                }
                return Task.CompletedTask;
            }

            public Task<bool> DeleteEventAsync(Calendar c, CalendarEvent calendarEvent)
            {
                lock (events)
                    return Task.FromResult(calendarEvent.ExternalID != null && EventsOf(c).RemoveAll(e => e.ExternalID == calendarEvent.ExternalID) > 0);
            }
        }
    }
}
