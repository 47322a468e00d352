/*
 * Event data carrying a date-time string, set once at construction and read-only afterwards.
 */
using System;

namespace Prisalin.WellnessPortal.MyModels
{
    public class DateTimeArgs : EventArgs
    {
        private readonly string dateTime;
        public string DateTime { get { return dateTime; } }
        /// <summary>
        /// The string is kept exactly as passed, with no parsing, so null or empty values pass
        /// through.
        /// </summary>
        public DateTimeArgs(string _dateTime)
        {
            dateTime = _dateTime;
        }
    }
}
