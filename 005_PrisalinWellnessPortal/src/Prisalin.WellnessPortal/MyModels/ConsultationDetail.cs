namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Consultation Detail Class
    /// </Detail>
    public class ConsultationDetail
    {
        /// <Detail>
        /// Consultation Fee String
        /// </Detail>
        public string ConsultationFee { get; set; }
        /// <Detail>
        /// Net Pay String
        /// </Detail>
        public string NetPay { get; set; }
        /// <Detail>
        /// Date and time string of appointment
        /// </Detail>
        public string DateTimeOfAppointment { get; set; }
        /// <Detail>
        /// Consultation detail string
        /// </Detail>
        public string ConsultationDetails { get; set; }
    }
}
