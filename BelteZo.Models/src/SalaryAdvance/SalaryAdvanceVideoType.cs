/*
 * The two salary advance videos. IntroductionVideo is 0, which is also the enum's default.
 */
namespace BelteZo.Models.SalaryAdvance
{
	public enum SalaryAdvanceVideoType
	{
		IntroductionVideo,
		EthicalLendingVideo
    }
}
