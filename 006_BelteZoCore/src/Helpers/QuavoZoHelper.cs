using System.Collections.Generic;
using System.Linq;

using BelteZo.Models.QuavoZo;

namespace BelteZo.Core.Helpers
{
    public class QuavoZoHelper
    {
        /// <summary>
        /// Drops the lucky-draw benefit and keeps the first entry for each BenefitId. A null list
        /// returns null.
        /// </summary>
        public static List<ValuePropsBenefit> GetValuePropsWithoutLuckyDrawItem(IReadOnlyList<ValuePropsBenefit> list)
        {
            var containsLuckyDraw = list?.Where(benefit => benefit.BenefitId != (int)LuckyDrawBenefits.LuckyDraw).ToList();
            return containsLuckyDraw?.GroupBy(x => x.BenefitId).Select(g => g.First()).ToList();
        }
    }
}
