/*
 * Draws a fixed-length digit entry as a row of underlined cells, with an optional bold prefix on
 * the left and a self-drawn blinking caret. Setup sets the cell count, prefix, font, text colour
 * and masking. OnDraw then shrinks the text size until the cells fit, spreads the leftover width
 * as gaps and draws each character above its underline. A length of 16 is treated as a card number
 * and gets a wider gap before characters 4, 8 and 12. The caret is kept at the end of the text,
 * and once SubscribeToViewEvents is called, text past the length is cut off and reaching the
 * length hides the keyboard.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using AndroidX.Core.Content;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
    public class NumberEditText : AutoFocusEditText
    {
        /// <summary>
        /// Indices where a card-number group starts; DrawTextAtIndex and DrawCursor add an extra
        /// gap there.
        /// </summary>
        private readonly IList<int> _cardNumberSets;
        private const int CursorBlinkDelayInMs = 500;
        private const int UnderlineErrorColorResourceId = Resource.Color.red;
        private const int UnderlineColorResourceId = Resource.Color.dark_grey15;
        private const int UnderlineHighlightColorResourceId = Resource.Color.SynoTiaOrange;
        /// <summary>
        /// Caret blink state; DrawCursor flips it when more than CursorBlinkDelayInMs has passed
        /// since _lastBlink.
        /// </summary>
        private bool _cursorVisible;
        private DateTime _lastBlink = DateTime.UtcNow;
        private Context _context;
        private string _prefix = String.Empty;
        /// <summary>
        /// Number of cells drawn; replaced by Setup. A value of 16 turns on the card-number
        /// grouping.
        /// </summary>
        private int _maxLength = 4;

        private Paint _underlinePaint;
        /// <summary>
        /// Given in dp and multiplied by the display density in Init, as is
        /// _spaceBetweenTextAndUnderline.
        /// </summary>
        private float _underlineHeight = 1.5f;
        private float _underlineWidth;
        /// <summary>
        /// Width of one gap between cells, recomputed on every OnDraw from the space left after the
        /// prefix and underlines.
        /// </summary>
        private float _spaceBetweenUnderlines;
        private float _spaceBetweenTextAndUnderline = 8.0f;
        private float _digitWidth;
        private Color _underlineColor;
        private Color _underlineErrorColor;
        private Color _underlineFocusedOrWithTextColor;
        private Color _defaultTextColor;
        private Typeface _prefixTypeface;
        private Typeface _defaultTextTypeface;

        private bool _isSecure;

        private ActionMode.ICallback _customSelectionActionModeCallback;

        private bool IsCardNumber => _maxLength == 16;

        public bool HasError { get; private set; }

        /// <summary>
        /// The getter and setter use only the local field; the value is not passed to the base
        /// property.
        /// </summary>
        public override ActionMode.ICallback CustomSelectionActionModeCallback
        {
            get => _customSelectionActionModeCallback;
            set => _customSelectionActionModeCallback = value;
        }

        // required constructor for Mono for Android
        public NumberEditText(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            _cardNumberSets = new List<int> { 4, 8, 12 };
        }

        public NumberEditText(Context context)
            : base(context)
        {
            _cardNumberSets = new List<int> { 4, 8, 12 };
            Init(context);
        }

        public NumberEditText(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _cardNumberSets = new List<int> { 4, 8, 12 };
            Init(context);
        }

        public NumberEditText(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            _cardNumberSets = new List<int> { 4, 8, 12 };
            Init(context);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SetKeyPreImeListener(null);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Invalidate redraws the view so the underlines switch to or from the error colour.
        /// </summary>
        public void SetHasError(bool hasError)
        {
            HasError = hasError;
            Invalidate();
        }

        /// <summary>
        /// A null prefix means no prefix is drawn and it takes no width. A textColorResourceId of
        /// zero or less keeps black text. isSecure draws each character as an asterisk and sizes
        /// cells by the asterisk's width.
        /// </summary>
        public void Setup(int length, string prefix = null, int fontResourceId = Resource.Font.ProximaNovaRegular, int textColorResourceId = -1, bool isSecure = false)
        {
            _maxLength = length;
            _prefix = prefix;
            _defaultTextTypeface = FontHelpers.GetFont(_context, fontResourceId);

            _defaultTextColor = Color.Black;
            if (textColorResourceId > 0)
                _defaultTextColor = new Color(ContextCompat.GetColor(_context, textColorResourceId));

            _isSecure = isSecure;
        }

        /// <summary>
        /// Until this is called, text is not trimmed to the length and the keyboard is not hidden
        /// when the field is full; pair it with UnsubscribeFromViewEvents.
        /// </summary>
        public void SubscribeToViewEvents()
        {
            base.TextChanged += DoOnTextChanged;
        }

        public void UnsubscribeFromViewEvents()
        {
            base.TextChanged -= DoOnTextChanged;
        }

        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            base.OnWindowFocusChanged(hasWindowFocus);

            // Puts the caret after the last character when the window regains focus.
            if (hasWindowFocus)
            {
                var strLen = base.Text?.Length ?? 0;

                if (strLen > 0)
                    SetSelection(strLen);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Underlines are drawn on this line, and text sits _spaceBetweenTextAndUnderline above
            // it.
            var finalHeight = Height - PaddingBottom;
            var desiredWidth = Width - PaddingRight - PaddingLeft;

            _digitWidth = GetDigitWidth();
            // Must run before the gap calculation below, which uses the _underlineWidth it sets.
            ResizePaintTextIfNeeded(desiredWidth);

            // Draw prefix
            DrawPrefix(canvas, PaddingLeft, finalHeight - _spaceBetweenTextAndUnderline);

            // Calculate correct underline width and ypos for each letter
            var amountOfSectionForCardNumber = _spaceBetweenUnderlines * 3.0f;
            var prefixWidth = GetPrefixWidth();
            var amountOfSectionForUnderlines = _underlineWidth * _maxLength;
            // The gap is the width left after the prefix and underlines, split into _maxLength
            // parts; for a card number, three more gaps are first reserved for the group breaks.
            // Example: width 300, no prefix and 4 cells of 20 give (300 - 0 - 80) / 4 = 55 per
            // gap.
            var totalSizeForSectionsOfSpace = IsCardNumber ? desiredWidth - prefixWidth - amountOfSectionForUnderlines - amountOfSectionForCardNumber : desiredWidth - prefixWidth - amountOfSectionForUnderlines;
            _spaceBetweenUnderlines = totalSizeForSectionsOfSpace / _maxLength;

            // Draws letter underlines
            float startX = 0.0f;
            for (var i = 0; i < _maxLength; i++)
            {
                DrawTextAtIndex(canvas, i, finalHeight, ref startX, prefixWidth);
                DrawUnderlineAtIndex(canvas, i, startX, finalHeight);
            }

            // Draw Cursor
            DrawCursor(canvas, prefixWidth);
        }

        protected override void OnSelectionChanged(int selStart, int selEnd)
        {
            // move the selection to the end
            var text = base.Text;
            // Any caret move or selection is sent back to the end of the text, so input always
            // appends. The SetSelection call re-enters this method with matching values, which
            // then reach the base.
            if (text != null)
            {
                var strLength = text.Length;

                if (selStart != strLength || selEnd != strLength)
                {
                    SetSelection(strLength, strLength);
                    return;
                }
            }

            base.OnSelectionChanged(selStart, selEnd);
        }

        private void Init(Context context)
        {
            ImeOptions = ImeAction.Done;
            _context = context;
            var density = context.Resources.DisplayMetrics.Density;
            _underlineColor = ResourceHelpers.GetColor(base.Context, UnderlineColorResourceId);
            _underlineErrorColor = ResourceHelpers.GetColor(base.Context, UnderlineErrorColorResourceId);
            _underlineFocusedOrWithTextColor = ResourceHelpers.GetColor(base.Context, UnderlineHighlightColorResourceId);
            _prefixTypeface = FontHelpers.GetFont(base.Context, Resource.Font.ProximaNovaBold);
            _defaultTextTypeface = FontHelpers.GetFont(base.Context, Resource.Font.ProximaNovaRegular);
            _underlineHeight = density * _underlineHeight;
            // A copy of the text paint, so the underline stroke width and colour do not change the
            // paint used for text.
            _underlinePaint = new Paint(Paint);
            _underlinePaint.StrokeWidth = _underlineHeight;
            _spaceBetweenTextAndUnderline = density * _spaceBetweenTextAndUnderline;

            //Turn off the default underline to ensure letters are centered appropriately for calculations
            SetBackgroundResource(0);
        }

        /// <summary>
        /// Only lowers Paint.TextSize, one unit per step, until _maxLength underlines of one digit
        /// width fit; nothing here raises it again. Example: 16 cells of 20 in 300 pixels need 320,
        /// so the size drops until a digit is at most 18.75 wide.
        /// </summary>
        private void ResizePaintTextIfNeeded(float totalAvailableSpace)
        {
            _underlineWidth = GetUnderlineWidth(_digitWidth);
            var totalSizeOfUnderLines = _underlineWidth * _maxLength;

            while (totalSizeOfUnderLines > totalAvailableSpace)
            {
                Paint.TextSize = Paint.TextSize - 1.0f;
                _digitWidth = GetDigitWidth();
                _underlineWidth = GetUnderlineWidth(_digitWidth);
                totalSizeOfUnderLines = _underlineWidth * _maxLength;
            }
        }

        /// <summary>
        /// The width of one cell is the width of the masking asterisk, or of the digit 9 in the
        /// text font.
        /// </summary>
        private float GetDigitWidth()
        {
            Paint.SetTypeface(_defaultTextTypeface);
            return Paint.MeasureText(_isSecure ? "*" : "9");
        }

        private float GetUnderlineWidth(float digitWidth)
        {
            return 1.0f * digitWidth;
        }

        /// <summary>
        /// The first call places the cell half a gap to the right of the padding and prefix. Later
        /// calls step one underline plus one gap, or plus two gaps where a card-number group
        /// starts.
        /// </summary>
        private void DrawTextAtIndex(Canvas canvas, int i, float bottom, ref float startX, float prefixWidth = 0.0f)
        {
            Paint.SetTypeface(_defaultTextTypeface);
            Paint.Color = _defaultTextColor;

            // reset startX
            if (startX == 0f)
                startX = PaddingLeft + prefixWidth + (_spaceBetweenUnderlines / 2f);
            else if (IsCardNumber && _cardNumberSets.Contains(i))
                startX = startX + (_underlineWidth + _spaceBetweenUnderlines * 2.0f);
            else
                startX = startX + (_underlineWidth + _spaceBetweenUnderlines);

            // When secure, the text is replaced by the same number of asterisks, so only the count
            // of characters shows.
            var text = _isSecure ? new String('*', base.Text?.Length ?? 0) : base.Text;
            var hasChar = text.Length > i;
            if (hasChar)
            {
                // Centres the glyph over the underline by starting half a digit width left of the
                // cell's middle.
                var charX = startX + (_underlineWidth / 2f);
                canvas.DrawText(text, i, i + 1, charX - _digitWidth / 2f, bottom - _spaceBetweenTextAndUnderline, Paint);
            }
        }

        private void DrawUnderlineAtIndex(Canvas canvas, int i, float x, float y)
        {
            var currentNumValue = base.Text;
            var length = currentNumValue.Length;
            _underlinePaint.Color = _underlineColor;

            // Colour order: filled cells, and the first cell of an empty focused field, use the
            // highlight colour, and an error overrides both.
            var withText = length > i;
            var hasJustBegin = length == 0 && i == 0 && HasFocus;
            if (withText || hasJustBegin)
                _underlinePaint.Color = _underlineFocusedOrWithTextColor;

            if (HasError)
                _underlinePaint.Color = _underlineErrorColor;

            canvas.DrawLine(x, y, x + _underlineWidth, y, _underlinePaint);
        }

        /// <summary>
        /// Does nothing without focus. While focused, it schedules another draw after
        /// CursorBlinkDelayInMs, which keeps the blink going.
        /// </summary>
        private void DrawCursor(Canvas canvas, float offsetX = 0.0f)
        {
            if (!HasFocus)
                return;

            if ((DateTime.UtcNow - _lastBlink).TotalMilliseconds > CursorBlinkDelayInMs)
            {
                _cursorVisible = !_cursorVisible;
                _lastBlink = DateTime.UtcNow;
            }

            if (_cursorVisible)
            {
                var cursorOffsetX = PaddingLeft + (_underlineWidth + _spaceBetweenUnderlines) / 2.0f;
                var cursorOffsetTopY = PaddingTop;
                var cursorOffsetBottomY = Height - PaddingBottom - _spaceBetweenTextAndUnderline;
                var textLength = base.Text.Length;

                if (textLength > 0)
                {
                    // The caret sits half a cell after the last character. For a card number, one
                    // gap is added for each group break already passed, plus one more when the
                    // length is exactly at a break, so the caret moves past it. Example: 4
                    // characters give 4 cells plus one gap, and 5 characters give 5 cells plus one
                    // gap.
                    var amountOftextFilled = textLength * (_underlineWidth + _spaceBetweenUnderlines);
                    if (IsCardNumber)
                    {
                        if (textLength > _cardNumberSets[0] && textLength <= _cardNumberSets[1])
                            amountOftextFilled += _spaceBetweenUnderlines;
                        else if (textLength > _cardNumberSets[1] && textLength <= _cardNumberSets[2])
                            amountOftextFilled += _spaceBetweenUnderlines * 2.0f;
                        else if (textLength > _cardNumberSets[2])
                            amountOftextFilled += _spaceBetweenUnderlines * 3.0f;

                        amountOftextFilled += _cardNumberSets.Contains(textLength) ? _spaceBetweenUnderlines : 0.0f;
                    }

                    var spaceForCursor = (_underlineWidth + _spaceBetweenUnderlines) / 2.0f;
                    cursorOffsetX = PaddingLeft + amountOftextFilled + spaceForCursor;
                }

                //I offset the cursor slightly to give space for what comes before
                cursorOffsetX += offsetX;

                _underlinePaint.Color = _underlineFocusedOrWithTextColor;
                canvas.DrawLine(cursorOffsetX, cursorOffsetTopY, cursorOffsetX, cursorOffsetBottomY, _underlinePaint);
            }

            PostInvalidateDelayed(CursorBlinkDelayInMs);
        }

        /// <summary>
        /// Measured in the bold prefix font; zero when there is no prefix.
        /// </summary>
        private float GetPrefixWidth()
        {
            var prefixWidth = 0.0f;

            //Prefix size
            if (_prefix != null)
            {
                Paint.SetTypeface(_prefixTypeface);
                prefixWidth = Paint.MeasureText(_prefix);
            }

            return prefixWidth;
        }

        private void DrawPrefix(Canvas canvas, float x, float y)
        {
            if (_prefix == null)
                return;

            Paint.SetTypeface(_prefixTypeface);
            canvas.DrawText(_prefix, 0, _prefix.Length, x, y, Paint);
        }

        private void DoOnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Trimming may rewrite the text, so the length is read afterwards; at or past
            // _maxLength the keyboard is hidden.
            TrimNumberIfOverMaxLength();

            var strLength = base.Text?.Length ?? 0;

            if (strLength >= _maxLength)
                KeyboardHelper.HideSoftKeyboard();
        }

        private void TrimNumberIfOverMaxLength()
        {
            // A length of zero or less turns trimming off.
            if (_maxLength > 0)
            {
                // Whitespace is trimmed before counting, but the text is only rewritten when it is
                // too long. Example: with a length of 4, the text 12345 becomes 1234.
                var currentNumValue = base.Text?.Trim() ?? String.Empty;

                if (currentNumValue.Length > _maxLength)
                {
                    currentNumValue = currentNumValue.Substring(0, _maxLength);

                    // Detaching the handler while setting Text stops the change from re-entering
                    // DoOnTextChanged.
                    base.TextChanged -= DoOnTextChanged;
                    base.Text = currentNumValue;
                    base.TextChanged += DoOnTextChanged;

                    // Places the caret after the kept characters.
                    SetSelection(currentNumValue.Length);
                }
            }
        }
    }
}
