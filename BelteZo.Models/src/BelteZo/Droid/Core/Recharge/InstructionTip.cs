/*
 * Plain data for one recharge tip: its index, text, and two independent flags marking
 * mobile-recharge and local-calling-card tips.
 */
using System;

namespace BelteZo.Droid.Core.Recharge
{
    public class InstructionTip
    {
        public int Index { get; set; }
        public string Description { get; set; }
        public bool IsMobileRechargeTip { get; set; }
        public bool IsLocalCallingCardTip { get; set; }
    }
}
