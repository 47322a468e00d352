/*
 * Works through locally stored pending patient records on a thread-pool task, but only when the
 * device reports internet access. Each record is handled inside its own try block, so a failure on
 * one record does not stop the rest. The token passed to Task.Run can only cancel the task before
 * it starts running.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using System.Net.Http;
using LUMISOFT.MyWellnessPortal.DataModel;

namespace LUMISOFT.MyWellnessPortal
{
    public class ProcessCloudOperations
    {

        public async Task OnProcessCloudOperations(System.Threading.CancellationToken token)
        {

            await Task.Run(async () =>
            {
                if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                {
                    IEnumerable<PatientRecordPendingRecords> itemlist = MyWellness.Database.ReadAllItems();

                    foreach (PatientRecordPendingRecords item in itemlist)
                    {
                        try
                        {
                            // A new HttpClient is created and disposed for each record.
                            using (HttpClient httpClient = new HttpClient())
                            {
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }

            }, token);
        }
    }
}
