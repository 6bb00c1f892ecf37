/*
 * Groups the experiments of one feature, which is identified by both a feature id and a feature
 * name.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class ExperimentGroup
    {
        public string FeatureId { get; set; }
        public string FeatureName { get; set; }
        public IReadOnlyList<Experiment> Experiments { get; set; }
    }
}
