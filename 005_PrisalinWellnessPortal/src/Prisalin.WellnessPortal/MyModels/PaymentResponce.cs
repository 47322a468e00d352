/*
 * Shapes a payment gateway JSON reply: a scheduled appointment, a status string, gateway and bank
 * fields typed as object, and an error block that lists coded messages.
 */
using Prisalin.WellnessPortal.MyHelper.VirtualAppointment;
using Newtonsoft.Json;

namespace Prisalin.WellnessPortal.MyModels
{
    public class PaymentResponce
    {
        [JsonProperty("scheduleAppointment")]
        public ScheduleAppointment ScheduleAppointment { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// These object-typed members accept whatever JSON value arrives, whether string, number or
        /// null, so readers must check the runtime type before using them.
        /// </summary>
        [JsonProperty("validationStatus")]
        public object ValidationStatus { get; set; }

        [JsonProperty("transactionID")]
        public object TransactionId { get; set; }

        [JsonProperty("amount")]
        public object Amount { get; set; }

        [JsonProperty("currency")]
        public object Currency { get; set; }

        [JsonProperty("gatewayMessage")]
        public object GatewayMessage { get; set; }

        [JsonProperty("bankMessage")]
        public object BankMessage { get; set; }

        [JsonProperty("error")]
        public Error Error { get; set; }
    }

    public class Error
    {
        [JsonProperty("messages")]
        public Message[] Messages { get; set; }
    }

    /// <summary>
    /// Each message pairs a code of any JSON type with a text description.
    /// </summary>
    public class Message
    {
        [JsonProperty("code")]
        public object Code { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }

}
