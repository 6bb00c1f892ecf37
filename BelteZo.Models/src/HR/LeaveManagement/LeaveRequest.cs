using System;

namespace BelteZo.Models.HR.LeaveManagement
{
	/// <summary>
	/// A leave application. The dates default to MinValue to mean "not chosen", which is what
	/// LeaveBalance checks for.
	/// </summary>
	public class LeaveRequest
	{
		/// <summary>
		/// Gets or sets the type identifier.
		/// </summary>
		/// <value>The type identifier.</value>
		public int TypeId { get; set; }

		/// <summary>
		/// Gets or sets the start date.
		/// </summary>
		/// <value>The start date.</value>
		public DateTime StartDate { get; set; } = DateTime.MinValue;

		/// <summary>
		/// Gets or sets the end date.
		/// </summary>
		/// <value>The end date.</value>
		public DateTime EndDate { get; set; } = DateTime.MinValue;

		/// <summary>
		/// Gets or sets the note.
		/// </summary>
		/// <value>The note.</value>
		public string Note { get; set; }

		/// <summary>
		/// Gets or sets the attachment.
		/// </summary>
		/// <value>The attachment.</value>
		public byte[] Attachment { get; set; }

		/// <summary>
		/// Gets or sets the name of the attachment.
		/// </summary>
		/// <value>The name of the attachment.</value>
		public string AttachmentName { get; set; }

		/// <summary>
		/// Gets the duration.
		/// </summary>
		/// <returns>System.Int32.</returns>
		public int GetDuration()
		{
			// Inclusive day count. Fractional days are truncated toward zero before adding 1. With
			// both dates unset the result is 1, and an end date a whole day or more before the start
			// date gives zero or less.
			return (int)(EndDate - StartDate).TotalDays + 1;
		}
	}
}
