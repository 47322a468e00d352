/*
 * Enumerates the biometric readings and health-record kinds the portal handles, and tags each
 * member with a BiometricInfo attribute. Every attribute passes the same positional arguments: a
 * name string, a unit string, two numeric strings, an IconFont glyph, an integer, two more numeric
 * strings and two label strings. Code that needs this metadata gets it from the member's attribute
 * rather than from the member's number.
 */
using Prisalin.WellnessPortal.Fonts;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.Enums
{
    /// <summary>
    /// Members take implicit values from 0 upward in declaration order, so inserting or moving a
    /// member shifts the number of every later one, while its attribute data stays with the member.
    /// </summary>
    public enum BindingModelType
    {
        /// <summary>
        /// All numeric limits are passed as strings, not numbers, so anything reading them has to
        /// parse them first; here they are "100" and "5000" with the unit text "kcal".
        /// </summary>
        [BiometricInfo("Activity", "kcal", "100", "5000", IconFont.Exercise01, 8, "0", "0", "Body Activity", "")]
        Activity,
        [BiometricInfo("Body Weight", "lbs", "10", "600", IconFont.WeighingScale, 2, "0", "0", "Body Weight", "")]
        BodyWeight,
        [BiometricInfo("Heart Rate", "beats/min", "30", "220", IconFont.Heart02, 1, "0", "0", "Heart Rate", "")]
        HeartRate,
        [BiometricInfo("Respiratory Rate", "beats/min", "10", "50", IconFont.Lungs, 3, "0", "0", "Respiratory Rate", "")]
        RespiratoryRate,        
        /// <summary>
        /// BloodPressure is the only member whose seventh and eighth strings are nonzero, 40 and
        /// 150, and whose two trailing labels differ, Systolic and Diastolic.
        /// </summary>
        [BiometricInfo("Blood Pressure", "mmHg", "40", "300", IconFont.BarometerWf, 5, "40", "150","Systolic","Diastolic")]
        BloodPressure,
        /// <summary>
        /// The unit strings here and on BodyWeight are imperial, °F and lbs, and the strings beside
        /// them use those units.
        /// </summary>
        [BiometricInfo("My Body Temperature", "°F", "80", "110", IconFont.InstrumentThermometer, 4, "0", "0", "Body Temperature", "")]
        Temperature,
        [BiometricInfo("My Blood Glucose", "mg/dl", "0", "500", IconFont.Blood02Wf, 12, "0", "0","My Blood Glucose", "My Blood Glucose")]
        BloodGlucose,
        [BiometricInfo("My Sugar Control","A1C","0","20",IconFont.Blood02Wf,21,"0","0","My Sugar Control","My Sugar Control")]
        SugarControl,
        [BiometricInfo("My Cardiac Risk","", "0", "200", IconFont.HeartEcg,18,"0","0","My Cardiac Risk","My Cardiac Risk")]
        CardiacRisk,
        [BiometricInfo("My Diabetic Risk","","0","200",IconFont.Blood,19,"0","0","My Diabetic Risk","My Diabetic Risk")]
        DiabeticRisk,
        /// <summary>
        /// DiabeticRisk, EyeExam and FootExam share the integer 19, so that integer alone cannot
        /// tell these three apart.
        /// </summary>
        [BiometricInfo("My Eye Exam","","0","200", IconFont.Eye,19,"0","0","My Eye Exam","My Eye Exam")]
        EyeExam,
        [BiometricInfo("My Foot Exam","","0","200", IconFont.PawWf,19,"0","0","My Foot Exam","My Foot Exam")]
        FootExam,
        [BiometricInfo("My Kidney Disease","","0","200",IconFont.Kidney,20,"0","0","My Kidney Disease","My Kidney Disease")]
        KidneyDisease,
        /// <summary>
        /// From Problem onward both numeric strings are "0", and the record-style entries from
        /// Problem through Immunization also share the integer 0.
        /// </summary>
        [BiometricInfo("My Problem","","0","0",IconFont.Appointment,0,"0","0", "My Problem","My Problem")]
        Problem,
        [BiometricInfo("My Surgical Hx","","0","0",IconFont.Submit01,0,"0","0","My Surgical Hx","My Surgical Hx")]
        SurgicalHx,
        [BiometricInfo("My Insurance","","0","0",IconFont.Submit01,0,"0","0","MMy Insurance","My Insurance")]
        Insurance,
        [BiometricInfo("My Allergy","","0","0",IconFont.Appointment,0,"0","0", "My Allergy","My Allergy")]
        Allergy,
        [BiometricInfo("My Medication","","0","0",IconFont.Medicine,0,"0","0","My Medication","My Medication")]
        Medication,
        [BiometricInfo("My Family Hx","","0","0",IconFont.Handiplast,0,"0","0","My Family Hx","My Family Hx")]
        FamilyHx,
        [BiometricInfo("My Demographics","", "0", "0", IconFont.Handiplast,0,"0","0","My Demographics","My Demographics")]
        Demographics,
        [BiometricInfo("My Immunization", "", "0", "0",IconFont.Injection01,0,"0","0", "My Immunization", "My Immunization")]
        Immunization,
        /// <summary>
        /// The five screening entries use the HospitalLab icon and the distinct integers 13 to 17,
        /// in declaration order.
        /// </summary>
        [BiometricInfo("Mammography", "", "0", "0", IconFont.HospitalLab,13,"0","0", "Mammography", "Mammography")]
        Mammography,
        [BiometricInfo("Colonoscopy","","0","0",IconFont.HospitalLab,14,"0","0","Colonoscopy","Colonoscopy")]
        Colonoscopy,
        [BiometricInfo("PapSmear", "", "0", "0",IconFont.HospitalLab,15,"0","0","Pap Smear","Pap Smear")]
        PapSmear,
        [BiometricInfo("Osteoporosis", "", "0", "0",IconFont.HospitalLab,16,"0","0","Osteoporosis","Osteoporosis")]
        Osteoporosis,
        [BiometricInfo("ProstateScreening", "", "0", "0",IconFont.HospitalLab,17,"0","0","Prostate Screening","Prostate Screening")]
        ProstateScreening,
        /// <summary>
        /// The four status entries all use the integer 6 and the HospitalLab icon.
        /// </summary>
        [BiometricInfo("Smoking Status","","0","0",IconFont.HospitalLab,6,"0","0","Smoking Status","Smoking Status")]
        SmokingStatus,
        [BiometricInfo("Alcohol Status", "", "0", "0", IconFont.HospitalLab,6,"0","0","Alcohol Status","Alcohol Status")]
        AlcoholStatus,
        [BiometricInfo("Drug Substance","","0","0",IconFont.HospitalLab,6,"0","0", "Drug Substance","Drug Substance")]
        DrugSubstance,
        [BiometricInfo("Exercise Status","","0","0",IconFont.HospitalLab,6,"0","0","Exercise Status","Exercise Status")]
        ExerciseStatus,
    }
}
