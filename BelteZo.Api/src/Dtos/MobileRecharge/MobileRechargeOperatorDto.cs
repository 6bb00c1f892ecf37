/*
 * Mobile operator option with a name, a logo, a code and a recharge method type.
 */
namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class MobileRechargeOperatorDto
    {
        public string Name
        {
            get; set;
        }

        public string LogoUrl
        {
            get; set;
        }

        /// <summary>
        /// A regex pattern held as a string; nothing here compiles or applies it.
        /// </summary>
        public string ValidationRegex
        {
            get; set;
        }

        public string Code
        {
            get; set;
        }

        public string RechargeMethodType
        {
            get; set;
        }
    }
}
