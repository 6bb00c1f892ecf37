/*
 * Groups the user's experiments under the feature they belong to.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos
{
    public class ExperimentGroupDto
    {
        public string FeatureName { get; set; }

        public IReadOnlyList<ExperimentDto> Experiments { get; set; }
    }
}
