namespace BelteZo.Api.Dtos.HR.LeaveManagement
{
    /// <summary>
    /// A leave request as sent in the multipart form: dates as round-trip text, an optional
    /// attachment with its file name.
    /// </summary>
    public class LeaveRequestDto
    {
        public int TypeId { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string Note { get; set; }

        public byte[] Attachment { get; set; }

        public string AttachmentName { get; set; }
    }
}
