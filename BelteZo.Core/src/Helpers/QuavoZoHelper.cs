/*
 * Two static helpers for QuavoZo data. One strips lucky-draw entries from a benefit list and keeps
 * one entry per BenefitId. The other reads an error code out of an API exception whose Message
 * holds a JSON response body.
 */
using System.Collections.Generic;
using System.Linq;

using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Models.QuavoZo;
using Newtonsoft.Json;

namespace BelteZo.Core.Helpers
{
    public class QuavoZoHelper
    {
        public static List<ValuePropsBenefit> GetValuePropsWithoutLuckyDrawItem(IReadOnlyList<ValuePropsBenefit> list)
        {
            // A null list gives a null result. Entries whose BenefitId equals the LuckyDraw enum
            // value are removed.
            var containsLuckyDraw = list?.Where(benefit => benefit.BenefitId != (int)LuckyDrawBenefits.LuckyDraw).ToList();
            // Keeps the first entry per id in original order; ids [2, 5, 2] yield the first 2 and
            // then 5.
            return containsLuckyDraw?.GroupBy(x => x.BenefitId).Select(g => g.First()).ToList();
        }

        /// <summary>
        /// The error code from an API error body; null when the body is not JSON or has none.
        /// </summary>
        public static string GetApiErrorMessage(ApiException apiException)
        {
            try
            {
                // The null-conditional covers a JSON literal null, which deserializes to no
                // object.
                return JsonConvert.DeserializeObject<SubscribeQuavoZoResponseDto>(apiException.Message)?.ErrorMessage;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
