namespace Prisalin.WellnessPortal.MyHelper.VirtualAppointment
{
    /// <summary>
    /// A virtual visit being booked: the appointment, the payer's account and the bill.
    /// </summary>
    public class VirtualAppointment
    {
        public ScheduleAppointment ScheduleAppointment { get; set; }
        public Account Account { get; set; }
        public Billing Billing { get; set; }
    }
}
