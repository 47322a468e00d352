/*
 * Payment card details serialized with Newtonsoft.Json under snake_case keys.
 */
using Newtonsoft.Json;
using System;

namespace Prisalin.WellnessPortal.MyHelper.VirtualAppointment
{
	public class Account
	{
		[JsonProperty("card_number")]
		public string CardNumber { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("month")]
		public string Month { get; set; }

		[JsonProperty("year")]
		public string Year { get; set; }

		[JsonProperty("cvv")]
		public string Cvv { get; set; }

		[JsonProperty("cardholder_name")]
		public string CardholderName { get; set; }

		/// <summary>
		/// The expiry is sent twice: as separate month and year strings and as this combined
		/// string. No code here derives one from the other.
		/// </summary>
		[JsonProperty("exp_date")]
		public string ExpDate { get; set; }
	}
}
