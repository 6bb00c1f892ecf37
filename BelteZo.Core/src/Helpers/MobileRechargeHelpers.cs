/*
 * Builds the ordered list of tips shown when activating a calling card recharge, choosing
 * localized strings by whether the card is local or international. The local variant yields two
 * tips and the international variant three. Index numbering stays contiguous from 1 in both cases,
 * and every tip is marked as a mobile recharge tip.
 */
using System;
using System.Collections.Generic;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Core.Helpers
{
    public static class MobileRechargeHelpers
    {
        public static List<InstructionTip> GetCallingCardActivationTips(bool isLocalCallingCardRecharge = false)
        {
            // The first and last tips use different resource keys for each card kind. The
            // international keys run 4 to 6, with 5 used for the middle tip that only
            // international cards get.
            string callingCardRechargeTip1 = isLocalCallingCardRecharge
                ? LocalizationHelpers.GetString("LocalCallingCard_Tip_1")
                : LocalizationHelpers.GetString("InternationalCallingCard_Tip_4");
            string callingCardRechargeTip3 = isLocalCallingCardRecharge
                ? LocalizationHelpers.GetString("LocalCallingCard_Tip_3")
                : LocalizationHelpers.GetString("InternationalCallingCard_Tip_6");
            var instructionTips = new List<InstructionTip>()
            {
                new()
                {
                    Index = 1,
                    Description = callingCardRechargeTip1,
                    IsMobileRechargeTip = true,
                    IsLocalCallingCardTip = isLocalCallingCardRecharge
                }
            };

            // Only international recharges add the middle tip, which is why the last tip's Index
            // below is 2 for local cards (indices 1, 2) and 3 for international ones (indices 1,
            // 2, 3).
            if (!isLocalCallingCardRecharge)
            {
                string callingCardRechargeTip2 = LocalizationHelpers.GetString("InternationalCallingCard_Tip_5");
                instructionTips.Add(new InstructionTip()
                {
                    Index = 2,
                    Description = callingCardRechargeTip2,
                    IsMobileRechargeTip = true,
                    IsLocalCallingCardTip = isLocalCallingCardRecharge
                });
            }
            instructionTips.Add(new InstructionTip()
            {
                Index = isLocalCallingCardRecharge ? 2 : 3,
                Description = callingCardRechargeTip3,
                IsMobileRechargeTip = true,
                IsLocalCallingCardTip = isLocalCallingCardRecharge
            });
            return instructionTips;
        }
    }
}
