using System.Collections.Generic;

namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// One experiment the user is enrolled in, with the group it put the user in.
    /// </summary>
    public class ExperimentDto
    {
        public int ExperimentId { get; set; }

        public string ExperimentName { get; set; }

        public string FeatureName { get; set; }

        public string GroupCode { get; set; }

        public IReadOnlyList<CallToActionDTO> CallsToAction { get; set; }

        public IReadOnlyList<ExperimentMultimediaDto> Multimedias { get; set; }
    }

    /// <summary>
    /// Style is the numeric value of CallToActionStyles; unknown values are read as Undefined.
    /// </summary>
    public class CallToActionDTO
    {
        public int DisplayOrder { get; set; }

        public string StringResourceKey { get; set; }

        public string DeepLink { get; set; }

        public int Style { get; set; }
    }
}
