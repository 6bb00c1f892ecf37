/*
 * Base for text watchers bound to a single EditText. SetTarget stores the field and can attach
 * immediately. Attach always detaches first. The three watcher callbacks do nothing unless a
 * subclass overrides them.
 */
using Android.Runtime;
using Android.Text;
using Android.Widget;
using Java.Lang;
using System;
using Object = Java.Lang.Object;

namespace BelteZo.Droid.Controls.TextWatchers
{
    public abstract class TextWatcherBase : Object, ITextWatcherEx
    {
        /// <summary>
        /// May be null; Attach and Detach then do nothing.
        /// </summary>
        protected EditText EditText;

        #region Public Members

        public void SetTarget(EditText editText, bool attachToTarget)
        {
            EditText = editText;

            if (attachToTarget)
            {
                Attach();
            }
        }

        public void Attach()
        {
            // Removing before adding keeps exactly one registration of this watcher, however often
            // Attach is called.
            Detach();

            EditText?.AddTextChangedListener(this);
        }

        public void Detach()
        {
            EditText?.RemoveTextChangedListener(this);
        }

        #endregion

        #region ITextWatcherEx Implementation

        public virtual void AfterTextChanged(IEditable s)
        {
        }

        public virtual void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
        }

        public virtual void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
        }

        #endregion
    }
}
