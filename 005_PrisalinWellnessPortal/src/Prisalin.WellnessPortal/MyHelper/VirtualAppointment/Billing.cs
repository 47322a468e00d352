/*
 * Billing address and email serialized with Newtonsoft.Json. Four keys are capitalized, while zip
 * and email are lower case.
 */
using Newtonsoft.Json;

namespace Prisalin.WellnessPortal.MyHelper.VirtualAppointment
{
	public class Billing
	{
		[JsonProperty("Address")]
		public string Address { get; set; }

		[JsonProperty("City")]
		public string City { get; set; }

		[JsonProperty("State")]
		public string State { get; set; }

		[JsonProperty("Country")]
		public string Country { get; set; }

		[JsonProperty("zip")]
		public string Zip { get; set; }

		[JsonProperty("email")]
		public string Email { get; set; }
	}
}
