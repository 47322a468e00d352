using Prisalin.WellnessPortal.MyModels;
using LUMISOFT.MyWellnessPortal;
using Matcha.BackgroundService;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Prisalin.WellnessPortal.MyStorage
{
    /// <summary>
    /// periodic event process to handle eventlogger Post Task
    /// </summary>
    class PeriodicEventCall : IPeriodicTask
    {
        /// <summary>
        /// PeriodicEventCall Task Constructor
        /// </summary>
        /// <param name="seconds">int interval in seconds</param>
        public PeriodicEventCall(int seconds)
        {
            // Sets how often the scheduler runs StartJob; for example, 60 gives a one-minute
            // period.
            Interval = TimeSpan.FromSeconds(seconds);
        }

        public TimeSpan Interval { get; set; }

        /// <summary>
        /// Holds only the reply to the most recent post and is overwritten for each item.
        /// </summary>
        public HttpResponseMessage response { get; private set; }

        public async Task<bool> StartJob()
        {
            // Get all the calls made to POST
            // check if internet connection is available then make call to API
            // if failed then skip to next item in list
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // Posting starts only once a token is present. Until then, events stay stored for
                // a later run.
                if (MyWellness.access_token.access_token != null)
                {
                    // ToList takes a snapshot, so deleting sent rows inside the loop does not
                    // disturb the enumeration.
                    var items = MyWellness.EventLogger.ReadAllItems().ToList();
                    if (items.Any())
                    {
                        foreach (EventLogger item in items)
                        {
                            var serializedItem = JsonConvert.SerializeObject(item);
                            response = await MyWellness.apiClient.Post("/api/EventLoggers", serializedItem);
                            if (response != null)
                            {
                                // Only 201 Created removes the row. Any other status or a null
                                // response keeps it stored, so it is retried on the next run.
                                if (response.StatusCode == System.Net.HttpStatusCode.Created)
                                {
                                    MyWellness.EventLogger.DeleteItemAsync(item);
                                }


                            }
                        }
                    }
                    // Every path returns true, so the scheduler keeps the task running even when
                    // offline or when posts fail.
                    return true;
                }


            }
            return true;
        }

    }

}
