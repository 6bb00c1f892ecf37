/*
 * Base for Android input filters that decide character by character, by position in the field;
 * subclasses supply only IsValidCharacterAtIndex.
 */
using System;
using Android.Text;
using Java.Lang;

namespace BelteZo.Droid.Controls.InputFilters
{
	public abstract class InputFilterBase : Java.Lang.Object, IInputFilter
	{
		/// <summary>
		/// The index passed here is the position in the field at which the character will be placed.
		/// </summary>
		protected abstract bool IsValidCharacterAtIndex(char @char, int i);

		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			var isValid = true;
			var buffer = new StringBuilder(end - start);

			for (int i = start; i < end; i++)
			{
				var currentChar = source.CharAt(i);

				// Pasting "AB" at field position 5 checks index 5 and then 6, because the index
				// assumes every earlier source character is kept.
				if (IsValidCharacterAtIndex(currentChar, dstart + (i - start)))
				{
					buffer.Append(currentChar.ToString());
				}
				else
				{
					isValid = false;
				}
			}

            // Returning null tells Android to keep the source unchanged. Empty input, such as a
            // deletion, always lands here.
            if(isValid)
            {
                return null;
            }

			var sourceAsSpanned = source as ISpanned;

			// Source spans are copied onto the filtered text so its styling survives.
			if (sourceAsSpanned != null)
			{
				var sp = new SpannableString(buffer);
				var length = sp.Length();
				TextUtils.CopySpansFrom(sourceAsSpanned, start, start + length, null, sp, 0);

				return sp;
			}

			return buffer;
		}
	}
}
