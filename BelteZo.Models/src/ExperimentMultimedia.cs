/*
 * Pairs a resource URL with its multimedia type for an experiment.
 */
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Models;

public class ExperimentMultimedia
{
    public string Url { get; set; }
    public MultimediaType ResourceType { get; set; }
}
