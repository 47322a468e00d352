/*
 * Appointment payload serialized with Newtonsoft.Json under camelCase keys.
 */
using Newtonsoft.Json;
using System;

namespace Prisalin.WellnessPortal.MyHelper.VirtualAppointment
{
	public class ScheduleAppointment
	{
		[JsonProperty("appointmentID")]
		public long AppointmentId { get; set; }

		[JsonProperty("subject")]
		public string Subject { get; set; }

		[JsonProperty("complaint")]
		public string Complaint { get; set; }

		/// <summary>
		/// Typed as object, so this field accepts any JSON token, such as a number, a string or
		/// null.
		/// </summary>
		[JsonProperty("appointmentStatusID")]
		public object AppointmentStatusId { get; set; }

		/// <summary>
		/// These IDs are nullable and can be null. AppointmentId and PatientDemographicsId are not
		/// nullable and default to 0.
		/// </summary>
		[JsonProperty("providerID")]
		public long? ProviderId { get; set; }

		[JsonProperty("practiceID")]
		public long? PracticeId { get; set; }

		[JsonProperty("practiceLocationID")]
		public long? PracticeLocationId { get; set; }

		[JsonProperty("patientDemographicsID")]
		public long PatientDemographicsId { get; set; }

		/// <summary>
		/// DateTimeOffset keeps the UTC offset written in the JSON.
		/// </summary>
		[JsonProperty("dateOfAppointment")]
		public DateTimeOffset DateOfAppointment { get; set; }

		[JsonProperty("entrySource")]
		public string EntrySource { get; set; }

		[JsonProperty("startTime")]
		public DateTimeOffset StartTime { get; set; }

		[JsonProperty("endTime")]
		public DateTimeOffset EndTime { get; set; }

		[JsonProperty("appointmentMode")]
		public string AppointmentMode { get; set; }

	}
}
