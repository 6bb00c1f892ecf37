/*
 * One benefit with id, title, subtitle, price as text, display order, and a separate summary title
 * and subtitle.
 */
namespace BelteZo.Models.QuavoZo
{
    public class ValuePropsBenefit
    {
        public int BenefitId { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Price { get; set; }
        public int DisplayOrder { get; set; }
        public string SummaryTitle { get; set; }
        public string SummarySubtitle { get; set; }
    }
}
