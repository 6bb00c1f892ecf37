/*
 * Defines an experiment tied to a feature by name and group code, with lists of calls to action
 * and multimedia items.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class CallToAction
    {
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Holds a key into string resources rather than display text, alongside a deep link and a
        /// style.
        /// </summary>
        public string StringResourceKey { get; set; }
        public string DeepLink { get; set; }
        public CallToActionStyles Style { get; set; }
    }
    [Preserve(AllMembers = true)]
    public class Experiment
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FeatureName { get; set; }
        public string GroupCode { get; set; }
        public IReadOnlyList<CallToAction> CallsToAction { get; set; }
        public IReadOnlyList<ExperimentMultimedia> Multimedias { get; set; }

    }
}
