/*
 * Stores single vital-sign readings and fetches their history as lists of PatientObservation. Each
 * store method takes nullable decimals and returns a bool, and blood pressure takes two values.
 * The fetch methods and the permission request return nothing and hand their results to a
 * completion callback instead, so callers must wait for that callback before using the data.
 */
using LUMISOFT.MyWellnessPortal.Model;
using System;
using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyInterfaces
{
    public interface IHealthData
    {
        bool StoreBP(decimal? value1, decimal? value2);
        bool StoreRespiratory(decimal? value);
        bool StoreBodyTemperature(decimal? temp);
        bool StoreHeartRate(decimal? value);
        bool StoreBloodGlucose(decimal? value);

        void FetchBloodGlucose(Action<List<PatientObservation>> completionHandler);
        void GetHealthPermissionAsync(Action<bool> completionHandler);
        void FetchBP(Action<List <PatientObservation>> completionHandler);
        void FetchHeartRate(Action<List<PatientObservation>> completionHandler);
        void FetchRespRate(Action<List<PatientObservation>> completionHandler);
        void FetchBodyTemperature(Action<List<PatientObservation>> completionHandler);
    }
}
