using System;
using Prisalin.WellnessPortal.MyModels;
using Newtonsoft.Json;

namespace Prisalin.WellnessPortal.Extensions
{
    internal static class LogInfoManager
    {
        /// <summary>
        /// Creates an event log entry for the selected patient
        /// </summary>
        /// <param name="eventType">Type of the logged event</param>
        /// <param name="jsonBody">Object serialized as the event description</param>
        public static void AddLogInfo(int eventType, object jsonBody)
        {
            // Requires a selected patient, whose PatientDemographicsID becomes UserID. jsonBody
            // goes through Json.NET, so null is stored as the text "null".
            var eventObject = new Prisalin.WellnessPortal.MyModels.EventLogger()
            {
                UserID = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID,
                EventDescription = JsonConvert.SerializeObject(jsonBody),
                EventType = eventType
            };

            LUMISOFT.MyWellnessPortal.MyWellness.EventLogger.CreateItem(eventObject);
        }
    }
}
