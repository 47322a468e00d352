/*
 * Replays queued offline changes against the web API on a timer. Each run requires a token,
 * internet access and an API client, then walks every pending record: documents are read from disk
 * and uploaded, and other POST, PUT and DELETE entries go to /api/{EntityName}. A record is
 * deleted only after a success status, so failures and missing files leave it for the next run.
 * Successful uploads, POSTs and PUTs also queue an EventLogger entry, and created Problems or
 * Allergies are synced into the loaded patient health lists.
 */
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyModels;
using Matcha.BackgroundService;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using LUMISOFT.MyWellnessPortal.DataModel;

namespace Prisalin.WellnessPortal.MyStorage
{
    /// <summary>
    /// periodic web call process to handle post task
    /// </summary>
    public class PeriodicWebCall : IPeriodicTask
    {

        /// <summary>
        /// seconds sets Interval, the period reported to the background service; for example, 30
        /// gives 00:00:30.
        /// </summary>
        public PeriodicWebCall(int seconds)
        {
            Interval = TimeSpan.FromSeconds(seconds);
        }

        public TimeSpan Interval { get; set; }

        /// <summary>
        /// Holds the last POST, PUT or DELETE response; document uploads use a local variable
        /// instead.
        /// </summary>
        public HttpResponseMessage response { get; private set; }

        /// <summary>
        /// Returns true on every path, including when nothing was sent, so the result carries no
        /// success signal.
        /// </summary>
        public async Task<bool> StartJob()
        {
            // Get all the calls made to POST
            // check if internet connection is available then make call to API
            // if failed then skip to next item in list
            if (MyWellness.access_token.access_token != null)
            {
                // Without internet or a client, the pass is skipped and records wait for a later
                // run.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet && MyWellness.apiClient != null)
                {
                    // ToList takes a fixed snapshot, so records deleted inside the loop do not
                    // change what is being walked.
                    var items = MyWellness.Database.ReadAllItems().ToList();
                    foreach (PatientRecordPendingRecords item in items)
                    {
                        // Document uploads are selected by TableName and go through UpLoadFile
                        // rather than a plain POST.
                        if (item.EntryMode == "POST" && item.TableName == "Document")
                        {
                            // Data holds the DocumentsSchema JSON, whose Path points at the local
                            // file to send.
                            var docFile = JsonConvert.DeserializeObject<DocumentsSchema>(item.Data);
                            // If the file is missing, the record is kept and checked again on each
                            // run.
                            if (System.IO.File.Exists(docFile.Path))
                            {
                                var file = await DependencyService.Get<ISaveAndLoad>().GetBinary(docFile.Path);
                                var file1 = file;

                                // Each upload attempt gets a fresh DocumentId, so a retried record
                                // is sent under a new id.
                                docFile.DocumentId = Guid.NewGuid();

                                var resp = await MyWellness.VMPatientStatic.UpLoadFile(null, file1, docFile);

                                if (resp != null)
                                {
                                    // An upload counts as done on 200 OK, whereas the generic POST
                                    // branch waits for 201 Created.
                                    if (resp.StatusCode == System.Net.HttpStatusCode.OK)
                                    {
                                        // now add the event for log part

                                        EventLogger eventLogger = new EventLogger()
                                        {
                                            UserID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID,
                                            EventDescription = await resp.Content.ReadAsStringAsync(),
                                            EventType = int.Parse(item.ExternalID.ToString())
                                        };
                                        // The event, described by the upload response body, is
                                        // stored before the pending record is removed.
                                        MyWellness.EventLogger.CreateItem(eventLogger);
                                        MyWellness.Database.DeleteItemAsync(item);



                                    }

                                }
                            }

                        }
                        else if (item.EntryMode == "POST")
                        {

                            // The route is built from EntityName; for example, "Problems" posts
                            // Data to /api/Problems.
                            response = await MyWellness.apiClient.Post("/api/" + item.EntityName, item.Data);
                            if (response != null)
                            {
                                // The body is read before the status check so that both the
                                // health-list sync and the event can use it.
                                string data = response.Content.ReadAsStringAsync().Result;
                                if (response.StatusCode == System.Net.HttpStatusCode.Created)
                                {
                                    // Server-assigned ids flow back into the in-memory list. The
                                    // entry whose AppID matches the record's gets the returned
                                    // ProblemID; if none matches, the returned Problem is
                                    // appended. Nothing happens when PatientHealth is null.
                                    if (item.EntityName == "Problems")
                                    {
                                        if (MyWellness.VMPatientHealthStatic.PatientHealth != null)
                                        {
                                            var problemsdata = MyWellness.VMPatientHealthStatic.PatientHealth.Problem
                                      .FirstOrDefault(problem =>
                                      {
                                          // Entries without an AppID are skipped, and only an
                                          // exact Guid match with the pending record's AppID
                                          // selects one.
                                          var problemId = problem.AppID;
                                          var itemAppId = item.AppID;

                                          if (!problemId.HasValue)
                                              return false;

                                          if ((problemId ?? Guid.Empty) == itemAppId)
                                              return true;

                                          return false;



                                      });

                                            if (problemsdata != null)
                                            {
                                                problemsdata.ProblemID = JsonConvert.DeserializeObject<LUMISOFT.MyWellnessPortal.Model.Problem>(data).ProblemID;
                                            }
                                            else
                                            {
                                                MyWellness.VMPatientHealthStatic.PatientHealth.Problem.Add(JsonConvert.DeserializeObject<LUMISOFT.MyWellnessPortal.Model.Problem>(data));
                                            }

                                        }
                                    }
                                    else if (item.EntityName == "Allergies")
                                    {
                                        // Allergies follow the same pattern, copying AllergyID or
                                        // appending the returned Allergy.
                                        if (MyWellness.VMPatientHealthStatic.PatientHealth != null)
                                        {
                                            var allergysdata = MyWellness.VMPatientHealthStatic.PatientHealth.Allergy
                                     .FirstOrDefault(allergy =>
                                     {
                                         var allergyId = allergy.AppID;
                                         var itemAppId = item.AppID;

                                         if (!allergyId.HasValue)
                                             return false;

                                         if ((allergyId ?? Guid.Empty) == itemAppId)
                                             return true;

                                         return false;
                                     });
                                            if (allergysdata != null)
                                            {
                                                allergysdata.AllergyID = JsonConvert.DeserializeObject<LUMISOFT.MyWellnessPortal.Model.Allergy>(data).AllergyID;
                                            }
                                            else
                                            {
                                                MyWellness.VMPatientHealthStatic.PatientHealth.Allergy.Add(JsonConvert.DeserializeObject<LUMISOFT.MyWellnessPortal.Model.Allergy>(data));
                                            }
                                        }
                                    }

                                    // EventType comes from ExternalID's text, so 42 gives 42. Text
                                    // that is not an integer makes int.Parse throw, which ends the
                                    // pass before this record is deleted.
                                    EventLogger eventLogger = new EventLogger()
                                    {
                                        UserID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID,
                                        EventDescription = data,
                                        EventType = int.Parse(item.ExternalID.ToString())
                                    };
                                    MyWellness.EventLogger.CreateItem(eventLogger);
                                    // Deletion happens only after 201 Created, so any other status
                                    // leaves the record queued.
                                    MyWellness.Database.DeleteItemAsync(item);
                                }
                            }
                        }
                        else if (item.EntryMode == "PUT")
                        {
                            // Get the entity which matches with externalid.
                            // update the contents with new contents
                            response = await MyWellness.apiClient.Put($"/api/{item.EntityName}/{item.ExternalID}", item.Data);
                            if (response != null)
                            {
                                string data = response.Content.ReadAsStringAsync().Result;
                                // A PUT succeeds only on 204 No Content. The event description is
                                // the Data that was sent, not the response body.
                                if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
                                {
                                    EventLogger eventLogger = new EventLogger()
                                    {
                                        UserID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID,
                                        EventDescription = item.Data,
                                        EventType = int.Parse(item.ExternalID.ToString())
                                    };
                                    MyWellness.EventLogger.CreateItem(eventLogger);
                                    MyWellness.Database.DeleteItemAsync(item);
                                }
                            }
                        }
                        else if (item.EntryMode == "DELETE")
                        {
                            // A DELETE accepts any 2xx status, removes the pending record and logs
                            // no event.
                            response = await MyWellness.apiClient.Delete($"/api/{item.EntityName}/{item.ExternalID}");
                            if (response != null && response.IsSuccessStatusCode)
                                MyWellness.Database.DeleteItemAsync(item);
                        }
                    }
                    return true;


                }


                // Check for internet access before processing network call
                // if disconnectted then skip this step of processing

                return true;


            }


            return true;


        }
    }

}
