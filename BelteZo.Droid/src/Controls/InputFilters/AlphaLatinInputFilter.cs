/*
 * Narrows the letter filter to ASCII Latin letters and the space character, and asks the user to
 * switch keyboards whenever a character is refused.
 */
using System.Linq;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ViewServices;
using BelteZo.Localization;
using BelteZo.Droid.ViewServices;

namespace BelteZo.Droid.Controls.InputFilters
{
	public class AlphaLatinInputFilter : AlphaInputFilter
	{
		private static IDialogService _dialogService;

		protected override bool IsValidCharacterAtIndex(char @char, int i)
		{
			var charResult = base.IsValidCharacterAtIndex(@char, i);

			if (charResult && "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ ".Contains(@char) )
			{
				return true;
			}

			var container = Container.Current;
			// The dialog service is resolved once and shared by all instances. The dialog is
			// started without waiting, once for each refused character.
			if (_dialogService == null)
			{
				_dialogService = container.Resolve<IDialogService>();
			}

			_dialogService.ShowAsync(LocalizationHelpers.GetString("MoneyTransfer_PersonalDetails_EnglishKeyboard"), Strings.CTA_OkGotIt, CancellationToken.None);

			return false;
		}
	}
}
