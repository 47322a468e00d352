/*
 * Picks a text color for a blood pressure reading and, as a side effect, writes a matching
 * sentence into the observation's Notes. Value1 is compared with the systolic limits and Value2
 * with the diastolic ones. A null or non-PatientObservation value, a reading that matches no band,
 * or any exception gives black.
 */
using System;
using System.Globalization;
using LUMISOFT.MyWellnessPortal.Model;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    class BloodPressureConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            int normalSystolic = 120;
            int normalDiastolic = 80;
            int highSystolic = 139;
            int highDiastolic = 89;
            int stage2Systolic = 140;
            int stage2Diastolic = 90;
            try
            {
                var patient = value as PatientObservation;
                if (patient == null) return Color.Black;

                //Normal
                if (patient.Value1 <= normalSystolic && patient.Value2 <= normalDiastolic)
                {
                    patient.Notes = "My Blood Pressure is Normal";
                    return Color.FromHex("#007F0E");
                }
                //Stage 2
                if (patient.Value1 >= stage2Systolic || patient.Value2 >= stage2Diastolic)
                {
                    patient.Notes = "I have hypertension";
                    return Color.FromHex("#FF0400");
                }
                // Reached only when neither the normal nor the stage 2 test matched. For example,
                // 130/75 fails the normal test (130 > 120) and misses stage 2, then matches here
                // because 130 is above 120 and at most 139.
                if ((patient.Value1 > normalSystolic && patient.Value1 <= highSystolic) || ((patient.Value2 > normalDiastolic && patient.Value2 <= highDiastolic)))
                {
                    patient.Notes = "I have  Prehypertension";
                    return Color.FromHex("#806000");
                }
                return Color.Black;


            }
            catch (Exception ex)
            {
                return Color.Black;
            }

        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack ignores its input and always returns black.
            return Color.Black;
        }
    }
}
