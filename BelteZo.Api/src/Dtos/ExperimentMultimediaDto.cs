/*
 * A media resource attached to an experiment: its kind and address.
 */
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Dtos
{
    public class ExperimentMultimediaDto
    {
        public MultimediaType ResourceType { get; set; }

        public string Url { get; set; }
    }
}
