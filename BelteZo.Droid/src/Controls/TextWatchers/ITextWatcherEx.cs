/*
 * Extends ITextWatcher and INoCopySpan with a SetTarget call that takes an EditText and an attach
 * flag, plus a separate Attach call.
 */
using Android.Text;
using Android.Widget;

namespace BelteZo.Droid.Controls.TextWatchers;

public interface ITextWatcherEx : ITextWatcher, INoCopySpan
{
    void SetTarget(EditText target, bool attach);

    void Attach();
}
