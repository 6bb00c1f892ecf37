// Stand-in for the Android platform (Android.Widget text views): TextView, EditText, Button and the compound buttons.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    [Register("android/widget/TextView", DoNotGenerateAcw = true)]
    public class TextView : View, ITextChangeSink
    {
        readonly SpannableStringBuilder _text = new SpannableStringBuilder();
        readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
        IInputFilter[] _filters = System.Array.Empty<IInputFilter>();
        IOnEditorActionListener _onEditorAction;
        string _hint;

        public TextView(Context context) : this(context, null) { }
        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            _text.Sink = this;
            if (attrs is LayoutXml.AttributeSet xml)
            {
                if (xml.Get("text") is string text)
                    SetRawText(new Java.Lang.String(xml.Text(text)));
                _hint = xml.Text(xml.Get("hint"));
                if (xml.Get("inputType") is string inputType)
                    InputType = ParseInputType(inputType);
                if (xml.Get("maxLength") is string maxLength && int.TryParse(maxLength, out var max))
                    SetFilters(new IInputFilter[] { new InputFilterLengthFilter(max) });
            }
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _text.Sink = this; }

        static InputTypes ParseInputType(string value)
        {
            var type = InputTypes.Null;
            foreach (var part in value.Split('|'))
            {
                type |= part.Trim() switch
                {
                    "text" => InputTypes.ClassText,
                    "number" => InputTypes.ClassNumber,
                    "numberDecimal" => InputTypes.ClassNumber | InputTypes.NumberFlagDecimal,
                    "numberSigned" => InputTypes.ClassNumber | InputTypes.NumberFlagSigned,
                    "numberPassword" => InputTypes.ClassNumber | InputTypes.NumberVariationPassword,
                    "phone" => InputTypes.ClassPhone,
                    "textPassword" => InputTypes.ClassText | InputTypes.TextVariationPassword,
                    "textVisiblePassword" => InputTypes.ClassText | InputTypes.TextVariationVisiblePassword,
                    "textEmailAddress" => InputTypes.ClassText | InputTypes.TextVariationEmailAddress,
                    "textPersonName" => InputTypes.ClassText | InputTypes.TextVariationPersonName,
                    "textCapCharacters" => InputTypes.ClassText | InputTypes.TextFlagCapCharacters,
                    "textCapWords" => InputTypes.ClassText | InputTypes.TextFlagCapWords,
                    "textCapSentences" => InputTypes.ClassText | InputTypes.TextFlagCapSentences,
                    "textMultiLine" => InputTypes.ClassText | InputTypes.TextFlagMultiLine,
                    "textNoSuggestions" => InputTypes.ClassText | InputTypes.TextFlagNoSuggestions,
                    "textUri" => InputTypes.ClassText | InputTypes.TextVariationUri,
                    "date" or "datetime" => InputTypes.ClassDatetime,
                    _ => InputTypes.Null
                };
            }
            return type;
        }

        public virtual string Text
        {
            get => _text.ToString();
            set => SetText(new Java.Lang.String(value ?? ""), BufferType.Normal);
        }

        public ICharSequence TextFormatted
        {
            get => _text;
            set => SetText(value ?? new Java.Lang.String(""), BufferType.Normal);
        }

        public IEditable EditableText => _text;
        public int Length() => _text.Length();

        public virtual string Hint
        {
            get => _hint;
            set => _hint = value;
        }

        public ICharSequence HintFormatted
        {
            get => _hint == null ? null : new Java.Lang.String(_hint);
            // Only the plain string is kept, so spans on a styled hint are lost; Android keeps the
            // styled hint.
            set => _hint = value?.ToString();
        }

        public void SetHint(int resid) => Hint = Context.GetString(resid);

        public virtual InputTypes InputType { get; set; }
        public virtual ImeAction ImeOptions { get; set; }
        public virtual GravityFlags Gravity { get; set; }
        public virtual float TextSize { get; set; } = 14f;
        public virtual Typeface Typeface { get; set; }
        public virtual ColorStateList TextColors { get; private set; } = ColorStateList.ValueOf(Color.Black);
        public int CurrentTextColor => TextColors.DefaultColor;
        public virtual PaintFlags PaintFlags { get; set; }
        public virtual IMovementMethod MovementMethod { get; set; }
        public virtual ITransformationMethod TransformationMethod { get; set; }
        public virtual IKeyListener KeyListener { get; set; }
        public virtual int MaxLines { get; set; } = int.MaxValue;
        /// <summary>
        /// Counts the pieces between newline characters, so empty text gives 1 and wrapped lines
        /// are not counted; Android counts the lines of the laid-out text.
        /// </summary>
        public int LineCount => _text.ToString().Split('\n').Length;
        public virtual bool AllCaps { get; private set; }
        public virtual ICharSequence ErrorFormatted { get; set; }
        public string Error { get => ErrorFormatted?.ToString(); set => ErrorFormatted = value == null ? null : new Java.Lang.String(value); }
        public Color HighlightColor { get; set; }
        public void SetHighlightColor(Color color) => HighlightColor = color;
        public void SetMaxWidth(int maxPixels) => MaxWidth = maxPixels;
        public int MaxWidth { get; private set; } = int.MaxValue;
        public virtual ActionMode.ICallback CustomSelectionActionModeCallback { get; set; }
        public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;
        public int CompoundDrawablePadding { get; set; }
        public Layout Layout => new Layout(this);
        public Paint Paint { get; } = new TextPaint();
        public virtual bool IsTextSelectable { get; private set; }
        /// <summary>
        /// Always null here; Android returns the heuristic used for the view's text direction.
        /// </summary>
        public Android.Text.TextDirectionHeuristic TextDirectionHeuristic => null;
        Drawable[] _compound = new Drawable[4];

        public int SelectionStart => _text.SelectionStart;
        public int SelectionEnd => _text.SelectionEnd;

        public void SetText(string text) => Text = text;
        public void SetText(ICharSequence text, BufferType type) => SetTextInternal(text);
        public void SetText(int resid) => Text = Context.GetString(resid);
        public void SetText(int resid, BufferType type) => Text = Context.GetString(resid);
        public void SetText(char[] text, int start, int len) => Text = new string(text, start, len);
        public void SetText(string text, BufferType type) => Text = text;
        public void Append(string text) => _text.Append(new Java.Lang.String(text));
        public void Append(ICharSequence text) => _text.Append(text);

        void SetRawText(ICharSequence text) => _text.SetRaw(text);

        /// <summary>As the platform: filters run on the new text, then the watchers hear before/on/after the change.</summary>
        void SetTextInternal(ICharSequence text)
        {
            foreach (var filter in _filters)
            {
                var filtered = filter.FilterFormatted(text, 0, text.Length(), new SpannedString(new Java.Lang.String("")), 0, 0);
                if (filtered != null)
                    text = filtered;
            }
            var oldLength = _text.Length();
            Before(_text, 0, oldLength, text.Length());
            _text.SetRaw(text);
            _text.SelectionStart = _text.SelectionEnd = this is EditText ? 0 : _text.SelectionEnd;
            On(_text, 0, oldLength, text.Length());
            After(_text);
        }

        public void SetFilters(IInputFilter[] filters)
        {
            _filters = filters ?? System.Array.Empty<IInputFilter>();
            _text.SetFilters(this is EditText ? _filters : System.Array.Empty<IInputFilter>());
        }

        public IInputFilter[] GetFilters() => _filters;

        public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

        void ITextChangeSink.Before(SpannableStringBuilder s, int start, int count, int after) => Before(s, start, count, after);
        void ITextChangeSink.On(SpannableStringBuilder s, int start, int before, int count) => On(s, start, before, count);
        void ITextChangeSink.After(SpannableStringBuilder s) => After(s);
        void ITextChangeSink.SelectionChanged(int start, int end) => OnSelectionChanged(start, end);

        void Before(ICharSequence s, int start, int count, int after)
        {
            foreach (var w in _watchers.ToList())
                w.BeforeTextChanged(s, start, count, after);
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(s, start, count, after));
        }

        void On(ICharSequence s, int start, int before, int count)
        {
            OnTextChanged(s, start, before, count);
            foreach (var w in _watchers.ToList())
                w.OnTextChanged(s, start, before, count);
            TextChanged?.Invoke(this, new TextChangedEventArgs(s, start, before, count));
        }

        void After(IEditable s)
        {
            foreach (var w in _watchers.ToList())
                w.AfterTextChanged(s);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(s));
        }

        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
        protected virtual void OnSelectionChanged(int selStart, int selEnd) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction
        {
            add { var impl = _onEditorAction as EditorActionImpl ?? new EditorActionImpl(); impl.Handler += value; _onEditorAction = impl; }
            remove { if (_onEditorAction is EditorActionImpl impl) impl.Handler -= value; }
        }

        /// <summary>The keyboard's action key (Done, Next, Go…) as the host presses it.</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            if (_onEditorAction != null && _onEditorAction.OnEditorAction(this, actionCode, null))
                return;
            // Next moves focus to the next enabled, shown EditText in depth-first tree order,
            // whereas Android's focus search can pick any focusable view by position or next-focus
            // ids; Done clears focus here, while Android only hides the keyboard.
            if (actionCode == ImeAction.Next)
                FocusSearchNext()?.RequestFocus();
            else if (actionCode == ImeAction.Done)
                ClearFocus();
        }

        View FocusSearchNext()
        {
            var all = new List<View>();
            void Walk(View v)
            {
                all.Add(v);
                if (v is ViewGroup g)
                    foreach (var c in g.Children)
                        Walk(c);
            }
            Walk(RootView);
            return all.SkipWhile(v => v != this).Skip(1).FirstOrDefault(v => v is EditText && v.Enabled && v.IsShown);
        }

        public void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);
        public void SetTextColor(ColorStateList colors) => TextColors = colors;
        /// <summary>
        /// The unit is ignored, so TextSize keeps the raw number: SetTextSize(Dip, 16) gives 16 at
        /// any density, while Android converts it to pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public void SetTypeface(Typeface tf) => Typeface = tf;
        /// <summary>
        /// The style is ignored; Android applies bold or italic to the typeface.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        /// <summary>
        /// Both overloads have empty bodies, so no size, color or font from the style is applied,
        /// unlike Android.
        /// </summary>
        public void SetTextAppearance(int resId) { }
        public void SetTextAppearance(Context context, int resId) { }
        public void SetSingleLine() => MaxLines = 1;
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
        public void SetTextIsSelectable(bool selectable) => IsTextSelectable = selectable;
        /// <summary>
        /// The icon is dropped here; only the message is kept.
        /// </summary>
        public void SetError(string error, Drawable icon) => Error = error;
        public void SetError(ICharSequence error, Drawable icon) => ErrorFormatted = error;
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => _compound = new[] { left, top, right, bottom };
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) => _compound = new[] { Res(left), Res(top), Res(right), Res(bottom) };
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => _compound = new[] { start, top, end, bottom };
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) => _compound = new[] { Res(start), Res(top), Res(end), Res(bottom) };
        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom) => _compound = new[] { left, top, right, bottom };
        Drawable Res(int id) => id == 0 ? null : Context.Resources.GetDrawable(id);

        public enum BufferType { Normal, Spannable, Editable }

        [Register("android/widget/TextView$OnEditorActionListener", "", "Android.Widget.TextView/IOnEditorActionListenerInvoker")]
        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        sealed class EditorActionImpl : Java.Lang.Object, IOnEditorActionListener
        {
            public EventHandler<EditorActionEventArgs> Handler;
            public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
            {
                var args = new EditorActionEventArgs(true, actionId, e);
                Handler?.Invoke(v, args);
                return args.Handled;
            }
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        public override string ToString() => base.ToString() + " \"" + Text + "\"";
    }


    [Register("android/widget/EditText", DoNotGenerateAcw = true)]
    public class EditText : TextView
    {
        public EditText(Context context) : this(context, null) { }
        public EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
            SetFilters(GetFilters());
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetSelection(int index) => SetSelection(index, index);

        public void SetSelection(int start, int stop)
        {
            if (start < 0 || stop > Length() || start > Length())
                throw new IndexOutOfBoundsException("setSpan (" + start + " ... " + stop + ") ends beyond length " + Length());
            var b = (SpannableStringBuilder)EditableText;
            b.SelectionStart = start;
            b.SelectionEnd = stop;
            ((ITextChangeSink)this).SelectionChanged(start, stop);
        }

        /// <summary>Types text at the cursor, one character at a time, as the keyboard does (filters and watchers run for each).</summary>
        public void Type(string text)
        {
            var b = (SpannableStringBuilder)EditableText;
            foreach (var c in text)
            {
                var at = System.Math.Min(b.SelectionEnd, b.Length());
                var from = System.Math.Min(b.SelectionStart, at);
                if (c == '\b')
                {
                    if (from < at)
                        b.Delete(from, at);
                    else if (at > 0)
                        b.Delete(at - 1, at);
                    continue;
                }
                b.Replace(from, at, new Java.Lang.String(c.ToString()));
            }
        }
    }

    [Register("android/widget/Button", DoNotGenerateAcw = true)]
    public class Button : TextView
    {
        public Button(Context context) : this(context, null) { }
        public Button(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; Focusable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/widget/Checkable", "", "Android.Widget.ICheckableInvoker")]
    public interface ICheckable : IJavaObject
    {
        bool Checked { get; set; }
        void Toggle();
    }

    [Register("android/widget/CompoundButton", DoNotGenerateAcw = true)]
    public abstract class CompoundButton : Button, ICheckable
    {
        bool _checked;
        IOnCheckedChangeListener _onCheckedChange;

        protected CompoundButton(Context context) : this(context, null) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs is LayoutXml.AttributeSet xml && xml.Get("checked") == "true")
                _checked = true;
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                _onCheckedChange?.OnCheckedChanged(this, value);
            }
        }

        public Drawable ButtonDrawable { get; private set; }
        public void SetButtonDrawable(Drawable drawable) => ButtonDrawable = drawable;
        public void SetButtonDrawable(int resId) => ButtonDrawable = resId == 0 ? null : Context.Resources.GetDrawable(resId);

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            // Always returns true; Android's CompoundButton returns whether a click listener
            // handled the click.
            return base.PerformClick() || true;
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange
        {
            add { var impl = _onCheckedChange as CheckedChangeImpl ?? new CheckedChangeImpl(); impl.Handler += value; _onCheckedChange = impl; }
            remove { if (_onCheckedChange is CheckedChangeImpl impl) impl.Handler -= value; }
        }

        [Register("android/widget/CompoundButton$OnCheckedChangeListener", "", "Android.Widget.CompoundButton/IOnCheckedChangeListenerInvoker")]
        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        sealed class CheckedChangeImpl : Java.Lang.Object, IOnCheckedChangeListener
        {
            public EventHandler<CheckedChangeEventArgs> Handler;
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked) => Handler?.Invoke(buttonView, new CheckedChangeEventArgs(isChecked));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    [Register("android/widget/CheckBox", DoNotGenerateAcw = true)]
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/widget/Switch", DoNotGenerateAcw = true)]
    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/widget/RadioButton", DoNotGenerateAcw = true)]
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A radio button is checked by a tap but not unchecked.</summary>
        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }
}
