/*
 * Groups a vulnerability result, made of a status and a failure reason, with a list of
 * vulnerability error codes. The result members are public fields, not properties.
 */
using System.Collections.Generic;

namespace BelteZo.Models
{
    public class DeviceSecurityStatus
    {
        public DeviceVulnerability VulnerabilityStatus;
        public List<DeviceVulnerabilityErrorCode> Vulnerabilities { get; set; }
    }

    public class DeviceVulnerability
    {
        public DeviceVulnerabilityStatus Status;
        public string FailCheckReason;
    }

}
