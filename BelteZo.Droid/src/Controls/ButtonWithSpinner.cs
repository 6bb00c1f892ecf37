/*
 * A composite button built on ConstraintLayout: it inflates a layout holding a text label,
 * optional left and right icons and a busy indicator, then styles them from a set of per-type
 * fields. The style type is read from an XML attribute (or set later). SetDefaultStyle copies that
 * type's color resource ids, border, corner radius, font size and height into the fields, and
 * SetControlStyle turns those fields into views and background. The Enabled and IsBusy setters,
 * SetStyleProperty and the drawable setters all end in SetControlStyle, so every visual change
 * goes through one path. While busy, the label is emptied, the indicator is shown and clicks are
 * blocked. The last non-blank text is kept aside so it can come back when busy ends.
 */
using System;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Buttons;
using GravityFlags = Android.Views.GravityFlags;

namespace BelteZo.Droid.Controls
{
    public class ButtonWithSpinner : ConstraintLayout
    {
        /// <summary>
        /// Comes from the integer buttonType XML attribute or from SetButtonType. It selects both
        /// the defaults in SetDefaultStyle and whether SetControlStyle takes the link path or the
        /// button path.
        /// </summary>
        private ButtonStyleType _buttonType;
        /// <summary>
        /// Height in dp, converted to pixels in SetButtonStyle. Link sets it to 0, but the link
        /// path never applies a height.
        /// </summary>
        private int _buttonHeight;

        /// <summary>
        /// Every color field holds an Android color resource id, not an ARGB value; each is
        /// resolved through ContextCompat.GetColor only when it is applied. These initial values
        /// match the default case of SetDefaultStyle.
        /// </summary>
        private int _gradientStartColor = Resource.Color.primaryColor;
        private int _gradientEndColor = Resource.Color.accentColor;
        private int _gradientDisabledStartColor = Resource.Color.color_bdbdbd;
        private int _gradientDisabledEndColor = Resource.Color.color_bdbdbd;
        private int _textColor = Resource.Color.white;
        private int _disabledTextColor = Resource.Color.disabled_button_text;
        private int _imageTintColor = Resource.Color.white;
        private int _disabledImageTintColor = Resource.Color.disabled_button_text;
        private int _progressBarTintColor = Resource.Color.white;

        /// <summary>
        /// An outline border is drawn only when the thickness is above 1 and the color is not -1,
        /// where -1 means no border color. With these initial values (thickness 1, color -1) the
        /// background is a gradient.
        /// </summary>
        private int _buttonBorderThickness = 1;
        private int _disabledButtonBorderThickness = 1;
        private int _buttonBorderColor = -1;
        private int _disabledButtonBorderColor = -1;
        private float _buttonCornerRadius = 8f;
        private float _disabledButtonCornerRadius = 8f;

        /// <summary>
        /// Size in dip, passed with ComplexUnitType.Dip when the label is styled.
        /// </summary>
        private int _fontSize = ButtonsConstants.BaseFontSize;

        private ElriFen _progressBar;
        private AppCompatImageView _leftImageView;
        private AppCompatImageView _rightImageView;
        private AppCompatTextView _buttonLabel;
        private LinearLayoutCompat _mainLinearLayout;

        /// <summary>
        /// -1 means no image: the matching image view is hidden and left unsized.
        /// </summary>
        private int _leftImageSrc = -1;
        private int _rightImageSrc = -1;

        /// <summary>
        /// Color ids last used to build the background. Starting at -1 makes the first
        /// SetButtonStyle call always build it.
        /// </summary>
        private int _startColorId = -1;
        private int _endColorId = -1;

        /// <summary>
        /// Only ever holds a non-blank value, which is what the IsBusy setter restores to the label
        /// when busy ends.
        /// </summary>
        private Java.Lang.ICharSequence _buttonTextFormatted;

        private bool _isBusy;

        public string Text
        {
            // Reads the label itself, so this returns null while busy or before the layout is
            // inflated, not the stored text.
            get => _buttonLabel?.Text;
            set => SetButtonTextFormatted(value);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => _buttonLabel?.TextFormatted;
            set => SetButtonTextFormatted(value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            // The flag is stored first because both SetButtonTextFormatted and SetControlStyle
            // read IsBusy. With true the label is cleared; with false it gets _buttonTextFormatted
            // back.
            private set
            {
                _isBusy = value;
                SetButtonTextFormatted(_buttonTextFormatted);
                _progressBar?.Show(value);
                SetControlStyle();
            }
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                // The base value must change before restyling, since the style methods read
                // Enabled.
                base.Enabled = value;
                SetControlStyle();
            }
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object; Init does not run here, so no child
        /// views are looked up.
        /// </summary>
        protected ButtonWithSpinner(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ButtonWithSpinner(Context context)
            : this(context, null)
        {
        }

        public ButtonWithSpinner(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        /// <summary>
        /// The other public constructors all end here, so Init runs once per instance created from
        /// code or XML.
        /// </summary>
        public ButtonWithSpinner(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs, defStyleAttr);
        }

        /// <summary>
        /// The attributes and defaults are read before inflation. At that point the label does not
        /// exist yet, so the first text call only stores the text, and the final Text assignment
        /// puts it on screen.
        /// </summary>
        private void Init(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            // Overwritten by each later style pass with Enabled and not busy.
            Clickable = true;

            Android.Content.Res.TypedArray customAttributes = null;
            string buttonText = null;
            try
            {
                customAttributes = context?.ObtainStyledAttributes(
                    attrs,
                    Resource.Styleable.ButtonWithSpinner,
                    defStyleAttr,
                    0);

                if (customAttributes != null)
                {
                    buttonText = customAttributes.GetString(Resource.Styleable.ButtonWithSpinner_buttonText);

                    // An unset attribute yields 0, which is cast to the enum as it is.
                    int typeAsInt = customAttributes.GetInteger(Resource.Styleable.ButtonWithSpinner_buttonType, 0);
                    _buttonType = (ButtonStyleType)typeAsInt;

                    SetDefaultStyle();

                    // _buttonLabel is still null here, so this only records a non-blank text in
                    // _buttonTextFormatted.
                    SetButtonTextFormatted(buttonText);
                }
            }
            finally
            {
                // The finally block disposes the attribute array even if reading an attribute
                // throws.
                customAttributes?.Dispose();
            }

            //inflate the layout
            var inflater = context?.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            inflater?.Inflate(Resource.Layout.bws_button, this, true);

            _buttonLabel = FindViewById<AppCompatTextView>(Resource.Id.textViewButtonLabel);
            _mainLinearLayout = FindViewById<LinearLayoutCompat>(Resource.Id.linearLayoutLinkButtonContainer);

            // If the inflated layout lacks these views, the control stays unstyled and the busy
            // indicator is never set up.
            if ((_buttonLabel == null) || (_mainLinearLayout == null))
            {
                return;
            }

            // Styling runs before _progressBar is found. InitSpinner then calls SetIsBusy(false),
            // which styles the control again with the indicator in place.
            SetControlStyle();
            InitSpinner();

            // Link buttons drop the container and indicator margins so the underlined text sits
            // flush with its surroundings.
            if (_buttonType == ButtonStyleType.Link)
            {
                var layoutParams = (ViewGroup.MarginLayoutParams)_mainLinearLayout.LayoutParameters;
                layoutParams.SetMargins(0, 0, 0, 0);
                _mainLinearLayout.LayoutParameters = layoutParams;
                _mainLinearLayout.RequestLayout();

                var layoutParamsPro = (ViewGroup.MarginLayoutParams)_progressBar.LayoutParameters;
                layoutParamsPro.SetMargins(0, 0, 0, 0);
                _progressBar.LayoutParameters = layoutParamsPro;
                _progressBar.RequestLayout();
            }

            // Text is centered only for Normal, Secondary and Gradient; every other type starts at
            // the leading edge.
            _buttonLabel.TextAlignment = (_buttonType == ButtonStyleType.Normal || _buttonType == ButtonStyleType.Secondary || _buttonType == ButtonStyleType.Gradient)
                    ? TextAlignment.Center
                    : TextAlignment.TextStart;

            // Now that the label exists, the attribute text is written to it. A blank or missing
            // attribute leaves the label empty.
            Text = buttonText;
        }

        /// <summary>
        /// Overwrites the style fields for _buttonType without applying them. The Link case sets
        /// only text, tint, font and height, so the gradient and border fields keep whatever the
        /// previous type or the initializers left in them.
        /// </summary>
        private void SetDefaultStyle()
        {
            switch (_buttonType)
            {
                case ButtonStyleType.Secondary:
                    _gradientStartColor = Resource.Color.secondaryColor;
                    _gradientEndColor = Resource.Color.secondaryColor;
                    _gradientDisabledStartColor = Resource.Color.color_bdbdbd;
                    _gradientDisabledEndColor = Resource.Color.color_bdbdbd;
                    _textColor = Resource.Color.colorPrimary;
                    _disabledTextColor = Resource.Color.color_757575;
                    _imageTintColor = Resource.Color.colorPrimary;
                    _disabledImageTintColor = Resource.Color.color_757575;
                    _progressBarTintColor = Resource.Color.colorPrimary;
                    _buttonCornerRadius = 8f;
                    _disabledButtonCornerRadius = 8f;
                    // Both thicknesses exceed 1 and the border color is set, so Secondary gets an
                    // outline in both states, 5 when enabled and 10 when disabled.
                    _disabledButtonBorderThickness = 10;
                    _buttonBorderThickness = 5;
                    _buttonBorderColor = Resource.Color.color_757575;
                    _disabledButtonBorderColor = Resource.Color.color_757575;
                    _fontSize = ButtonsConstants.BaseFontSize;
                    _buttonHeight = ButtonsConstants.BaseButtonHeight;
                    break;

                case ButtonStyleType.Link:
                    _textColor = Resource.Color.colorPrimary;
                    _disabledTextColor = Resource.Color.disabled_button_text;
                    _imageTintColor = Resource.Color.colorPrimary;
                    _disabledImageTintColor = Resource.Color.disabled_button_text;
                    _progressBarTintColor = Resource.Color.colorPrimary;
                    _fontSize = ButtonsConstants.BaseFontSize;
                    // Never turned into a layout height, because link styling skips the height
                    // step.
                    _buttonHeight = 0;
                    break;

                case ButtonStyleType.SmallSecondary:
                    _gradientStartColor = Resource.Color.secondaryColor;
                    _gradientEndColor = Resource.Color.secondaryColor;
                    _gradientDisabledStartColor = Resource.Color.color_bdbdbd;
                    _gradientDisabledEndColor = Resource.Color.color_bdbdbd;
                    _textColor = Resource.Color.colorPrimary;
                    _disabledTextColor = Resource.Color.color_757575;
                    _imageTintColor = Resource.Color.colorPrimary;
                    _disabledImageTintColor = Resource.Color.color_757575;
                    _progressBarTintColor = Resource.Color.colorPrimary;
                    _buttonCornerRadius = 8f;
                    _disabledButtonCornerRadius = 8f;
                    _disabledButtonBorderThickness = 5;
                    _buttonBorderThickness = 5;
                    _buttonBorderColor = Resource.Color.color_757575;
                    _disabledButtonBorderColor = Resource.Color.color_757575;
                    _fontSize = ButtonsConstants.Type1FontSize;
                    _buttonHeight = ButtonsConstants.SmallButtonHeight;
                    break;

                case ButtonStyleType.SmallNormal:
                    _gradientStartColor = Resource.Color.white;
                    _gradientEndColor = Resource.Color.white;
                    _gradientDisabledStartColor = Resource.Color.color_bdbdbd;
                    _gradientDisabledEndColor = Resource.Color.color_bdbdbd;
                    _textColor = Resource.Color.colorPrimary;
                    _disabledTextColor = Resource.Color.disabled_button_text;
                    _imageTintColor = Resource.Color.colorPrimary;
                    _disabledImageTintColor = Resource.Color.disabled_button_text;
                    _progressBarTintColor = Resource.Color.colorPrimary;
                    _buttonCornerRadius = 8f;
                    _disabledButtonCornerRadius = 8f;
                    _disabledButtonBorderThickness = 5;
                    _buttonBorderThickness = 5;
                    _buttonBorderColor = Resource.Color.white;
                    _disabledButtonBorderColor = Resource.Color.disabled_button_text;
                    _fontSize = ButtonsConstants.Type2FontSize;
                    _buttonHeight = ButtonsConstants.SmallButtonHeight;
                    break;

                case ButtonStyleType.Normal:
                    _gradientStartColor = Resource.Color.primaryColor;
                    _gradientEndColor = Resource.Color.accentColor;
                    _gradientDisabledStartColor = Resource.Color.color_bdbdbd;
                    _gradientDisabledEndColor = Resource.Color.color_bdbdbd;
                    _textColor = Resource.Color.white;
                    _disabledTextColor = Resource.Color.disabled_button_text;
                    _imageTintColor = Resource.Color.white;
                    _disabledImageTintColor = Resource.Color.disabled_button_text;
                    _progressBarTintColor = Resource.Color.white;
                    _buttonBorderThickness = 0;
                    _disabledButtonBorderThickness = 0;
                    _buttonBorderColor = Resource.Color.secondaryColor;
                    _disabledButtonBorderColor = Resource.Color.secondaryColor;
                    _buttonCornerRadius = 8f;
                    _disabledButtonCornerRadius = 8f;
                    _fontSize = ButtonsConstants.BaseFontSize;
                    _buttonHeight = ButtonsConstants.BaseButtonHeight;
                    break;

                case ButtonStyleType.SmallGradient:
                    _gradientStartColor = Resource.Color.primaryColor;
                    _gradientEndColor = Resource.Color.accentColor;
                    _gradientDisabledStartColor = Resource.Color.color_bdbdbd;
                    _gradientDisabledEndColor = Resource.Color.color_bdbdbd;
                    _textColor = Resource.Color.white;
                    _disabledTextColor = Resource.Color.disabled_button_text;
                    _imageTintColor = Resource.Color.white;
                    _disabledImageTintColor = Resource.Color.disabled_button_text;
                    _progressBarTintColor = Resource.Color.white;
                    _buttonBorderThickness = 0;
                    _disabledButtonBorderThickness = 0;
                    _buttonBorderColor = Resource.Color.secondaryColor;
                    _disabledButtonBorderColor = Resource.Color.secondaryColor;
                    _buttonCornerRadius = 8f;
                    _disabledButtonCornerRadius = 8f;
                    _fontSize = ButtonsConstants.Type1FontSize;
                    _buttonHeight = ButtonsConstants.SmallButtonHeight;
                    break;

                case ButtonStyleType.Gradient:
                    _gradientStartColor = Resource.Color.white;
                    _gradientEndColor = Resource.Color.white;
                    _gradientDisabledStartColor = Resource.Color.color_bdbdbd;
                    _gradientDisabledEndColor = Resource.Color.color_bdbdbd;
                    _textColor = Resource.Color.PrimaryTextColor;
                    _disabledTextColor = Resource.Color.disabled_button_text;
                    _imageTintColor = Resource.Color.PrimaryTextColor;
                    _disabledImageTintColor = Resource.Color.disabled_button_text;
                    _progressBarTintColor = Resource.Color.PrimaryTextColor;
                    _buttonBorderThickness = 0;
                    _disabledButtonBorderThickness = 0;
                    _buttonBorderColor = Resource.Color.secondaryColor;
                    _disabledButtonBorderColor = Resource.Color.secondaryColor;
                    _buttonCornerRadius = 8f;
                    _disabledButtonCornerRadius = 8f;
                    _fontSize = ButtonsConstants.BaseFontSize;
                    _buttonHeight = ButtonsConstants.BaseButtonHeight;
                    break;

                // Matches the field initializers: thickness 1 and color -1, so SetButtonStyle
                // draws a gradient rather than an outline.
                default:
                    _gradientStartColor = Resource.Color.primaryColor;
                    _gradientEndColor = Resource.Color.accentColor;
                    _gradientDisabledStartColor = Resource.Color.color_bdbdbd;
                    _gradientDisabledEndColor = Resource.Color.color_bdbdbd;
                    _textColor = Resource.Color.white;
                    _disabledTextColor = Resource.Color.disabled_button_text;
                    _imageTintColor = Resource.Color.white;
                    _disabledImageTintColor = Resource.Color.disabled_button_text;
                    _progressBarTintColor = Resource.Color.white;
                    _buttonBorderThickness = 1;
                    _disabledButtonBorderThickness = 1;
                    _buttonBorderColor = -1;
                    _disabledButtonBorderColor = -1;
                    _buttonCornerRadius = 8f;
                    _disabledButtonCornerRadius = 8f;
                    _fontSize = ButtonsConstants.BaseFontSize;
                    _buttonHeight = ButtonsConstants.BaseButtonHeight;
                    break;
            }
        }

        /// <summary>
        /// A blank value still goes to the label but does not replace the stored text. Example:
        /// Text = "Pay", then Text = "", gives an empty label; SetIsBusy(true) then
        /// SetIsBusy(false) shows "Pay" again.
        /// </summary>
        private void SetButtonTextFormatted(Java.Lang.ICharSequence value)
        {
            if (!String.IsNullOrWhiteSpace(value?.ToString()))
            {
                _buttonTextFormatted = value;
            }

            if (_buttonLabel != null)
            {
                if (_buttonType == ButtonStyleType.Link)
                {
                    // Rebuilt from ToString, so any spans in value are dropped and one underline
                    // covers the whole text; null becomes an empty string.
                    var underlinedText = new SpannableString(value?.ToString() ?? "");
                    underlinedText.SetSpan(new UnderlineSpan(), 0, underlinedText.Length(), 0);

                    // While busy the label is emptied so only the indicator shows.
                    _buttonLabel.TextFormatted = IsBusy ? null : underlinedText;
                }
                else
                {
                    _buttonLabel.TextFormatted = IsBusy ? null : value;
                }
            }
        }

        private void SetButtonTextFormatted(string value)
        {
            // Blank strings become null before reaching the sequence overload.
            var sequence = string.IsNullOrWhiteSpace(value) ? null : new Java.Lang.String(value);
            SetButtonTextFormatted(sequence);
        }

        /// <summary>
        /// The tint resource id is resolved against Context here. SetIsBusy(false) runs the IsBusy
        /// setter, which writes the stored text to the label and restyles the control.
        /// </summary>
        private void InitSpinner()
        {
            _progressBar = FindViewById<ElriFen>(Resource.Id.progressBarButton);
            _progressBar.SetIndeterminateTint(new Color(ContextCompat.GetColor(Context, _progressBarTintColor)));

            _progressBar?.Show(false);
            SetIsBusy(false);
        }

        /// <summary>
        /// Space for the icons is added as margins on the label. A side gets
        /// ButtonsConstants.Spacing dp once its image view has been looked up, otherwise 0. Both
        /// values are converted to pixels.
        /// </summary>
        private void SetPaddings()
        {
            int leftPaddingDp = 0;
            int rightPaddingDp = 0;

            if (_leftImageView != null)
            {
                leftPaddingDp = ButtonsConstants.Spacing;
            }

            if (_rightImageView != null)
            {
                rightPaddingDp = ButtonsConstants.Spacing;
            }

            var layoutParams = (ViewGroup.MarginLayoutParams)_buttonLabel.LayoutParameters;
            layoutParams.SetMargins(
                DisplayHelpers.ConvertDpToPixels(Context, leftPaddingDp),
                0,
                DisplayHelpers.ConvertDpToPixels(Context, rightPaddingDp),
                0);

            _buttonLabel.LayoutParameters = layoutParams;
            _buttonLabel?.RequestLayout();
        }

        /// <summary>
        /// Called on every change to Enabled, IsBusy, style properties or drawables, so the active
        /// look always matches the current fields.
        /// </summary>
        private void SetControlStyle()
        {
            if (_buttonType == ButtonStyleType.Link)
            {
                SetLinkStyle();
            }
            else
            {
                SetButtonStyle();
            }
        }

        private void SetButtonStyle()
        {
            // Clicks are blocked while disabled or busy. This runs before the label check, so it
            // holds even when inflation failed.
            Clickable = (Enabled && !IsBusy);

            if (_buttonLabel == null)
            {
                return;
            }

            var gradientStartColor = _gradientStartColor;
            var gradientEndColor = _gradientEndColor;
            var textColor = _textColor;
            var imageTintColor = _imageTintColor;

            var buttonCornerRadius = _buttonCornerRadius;
            var buttonBorderThickness = _buttonBorderThickness;
            var buttonBorderColor = _buttonBorderColor;

            // A busy button keeps its enabled colors even when Enabled is false; disabled values
            // apply only when not busy.
            if (!Enabled && !IsBusy)
            {
                gradientStartColor = _gradientDisabledStartColor;
                gradientEndColor = _gradientDisabledEndColor;
                textColor = _disabledTextColor;
                imageTintColor = _disabledImageTintColor;
                buttonBorderThickness = _disabledButtonBorderThickness;
                buttonBorderColor = _disabledButtonBorderColor;
                buttonCornerRadius = _disabledButtonCornerRadius;
            }

            // The background is rebuilt only when a color id differs from the cached pair.
            // Changing only the border or corner values keeps the current background until a color
            // changes.
            if (_startColorId != gradientStartColor || _endColorId != gradientEndColor)
            {
                // Example: Secondary enabled has thickness 5 and border color_757575, so it gets
                // an outline; Normal has thickness 0, so it gets a start-to-end gradient.
                if (buttonBorderThickness > 1 && buttonBorderColor != -1)
                {
                    GradientHelper.SetLayoutBackgroundOutlineBorder(this, gradientStartColor, buttonCornerRadius, buttonBorderColor, buttonBorderThickness);
                }
                else
                {
                    GradientHelper.SetLayoutBackgroundGradient(this, gradientStartColor, gradientEndColor, _buttonCornerRadius); 
                }

                _startColorId = gradientStartColor;
                _endColorId = gradientEndColor;
            }

            _buttonLabel.SetTextColor(new Color(ContextCompat.GetColor(Context, textColor)));
            _buttonLabel.SetTextSize(ComplexUnitType.Dip, _fontSize);

            _leftImageView?.SetColorFilter(new Color(ContextCompat.GetColor(Context, imageTintColor)), PorterDuff.Mode.SrcIn);
            _rightImageView?.SetColorFilter(new Color(ContextCompat.GetColor(Context, imageTintColor)), PorterDuff.Mode.SrcIn);

            // LayoutParameters is null until the view has a parent, so the height takes effect on
            // the first style pass after that. Comparing in pixels avoids a needless
            // RequestLayout.
            if ((this.LayoutParameters != null) && (this.LayoutParameters.Height != DisplayHelpers.ConvertDpToPixels(Context, _buttonHeight)))
            {
                this.LayoutParameters.Height = DisplayHelpers.ConvertDpToPixels(Context, _buttonHeight);
                this.RequestLayout();
            }
        }

        /// <summary>
        /// Link styling draws no background and sets no height; it only colors the text and icons
        /// and sets the font size.
        /// </summary>
        private void SetLinkStyle()
        {
            Clickable = (Enabled && !IsBusy);

            if (_buttonLabel == null)
            {
                return;
            }

            var textColor = _textColor;
            var imageTintColor = _imageTintColor;

            if (!Enabled && !IsBusy)
            {
                textColor = _disabledTextColor;
                imageTintColor = _disabledImageTintColor;
            }

            _buttonLabel?.SetTextColor(new Color(ContextCompat.GetColor(Context, textColor)));
            _buttonLabel?.SetTextSize(ComplexUnitType.Dip, _fontSize);

            _leftImageView?.SetColorFilter(new Color(ContextCompat.GetColor(Context, imageTintColor)), PorterDuff.Mode.SrcIn);
            _rightImageView?.SetColorFilter(new Color(ContextCompat.GetColor(Context, imageTintColor)), PorterDuff.Mode.SrcIn);
        }

        public void SetIsBusy(bool? isBusy)
        {
            // null counts as not busy.
            IsBusy = isBusy ?? false;
        }

        /// <summary>
        /// For color properties, value is a color resource id; for thickness and font size it is a
        /// number, and corner radii are widened to float. A later SetButtonType replaces these
        /// values with the type's defaults. An unlisted property changes nothing but still triggers
        /// a restyle.
        /// </summary>
        public void SetStyleProperty(ButtonStyleProperty property, int value)
        {
            switch (property)
            {
                case ButtonStyleProperty.GradientStartColor:
                    _gradientStartColor = value;
                    break;

                case ButtonStyleProperty.GradientEndColor:
                    _gradientEndColor = value;
                    break;

                case ButtonStyleProperty.GradientDisabledStartColor:
                    _gradientDisabledStartColor = value;
                    break;

                case ButtonStyleProperty.GradientDisabledEndColor:
                    _gradientDisabledEndColor = value;
                    break;

                case ButtonStyleProperty.IconDisabledTintColor:
                    _disabledImageTintColor = value;
                    break;

                case ButtonStyleProperty.IconTintColor:
                    _imageTintColor = value;
                    break;

                case ButtonStyleProperty.SpinnerTintColor:
                    _progressBarTintColor = value;
                    // Applied right away, because SetControlStyle never touches the indicator.
                    _progressBar?.SetIndeterminateTint(new Color(ContextCompat.GetColor(Context, _progressBarTintColor)));
                    break;

                case ButtonStyleProperty.TextColor:
                    _textColor = value;
                    break;

                case ButtonStyleProperty.TextDisabledColor:
                    _disabledTextColor = value;
                    break;

                case ButtonStyleProperty.BorderThickness:
                    _buttonBorderThickness = value;
                    break;

                case ButtonStyleProperty.DisabledBorderThickness:
                    _disabledButtonBorderThickness = value;
                    break;

                case ButtonStyleProperty.BorderColor:
                    _buttonBorderColor = value;
                    break;

                case ButtonStyleProperty.DisabledBorderColor:
                    _disabledButtonBorderColor = value;
                    break;

                case ButtonStyleProperty.CornerRadius:
                    _buttonCornerRadius = value;
                    break;

                case ButtonStyleProperty.DisabledCornerRadius:
                    _disabledButtonCornerRadius = value;
                    break;

                case ButtonStyleProperty.FontSize:
                    _fontSize = value;
                    break;
            }

            SetControlStyle();
        }

        /// <summary>
        /// Looks the image view up on every call. -1 hides it and returns before sizing, margins or
        /// restyling. Any other id sets the width, image, label margins and tint.
        /// </summary>
        public void SetRightDrawable(int imgSrc = -1)
        {
            _rightImageView = FindViewById<AppCompatImageView>(Resource.Id.imageViewRightImage);

            if (_rightImageView == null)
            {
                return;
            }

            _rightImageSrc = imgSrc;
            UIHelpers.SetVisible(_rightImageView, (_rightImageSrc != -1));

            if (_rightImageSrc == -1)
            {
                return;
            }

            _rightImageView.LayoutParameters.Width = DisplayHelpers.ConvertDpToPixels(this.Context, ButtonsConstants.RightImageWidth);

            _rightImageView.SetImageResource(_rightImageSrc);
            _rightImageView?.RequestLayout();

            SetPaddings();
            SetControlStyle();
        }

        /// <summary>
        /// Same sequence as SetRightDrawable, for the left image view and
        /// ButtonsConstants.LeftImageWidth.
        /// </summary>
        public void SetLeftDrawable(int imgSrc = -1)
        {
            _leftImageView = FindViewById<AppCompatImageView>(Resource.Id.imageViewLeftImage);

            if (_leftImageView == null)
            {
                return;
            }

            _leftImageSrc = imgSrc;
            UIHelpers.SetVisible(_leftImageView, (_leftImageSrc != -1));

            if (_leftImageSrc == -1)
            {
                return;
            }

            _leftImageView.LayoutParameters.Width = DisplayHelpers.ConvertDpToPixels(this.Context, ButtonsConstants.LeftImageWidth);

            _leftImageView.SetImageResource(_leftImageSrc);
            _leftImageView?.RequestLayout();

            SetPaddings();
            SetControlStyle();
        }

        /// <summary>
        /// Only affects Link buttons. Text is read back from the label, so while busy this writes
        /// an empty or null label and the text stays hidden.
        /// </summary>
        public void SetUnderlineVisibility(bool isUnderlineVisible)
        {
            if (_buttonType == ButtonStyleType.Link)
            {
                if (isUnderlineVisible)
                {
                    var underlinedText = new SpannableString(Text ?? "");
                    underlinedText.SetSpan(new UnderlineSpan(), 0, underlinedText.Length(), 0);

                    _buttonLabel.TextFormatted = IsBusy ? null : underlinedText;
                }
                else
                {
                    _buttonLabel.Text = IsBusy ? null : Text;
                }
            }
        }

        /// <summary>
        /// Only reloads the style fields. Nothing is restyled until the next SetControlStyle call,
        /// and the text alignment and link margins chosen in Init are not revisited.
        /// </summary>
        public void SetButtonType(ButtonStyleType buttonType)
        {
            _buttonType = buttonType;
            SetDefaultStyle();
        }

        public void SetButtonLayoutGravity(global::Android.Views.GravityFlags gravityFlags)
        {
            // Before inflation, or if the container is missing, the gravity is ignored.
            if (_mainLinearLayout == null)
            {
                return;
            }

            _mainLinearLayout.Gravity = (int)gravityFlags;
        }

        /// <summary>
        /// widthParams is a LayoutParams width (pixels, or the MatchParent and WrapContent
        /// constants). No layout is requested here, so it applies on the next layout pass.
        /// </summary>
        public void SetButtonLabelWidthParams(int widthParams)
        {
            if (_buttonLabel == null || _buttonLabel.LayoutParameters == null)
            {
                return;
            }
            _buttonLabel.LayoutParameters.Width = widthParams;
        }
    }
}
