/*
 * Builds and drives a hint popup pinned to an anchor view on Android. Fluent With* calls record
 * options, Setup fills in defaults and builds a PopupWindow whose content holds the hint texts and
 * an optional pointer image, and Show posts the popup onto the root view of the main anchor.
 * Placement then runs as a chain of global layout listeners. Show registers the location and
 * auto-dismiss listeners, the location step hands over to the indicator step, and that step
 * registers the animation and show steps; each of these steps removes its own listener once it has
 * run. An overlay that highlights the anchors and a toolbar with close and audio buttons are added
 * to the root view, not to the popup, once the popup is placed. Touch and key handlers end in
 * Dismiss, and OnDismiss tears down every piece and nulls the popup so later callbacks return
 * early.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls.Tooltip
{
    /// <summary>
    /// Implements the popup, key and layout callback interfaces itself, so each helper listener
    /// object created in Make only needs this instance. It derives from Java.Lang.Object so it can
    /// be handed to Android as a listener.
    /// </summary>
    public class Tooltip : Java.Lang.Object, PopupWindow.IOnDismissListener, View.IOnKeyListener, IAnimationLayoutListenerCallback,
        IAnimatorListenerCallback, IIndicatorLayoutListenerCallback, IAutoDismissListenerCallback,
        ILocationLayoutListenerCallback, IOverlayTouchListenerCallback, IPopupWindowTouchListenerCallback, IShowLayoutListenerCallback, IAudioEventTrackingManager
    {
        /// <summary>
        /// Set by Dismiss and by OnDismiss and never cleared. Once a tooltip has been dismissed,
        /// Show and every layout callback return without doing anything, so a new tooltip must be
        /// built to show again.
        /// </summary>
        private bool _dismissed;

        /// <summary>
        /// Root of the popup content: the hint container plus the optional indicator image. It
        /// stays invisible from SetupContentViews until OnShowLayout.
        /// </summary>
        private LinearLayout _contentLayout;

        /// <summary>
        /// Read by OnPopupWindowTouch: when true, a Down event inside the popup dismisses it.
        /// </summary>
        private bool _dismissOnTouchInside = true;

        /// <summary>
        /// When false, OnPopupWindowTouch consumes touches outside the content, so the window's own
        /// outside-touch handling never dismisses it.
        /// </summary>
        private bool _dismissOnTouchOutside = true;

        /// <summary>
        /// Full-window view added to _rootView by CreateOverlay and removed in OnDismiss. It is
        /// null when no overlay was requested.
        /// </summary>
        private OverlayView _overlayView;

        /// <summary>
        /// Row of toolbar buttons added to _rootView rather than to the popup, which is why their
        /// touches are filtered through _toolbarItemsRects.
        /// </summary>
        private LinearLayout _toolbarView;

        /// <summary>
        /// Frame layout found from the main anchor in Make. The popup is shown against it, and the
        /// overlay and toolbar are added to it. It is null after OnDismiss.
        /// </summary>
        private ViewGroup _rootView;

        private View[] _anchorViews;

        /// <summary>
        /// Index into _anchorViews of the view that places the popup and the indicator. Make clamps
        /// it so it never exceeds the last index.
        /// </summary>
        private int _mainViewIndex;

        /// <summary>
        /// Title text of the popup; Make turns null into an empty string, as it does for the
        /// description.
        /// </summary>
        private string _hint;

        private string _hintDescription;

        private ImageView _indicatorImageView;

        private AnimatorSet _animatorSet;

        private LinearLayout _hintContainer;

        /// <summary>
        /// Created lazily by GetAudioPlayer and dropped in OnDismiss.
        /// </summary>
        private C3AudioPlayer _c3AudioPlayer;

        private ImageView _toolbarCancelImageView;

        private ImageView _audioStatusImageView;

        /// <summary>
        /// Value that OnOverlayTouch returns for touches that miss every anchor.
        /// </summary>
        private bool _canHandleOverlayTouch;

        private LocationLayoutListener _locationLayoutListener;

        private AutoDismissListener _autoDismissLayoutListener;

        private ShowLayoutListener _showLayoutListener;

        private IndicatorLayoutListener _indicatorLayoutListener;

        private AnimationLayoutListener _animationLayoutListener;

        private OverlayTouchListener _overlayTouchListener;

        /// <summary>
        /// Notified once from OnDismiss, then cleared.
        /// </summary>
        private IOnDismissListener _onDismissListener;

        private IOnShowListener _onShowListener;

        /// <summary>
        /// Notified by Close and by the toolbar close button; only the button path clears it
        /// afterwards.
        /// </summary>
        private IOnCloseListener _onCloseListener;

        private PopupWindow _popupWindow;

        /// <summary>
        /// Set by WithAnimation; StartAnimation does nothing while this is false.
        /// </summary>
        private bool _animated;

        private string _audioUrl;

        private Context _context;

        private TooltipSettings _tooltipSettings;

        private IndicatorSettings _indicatorSettings;

        private OverlaySettings _overlaySettings;

        /// <summary>
        /// Either this flag or _showAudioControlButton makes CreateToolbar build the toolbar, and
        /// each flag adds its own button.
        /// </summary>
        private bool _showCloseButton;

        private bool _showAudioControlButton;

        /// <summary>
        /// True after OnFinishAudio; it makes the next tap on the audio button replay the audio
        /// from the start.
        /// </summary>
        private bool _isAudioPlayingCompleted;

        /// <summary>
        /// Window rects of the close and audio buttons, with close first when both exist. Computed
        /// in OnShowLayout and tested by IsToolbarItemsTouched.
        /// </summary>
        private RectF[] _toolbarItemsRects;

        /// <summary>
        /// True when WithAudio deferred playback, so Show starts the audio instead.
        /// </summary>
        private bool _playAudioOnShow;

        /// <summary>
        /// Decides which mute or unmute icon UpdateAudioStatusImageResource shows and which call
        /// the audio button makes.
        /// </summary>
        public bool IsMute { get; set; }

        /// <summary>
        /// Invoked from OnFinishAudio with this tooltip as sender. It is a plain property, so
        /// assigning it replaces any earlier handler.
        /// </summary>
        public EventHandler OnAudioFinished { get; set; }

        /// <summary>
        /// Not public outside the assembly; Make is the entry point because it also binds the
        /// listener objects to the new instance.
        /// </summary>
        internal Tooltip() { }

        /// <summary>
        /// Every builder method returns this, so calls can be chained before Setup.
        /// </summary>
        public Tooltip WithExternalDismissListener(IOnDismissListener listener)
        {
            _onDismissListener = listener;

            return this;
        }

        public Tooltip WithExternalCloseListener(IOnCloseListener listener)
        {
            _onCloseListener = listener;

            return this;
        }

        /// <summary>
        /// Resolves the root view from the main anchor and creates the six listener objects bound
        /// to this tooltip. mainViewIndex is clamped from above: with three anchors, index 5
        /// becomes 2. Setup must follow before Show, because the popup window does not exist until
        /// then.
        /// </summary>
        public static Tooltip Make(Context context, View[] anchorViews, string hint = "", string hintDescription = "", int mainViewIndex = 0)
        {
            mainViewIndex = mainViewIndex < anchorViews.Length ? mainViewIndex : anchorViews.Length - 1;

            var tooltip = new Tooltip
            {
                _mainViewIndex = mainViewIndex,
                _context = context,
                _anchorViews = anchorViews,
                _hint = hint ?? string.Empty,
                _hintDescription = hintDescription ?? string.Empty,
                _rootView = anchorViews[mainViewIndex].FindFrameLayout()
            };

            // Show and the layout callbacks register and remove these same instances, so they must
            // stay the same objects for the removals to match.
            tooltip._showLayoutListener = new ShowLayoutListener(tooltip);
            tooltip._overlayTouchListener = new OverlayTouchListener(tooltip);
            tooltip._indicatorLayoutListener = new IndicatorLayoutListener(tooltip);
            tooltip._locationLayoutListener = new LocationLayoutListener(tooltip);
            tooltip._autoDismissLayoutListener = new AutoDismissListener(tooltip);
            tooltip._animationLayoutListener = new AnimationLayoutListener(tooltip);

            return tooltip;
        }

        public Tooltip WithCustomSettings(TooltipSettings settings)
        {
            _tooltipSettings = settings;

            return this;
        }

        public Tooltip WithAnimation()
        {
            _animated = true;

            return this;
        }

        /// <summary>
        /// Assign an audio to play when tooltip is presented.
        /// </summary>
        /// <param name="audioUrl">url from audio file.</param>
        /// <param name="showAudioControlButton">A value that indicates whether if a mute and unmute control shall be visible or not.</param>
        /// <param name="playByDefault">A value that indicates whether if the audio shall play after tooltip be presented or wait until <see cref="Show"/> be called.</param>
        public Tooltip WithAudio(string audioUrl, bool showAudioControlButton = false, bool playByDefault = true)
        {
            // A null or blank URL leaves every audio setting untouched, including those from any
            // earlier call.
            if (string.IsNullOrWhiteSpace(audioUrl)) return this;

            _audioUrl = audioUrl;
            _showAudioControlButton = showAudioControlButton;

            // Registers this tooltip as the player's listener before any playback starts.
            GetAudioPlayer().SetListener(this);

            // With playByDefault, the audio starts right away, while the tooltip is still being
            // built, not when the popup appears. Otherwise _playAudioOnShow defers playback to
            // Show.
            if (playByDefault)
            {
                GetAudioPlayer().PlayAudioFromUrl(_audioUrl);
            }

            _playAudioOnShow = !playByDefault;

            // Resets the mute and completion state so the audio button starts unmuted and not
            // finished.
            IsMute = _isAudioPlayingCompleted = false;

            return this;
        }

        public Tooltip WithCloseButton(bool showCloseButton = true)
        {
            _showCloseButton = showCloseButton;

            return this;
        }

        /// <summary>
        /// Marks the indicator as shown. SetupIndicator later fills in its direction and size and,
        /// for ArrowHeadPopup, its colour and drawable.
        /// </summary>
        public Tooltip WithIndicator(IndicatorSettings settings = null)
        {
            _indicatorSettings = settings ?? new IndicatorSettings();
            _indicatorSettings.Show = true;

            return this;
        }

        /// <summary>
        /// Marks the overlay as shown; CreateOverlay builds it only when this flag is set.
        /// </summary>
        public Tooltip WithOverlay(OverlaySettings settings = null)
        {
            _overlaySettings = settings ?? new OverlaySettings();
            _overlaySettings.Show = true;

            return this;
        }

        /// <summary>
        /// canHandleOverlayTouch is the value OnOverlayTouch returns for touches away from the
        /// anchors.
        /// </summary>
        public Tooltip WithDismiss(bool dismissOnTouchInside = true, bool dismissOnTouchOutside = true, bool canHandleOverlayTouch = false)
        {
            _dismissOnTouchInside = dismissOnTouchInside;
            _dismissOnTouchOutside = dismissOnTouchOutside;
            _canHandleOverlayTouch = canHandleOverlayTouch;

            return this;
        }

        /// <summary>
        /// Order matters. SetupGeneral runs first because the indicator reads the gravity and the
        /// popup window reads width, height and focus from the filled settings. SetupPopupWindow
        /// must precede SetupContentViews, which assigns the popup's content view. When validation
        /// fails nothing is built, and Show later returns at its first check.
        /// </summary>
        public Tooltip Setup()
        {
            if (!ValidateArguments())
            {
                return this;
            }

            SetupGeneral();
            SetupOverlay();
            SetupIndicator();
            SetupPopupWindow();
            SetupContentViews();

            return this;
        }

        private void SetupPopupWindow()
        {
            // Clipping starts disabled, so the first ShowAtLocation may place the window partly
            // off screen. OnLocationLayout turns clipping on when it moves the popup to its
            // computed spot.
            _popupWindow = new PopupWindow(_context, null, Android.Resource.Attribute.PopupWindowStyle)
            {
                Width = _tooltipSettings.Width,
                Height = _tooltipSettings.Height,
                Touchable = true,
                OutsideTouchable = true,
                ClippingEnabled = false,
                Focusable = _tooltipSettings.Focusable
            };
            // Transparent background, so only the content layout's own backgrounds are drawn.
            _popupWindow.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            // Every dismissal, whether through Dismiss or by the window itself, reaches OnDismiss
            // through this listener.
            _popupWindow.SetOnDismissListener(this);
            // Every touch passes through OnPopupWindowTouch first; returning true there keeps the
            // window from handling it.
            _popupWindow.SetTouchInterceptor(new PopupWindowTouchListener(this));
        }

        /// <summary>
        /// Returns quietly when Setup was skipped or failed, after dismissal, or when the content
        /// or root view is missing. Placement does not happen here. The popup is first shown at
        /// offsets equal to the root's width and height with its content invisible, and the layout
        /// listeners registered below move, decorate and reveal it.
        /// </summary>
        public void Show()
        {
            if (_popupWindow == null)
            {
                return;
            }

            if (_dismissed || !ValidateArguments())
            {
                return;
            }

            if (_contentLayout == null || _rootView == null)
            {
                return;
            }

            // Registered before the popup appears, so the first layout pass of the content starts
            // placement. The auto-dismiss listener stays for the popup's whole life and is removed
            // only in OnDismiss.
            _contentLayout.ViewTreeObserver.AddOnGlobalLayoutListener(_locationLayoutListener);
            _contentLayout.ViewTreeObserver.AddOnGlobalLayoutListener(_autoDismissLayoutListener);

            // Posting defers showing until the root view has finished its current pass. If the
            // root is not on screen by then, the popup is never shown.
            _rootView.Post(delegate
            {
                if (_rootView.IsShown)
                {
                    _popupWindow.ShowAtLocation(_rootView, GravityFlags.NoGravity, _rootView.Width, _rootView.Height);

                    // Focus is requested only for focusable tooltips, so the key listener set in
                    // SetupContentViews can receive Enter and similar keys.
                    if (_tooltipSettings?.Focusable == true)
                    {
                        _contentLayout.RequestFocus();
                    }
                }
            });

            // Runs independently of the posted block, so deferred audio starts even if the popup
            // ends up not shown.
            if (_playAudioOnShow)
            {
                GetAudioPlayer().PlayAudioFromUrl(_audioUrl);
            }
        }

        /// <summary>
        /// Installed only when the tooltip is focusable. Enter, Space, D-pad centre and numpad
        /// Enter dismiss on key release and return true. Every other key, and every key press,
        /// returns false and passes on.
        /// </summary>
        public bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (e.Action == KeyEventActions.Up)
            {
                if (keyCode == Keycode.Enter || keyCode == Keycode.Space || keyCode == Keycode.DpadCenter || keyCode == Keycode.NumpadEnter)
                {
                    Dismiss();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates the player on first use. After OnDismiss the field is null, so a later call
        /// builds a fresh player.
        /// </summary>
        public C3AudioPlayer GetAudioPlayer()
        {
            return _c3AudioPlayer ?? (_c3AudioPlayer = new C3AudioPlayer());
        }

        /// <summary>
        /// Left empty: play, pause and progress events change nothing in the tooltip.
        /// </summary>
        public void OnPlayAudio()
        {
        }

        public void OnPauseAudio(int currentAudioPosition, int totalAudioDuration)
        {

        }

        public void OnProgressAudio(int watchedDurationInSeconds)
        {
        }

        /// <summary>
        /// Marks playback as finished, switches the audio button to its replay icon if the button
        /// exists, then raises OnAudioFinished.
        /// </summary>
        public void OnFinishAudio()
        {
            _isAudioPlayingCompleted = true;
            _audioStatusImageView?.SetImageResource(Droid.Resource.Drawable.ic_tooltip_audio_replay_icon_24dp);
            OnAudioFinished?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Builds the overlay only when its settings say Show, which WithOverlay sets. The overlay
        /// receives every anchor view so each can be highlighted, and its touches go to
        /// OnOverlayTouch.
        /// </summary>
        private void CreateOverlay()
        {
            var shouldCreateOverlay = _overlaySettings?.Show ?? false;

            if (!shouldCreateOverlay)
            {
                return;
            }

            _overlayView = new OverlayView(_context, _anchorViews,
                _overlaySettings.HighlightShape, _overlaySettings.Offset,
                _overlaySettings.WindowBackgroundColor, TooltipHelpers.ConvertPixelsToDp(_context, _overlaySettings.HighlightRadius));

            // -1 means MatchParent. Otherwise the overlay is fixed to the root's size at this
            // moment and does not follow later size changes.
            var layoutParams = _overlaySettings.IsMatchParent ? new ViewGroup.LayoutParams(-1, -1) : new ViewGroup.LayoutParams(_rootView.Width, _rootView.Height);

            _overlayView.SetOnTouchListener(_overlayTouchListener);

            _rootView.AddView(_overlayView, layoutParams);
        }

        /// <summary>
        /// Builds nothing unless at least one button is requested. The toolbar is a horizontal row
        /// of square buttons, each as tall as the row, added to the root view with esp16 side
        /// margins and an esp8 top margin.
        /// </summary>
        private void CreateToolbar()
        {
            if (!_showAudioControlButton && !_showCloseButton)
            {
                return;
            }

            _toolbarView = new LinearLayout(_context)
            {
                Orientation = Orientation.Horizontal
            };
            _toolbarView.SetGravity(GravityFlags.Top);

            var toolbarMarginPadding = (int)_context.Resources.GetDimension(Droid.Resource.Dimension.esp16);
            var toolbarHeight = (int)_context.Resources.GetDimension(Droid.Resource.Dimension.esp24);
            var toolbarLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, toolbarHeight);
            toolbarLayoutParams.SetMargins(toolbarMarginPadding, (int)_context.Resources.GetDimension(Droid.Resource.Dimension.esp8), toolbarMarginPadding, 0);

            if (_showAudioControlButton)
            {
                _audioStatusImageView = new ImageView(_context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(toolbarHeight, toolbarHeight, 0f)
                    {
                        Gravity = GravityFlags.Start
                    },
                    Clickable = true,
                    Focusable = true
                };

                UpdateAudioStatusImageResource();

                _audioStatusImageView.Click += OnAudioStatusImageViewClick;

                _toolbarView.AddView(_audioStatusImageView);
            }

            // A zero-width spacer with weight 1 takes all free width, pushing the close button to
            // the far end while the audio button stays at the start.
            if (_showCloseButton)
            {
                _toolbarView.AddView(new View(_context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, 0, 1f)
                });

                _toolbarCancelImageView = new ImageView(_context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(toolbarHeight, toolbarHeight, 0f)
                    {
                        Gravity = GravityFlags.End
                    },
                    Clickable = true,
                    Focusable = true
                };
                _toolbarCancelImageView.SetImageResource(Droid.Resource.Drawable.ic_tooltip_close_icon_24dp);

                _toolbarCancelImageView.Click += OnToolbarCancelImageViewClick;

                _toolbarView.AddView(_toolbarCancelImageView);
            }

            _rootView.AddView(_toolbarView, toolbarLayoutParams);
        }

        /// <summary>
        /// After playback has finished, a tap restarts the audio and then takes the unmute path;
        /// otherwise the tap mutes or unmutes according to the current IsMute value. The icon is
        /// refreshed afterwards.
        /// </summary>
        private void OnAudioStatusImageViewClick(object sender, System.EventArgs e)
        {
            if (_isAudioPlayingCompleted)
            {
                GetAudioPlayer().Replay();
                IsMute = true;
                _isAudioPlayingCompleted = false;
            }

            if (IsMute)
            {
                GetAudioPlayer().Unmute();
            }
            else
            {
                GetAudioPlayer().Mute();
            }

            UpdateAudioStatusImageResource();
        }

        /// <summary>
        /// Dismisses and notifies the close listener, which stays registered.
        /// </summary>
        public void Close()
        {
            Dismiss();
            _onCloseListener?.OnClose(this);
        }

        /// <summary>
        /// Unlike Close, clears the close listener after notifying it, so a later Close call does
        /// not notify it again.
        /// </summary>
        private void OnToolbarCancelImageViewClick(object sender, System.EventArgs e)
        {
            Dismiss();
            _onCloseListener?.OnClose(this);
            _onCloseListener = null;
        }

        private void UpdateAudioStatusImageResource()
        {
            if (IsMute)
            {
                _audioStatusImageView?.SetImageResource(Droid.Resource.Drawable.ic_tooltip_mute_icon_24dp);
            }
            else
            {
                _audioStatusImageView?.SetImageResource(Droid.Resource.Drawable.ic_tooltip_unmute_icon_24dp);
            }
        }

        /// <summary>
        /// Runs from OnShowLayout, after OnLocationLayout has created the toolbar. The array always
        /// has two slots, and with only one button the second slot stays null. With both buttons,
        /// close takes slot 0 and audio slot 1; with audio alone, audio takes slot 0.
        /// </summary>
        private void CalculateToolbarItemsRects()
        {
            if (!_showCloseButton && !_showAudioControlButton)
            {
                return;
            }

            _toolbarItemsRects = new RectF[2];

            if (_showCloseButton)
            {
                _toolbarItemsRects[0] = _toolbarCancelImageView.CalculateRectInWindow();
            }

            if (_showAudioControlButton)
            {
                _toolbarItemsRects[_showCloseButton ? 1 : 0]
                    = _audioStatusImageView.CalculateRectInWindow();
            }
        }

        /// <summary>
        /// Compares the raw screen coordinates of the touch with each stored rect, strictly on all
        /// four edges, so a touch exactly on a border counts as a miss. An empty first slot means
        /// no rects were computed, and the method returns false.
        /// </summary>
        private bool IsToolbarItemsTouched(MotionEvent e)
        {
            if (_toolbarItemsRects == null || _toolbarItemsRects[0] == null)
            {
                return false;
            }

            foreach (var rect in _toolbarItemsRects)
            {
                if (rect != null)
                {
                    if (e.RawX > rect.Left && e.RawX < rect.Right
                        && e.RawY > rect.Top && e.RawY < rect.Bottom)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Places the popup beside the main anchor according to gravity, using the content's
        /// laid-out size, so it must run after the content has been laid out. Example for Top:
        /// anchor left 100, right 300, top 500, content 160 by 80, margin 12 give X = 200 - 80 =
        /// 120 and Y = 500 - 80 - 12 = 408. Any other gravity, including combined flags, throws.
        /// </summary>
        private PointF CalculatePopupLocation()
        {
            var popupLocation = new PointF();

            var anchorRect = _anchorViews[_mainViewIndex].CalculateRectInWindow();
            var anchorPoint = new PointF(anchorRect.CenterX(), anchorRect.CenterY());

            switch (_tooltipSettings.Gravity)
            {
                case GravityFlags.Start:
                    popupLocation.X = anchorRect.Left - _popupWindow.ContentView.Width - _tooltipSettings.Margin;
                    popupLocation.Y = anchorPoint.Y - _popupWindow.ContentView.Height / 2f;
                    break;
                case GravityFlags.End:
                    popupLocation.X = anchorRect.Right + _tooltipSettings.Margin;
                    popupLocation.Y = anchorPoint.Y - _popupWindow.ContentView.Height / 2f;
                    break;
                case GravityFlags.Top:
                    popupLocation.X = anchorPoint.X - _popupWindow.ContentView.Width / 2f;
                    popupLocation.Y = anchorRect.Top - _popupWindow.ContentView.Height - _tooltipSettings.Margin;
                    break;
                case GravityFlags.Bottom:
                    popupLocation.X = anchorPoint.X - _popupWindow.ContentView.Width / 2f;
                    popupLocation.Y = anchorRect.Bottom + _tooltipSettings.Margin;
                    break;
                case GravityFlags.Center:
                    popupLocation.X = anchorPoint.X - _popupWindow.ContentView.Width / 2f;
                    popupLocation.Y = anchorPoint.Y - _popupWindow.ContentView.Height / 2f;
                    break;
                default:
                    throw new IllegalArgumentException("Gravity must be CENTER, START, END, TOP or BOTTOM.");

            }

            return popupLocation;
        }

        /// <summary>
        /// Builds the content layout and assigns it as the popup's content. The layout is
        /// horizontal when the indicator points left or right and vertical otherwise. The
        /// indicator's place follows its direction: after the hint container for Right and Bottom,
        /// before it for Left and Top.
        /// </summary>
        private void SetupContentViews()
        {
            var contentLayoutPadding = (int)_context.Resources.GetDimension(Droid.Resource.Dimension.esp12);
            _contentLayout = new LinearLayout(_context)
            {
                LayoutParameters = new ViewGroup.LayoutParams(-2, -2),
                Orientation = _indicatorSettings.Direction == IndicatorDirection.Left || _indicatorSettings.Direction == IndicatorDirection.Right
                    ? Orientation.Horizontal : Orientation.Vertical
            };
            _contentLayout.SetPadding(contentLayoutPadding, contentLayoutPadding, contentLayoutPadding, contentLayoutPadding);

            var indicatorLayoutParams = new LinearLayout.LayoutParams(-2, -2);
            indicatorLayoutParams.Gravity = GravityFlags.Center;

            if (_indicatorSettings.Show)
            {
                _indicatorImageView = new ImageView(_context);
                if (_indicatorSettings.Type == IndicatorType.Arrow)
                {
                    _indicatorImageView.SetImageResource(Droid.Resource.Drawable.ic_tooltip_pointer_black_icon_24dp);
                }
                else
                {
                    _indicatorImageView.SetImageDrawable(_indicatorSettings.Drawable);
                }

                // For Left and Right the width and height are swapped, so the box fits the arrow
                // after it has been rotated a quarter turn.
                LinearLayout.LayoutParams triangleLayoutParams;
                if (_indicatorSettings.Direction == IndicatorDirection.Top || _indicatorSettings.Direction == IndicatorDirection.Bottom)
                {
                    triangleLayoutParams = new LinearLayout.LayoutParams((int)_indicatorSettings.Width, (int)_indicatorSettings.Height, 0f);
                }
                else
                {
                    triangleLayoutParams = new LinearLayout.LayoutParams((int)_indicatorSettings.Height, (int)_indicatorSettings.Width, 0f);
                }
                triangleLayoutParams.Gravity = GravityFlags.Center;

                _indicatorImageView.LayoutParameters = triangleLayoutParams;

                // Top keeps the arrow resource as is; the other directions get a bitmap rotated by
                // 90, 180 or 270 degrees. ArrowHeadPopup needs no rotation because SetupIndicator
                // built its drawable for the direction.
                if (_indicatorSettings.Type == IndicatorType.Arrow)
                {
                    if (_indicatorSettings.Direction == IndicatorDirection.Right)
                    {
                        RotateImage(_indicatorImageView, 90);
                    }
                    else if (_indicatorSettings.Direction == IndicatorDirection.Left)
                    {
                        RotateImage(_indicatorImageView, 270);
                    }
                    else if (_indicatorSettings.Direction == IndicatorDirection.Bottom)
                    {
                        RotateImage(_indicatorImageView, 180);
                    }

                    _hintContainer = CreateOrGetHintContainer();

                    if (_indicatorSettings.Direction == IndicatorDirection.Right || _indicatorSettings.Direction == IndicatorDirection.Bottom)
                    {
                        _contentLayout.AddView(_hintContainer, indicatorLayoutParams);
                        _contentLayout.AddView(_indicatorImageView);
                    }
                    else
                    {
                        _contentLayout.AddView(_indicatorImageView);
                        _contentLayout.AddView(_hintContainer, indicatorLayoutParams);
                    }
                }
                else if (_indicatorSettings.Type == IndicatorType.ArrowHeadPopup)
                {
                    _hintContainer = CreateOrGetHintContainer();

                    if (_indicatorSettings.Direction == IndicatorDirection.Right)
                    {
                        _contentLayout.AddView(_hintContainer, indicatorLayoutParams);
                        _contentLayout.AddView(_indicatorImageView);
                    }
                    else if (_indicatorSettings.Direction == IndicatorDirection.Left)
                    {
                        _contentLayout.AddView(_indicatorImageView);
                        _contentLayout.AddView(_hintContainer, indicatorLayoutParams);
                    }
                    else if (_indicatorSettings.Direction == IndicatorDirection.Bottom)
                    {
                        _contentLayout.AddView(_hintContainer, indicatorLayoutParams);
                        _contentLayout.AddView(_indicatorImageView);
                    }
                    else if (_indicatorSettings.Direction == IndicatorDirection.Top)
                    {
                        _contentLayout.AddView(_indicatorImageView);
                        _contentLayout.AddView(_hintContainer, indicatorLayoutParams);
                    }
                }
            }
            else
            {
                _contentLayout.AddView(CreateOrGetHintContainer(), indicatorLayoutParams);
            }

            // Kept invisible until OnShowLayout, so nothing is seen while the popup still sits at
            // its first, uncorrected spot.
            _contentLayout.Visibility = ViewStates.Invisible;

            // Focusable in touch mode so that RequestFocus in Show succeeds and OnKey receives key
            // events.
            if (_tooltipSettings.Focusable)
            {
                _contentLayout.FocusableInTouchMode = true;
                _contentLayout.SetOnKeyListener(this);
            }

            _popupWindow.ContentView = _contentLayout;
        }

        /// <summary>
        /// Draws the current drawable into a bitmap of its intrinsic size, rotates a copy by the
        /// given angle and sets the copy on the image. The drawable must have a positive intrinsic
        /// width and height, since Bitmap.CreateBitmap rejects zero sizes. For 90 or 270 degrees
        /// the result swaps width and height.
        /// </summary>
        private void RotateImage(ImageView image, int angle)
        {
            var drawable = image.Drawable;

            using (var bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888))
            {
                using (var canvas = new Canvas(bitmap))
                {
                    drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
                    drawable.Draw(canvas);
                    var matrix = new Matrix();
                    matrix.PostRotate(angle);

                    using (var newBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true))
                    {
                        image.SetImageBitmap(newBitmap);
                    }
                }
            }
        }

        /// <summary>
        /// Spans are applied only to non-empty text, because Android rejects zero-length spans with
        /// exclusive-exclusive flags. An empty string still yields an empty, padded TextView.
        /// </summary>
        private TextView CreateHintTextView(int padding, string text, int resourceFont, Color foregroundColor, float textSize)
        {
            var textView = new TextView(_context);
            textView.SetPadding(padding, padding, padding, padding);
            var spannableString = new SpannableString(text);
            if (text.Length > 0)
            {
                spannableString.SetSpan(ResourceHelpers.GetTypefaceSpan(_context, resourceFont), 0, text.Length, SpanTypes.ExclusiveExclusive);
                spannableString.SetSpan(new ForegroundColorSpan(foregroundColor), 0, text.Length, SpanTypes.ExclusiveExclusive);
            }
            textView.TextFormatted = spannableString;
            textView.SetTextSize(ComplexUnitType.Dip, textSize);

            return textView;
        }

        /// <summary>
        /// Returns the cached container when it exists, so every caller in SetupContentViews shares
        /// one instance. A new container gets the shadow background, esp36 padding and two white 16
        /// dp text views, title then description. Each text view is padded with a third of that
        /// padding, for example 12 px when the padding is 36 px.
        /// </summary>
        private LinearLayout CreateOrGetHintContainer()
        {
            if (_hintContainer != null)
            {
                return _hintContainer;
            }

            _hintContainer = new LinearLayout(_context)
            {
                Orientation = Orientation.Vertical,
                Background = ResourceHelpers.GetDrawable(_context, Droid.Resource.Drawable.tooltip_layout_shadow_background)
            };

            var hintContainerPadding = (int)_context.Resources.GetDimension(Droid.Resource.Dimension.esp36);
            _hintContainer.SetPadding(hintContainerPadding, hintContainerPadding, hintContainerPadding, hintContainerPadding);

            _hintContainer.AddView(CreateHintTextView(hintContainerPadding / 3, _hint, Droid.Resource.Font.montserrat_bold, Color.White, 16));

            _hintContainer.AddView(CreateHintTextView(hintContainerPadding / 3, _hintDescription, Droid.Resource.Font.montserrat_regular, Color.White, 16));

            return _hintContainer;
        }

        /// <summary>
        /// Guarded by _dismissed, so repeated calls do nothing. The window's dismiss then leads to
        /// OnDismiss, which does the actual cleanup.
        /// </summary>
        public void Dismiss()
        {
            if (_dismissed)
            {
                return;
            }

            _dismissed = true;
            _popupWindow?.Dismiss();
        }

        public bool IsShowing()
        {
            return _popupWindow != null && _popupWindow.IsShowing;
        }

        /// <summary>
        /// Teardown for every kind of dismissal. The animator's listeners are removed before the
        /// set is ended, so OnAnimationEnd cannot restart it. The audio player is stopped and
        /// dropped, the overlay and toolbar leave the root view, the click handlers are detached
        /// and the external dismiss listener is told once. Layout listeners are removed last, and
        /// nulling the popup makes any later callback return at its first check.
        /// </summary>
        public void OnDismiss()
        {
            _dismissed = true;

            if (_animatorSet != null)
            {
                _animatorSet.RemoveAllListeners();
                _animatorSet.End();
                _animatorSet.Cancel();
                _animatorSet = null;
            }

            if (_c3AudioPlayer != null)
            {
                _audioUrl = null;
                GetAudioPlayer().SetListener(null);
                GetAudioPlayer().Stop();
                _c3AudioPlayer = null;
            }

            if (_rootView != null)
            {
                if (_overlayView != null)
                {
                    _rootView.RemoveView(_overlayView);
                }

                if (_toolbarView != null)
                {
                    _rootView.RemoveView(_toolbarView);
                }
            }

            if (_toolbarCancelImageView != null)
            {
                _toolbarCancelImageView.Click -= OnToolbarCancelImageViewClick;
            }

            if (_audioStatusImageView != null)
            {
                _audioStatusImageView.Click -= OnAudioStatusImageViewClick;
            }

            _rootView = null;
            _overlayView = null;

            _onDismissListener?.OnDismiss(this);
            _onDismissListener = null;

            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_locationLayoutListener);
            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_indicatorLayoutListener);
            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_showLayoutListener);
            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_animationLayoutListener);
            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_autoDismissLayoutListener);

            _popupWindow = null;
        }

        /// <summary>
        /// Moves the content back and forth by 2 dp along the axis given by the gravity: 800 ms
        /// forward, then 800 ms back, played one after the other. The set's listener wraps this
        /// tooltip, and OnAnimationEnd restarts the set while the popup is showing.
        /// </summary>
        private void StartAnimation()
        {
            if (!_animated)
            {
                return;
            }

            var animationProperty = _tooltipSettings.Gravity.GetTranslationPropertyFromGravity();

            var animationTranslation = TooltipHelpers.ConvertDpToPixels(_context, 2);

            var forwardAnimator = ObjectAnimator.OfFloat(_contentLayout, animationProperty, -animationTranslation, animationTranslation);
            forwardAnimator.SetDuration(800);
            forwardAnimator.SetInterpolator(new AccelerateDecelerateInterpolator());

            var reverseAnimator = ObjectAnimator.OfFloat(_contentLayout, animationProperty, animationTranslation, -animationTranslation);
            reverseAnimator.SetDuration(800);
            reverseAnimator.SetInterpolator(new AccelerateDecelerateInterpolator());

            _animatorSet = new AnimatorSet();
            _animatorSet.PlaySequentially(forwardAnimator, reverseAnimator);
            _animatorSet.AddListener(new AnimatorListener(this));
            _animatorSet.Start();
        }

        /// <summary>
        /// Registered by OnIndicatorLayout; it runs once, since it removes its own listener before
        /// starting the animation.
        /// </summary>
        public void OnAnimationLayout()
        {
            if (_popupWindow == null || _dismissed)
            {
                return;
            }

            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_animationLayoutListener);

            StartAnimation();

            _popupWindow.ContentView.RequestLayout();
        }

        /// <summary>
        /// Restarting the finished set keeps the movement looping until dismissal, when OnDismiss
        /// removes the listeners.
        /// </summary>
        public void OnAnimationEnd(Animator animation)
        {
            if (!_dismissed && IsShowing())
            {
                animation.Start();
            }
        }

        /// <summary>
        /// Dismisses the tooltip when the root view is no longer shown; returns early once the
        /// popup is gone or dismissed.
        /// </summary>
        public void OnDismissLayout()
        {
            if (_popupWindow == null || _dismissed)
            {
                return;
            }

            if (!_rootView.IsShown)
            {
                Dismiss();
            }
        }

        /// <summary>
        /// A touch on any highlighted anchor dismisses the tooltip and returns false. Other touches
        /// return the WithDismiss flag, which defaults to false.
        /// </summary>
        public bool OnOverlayTouch(MotionEvent e)
        {
            if (_overlayView?.IsTouchedOnAnchorViews(e) ?? false)
            {
                Dismiss();
                return false;
            }

            return _canHandleOverlayTouch;
        }

        /// <summary>
        /// Checks run in order. Touches on toolbar buttons are consumed, since the toolbar sits
        /// outside the popup and would otherwise count as outside touches. With outside dismissal
        /// off, a Down outside the content bounds, or an Outside event, is consumed so the window
        /// cannot dismiss; for example, with content 300 by 120, a Down at x = -5 is outside. A
        /// Down with inside dismissal on dismisses. Anything else returns false and gets the
        /// window's default handling.
        /// </summary>
        public bool OnPopupWindowTouch(View v, MotionEvent e)
        {
            if (IsToolbarItemsTouched(e))
            {
                return true;
            }

            var x = (int)e.GetX();
            var y = (int)e.GetY();

            if (e.Action == MotionEventActions.Down && !_dismissOnTouchOutside)
            {
                if (x < 0 || x >= _contentLayout.MeasuredWidth || y < 0 || y >= _contentLayout.MeasuredHeight)
                {
                    return true;
                }
            }

            if (!_dismissOnTouchOutside && e.Action == MotionEventActions.Outside)
            {
                return true;
            }

            if (e.Action == MotionEventActions.Down && _dismissOnTouchInside)
            {
                Dismiss();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Final reveal: the toolbar rects are measured now that the toolbar exists, the show
        /// listener is notified once and cleared, and the content becomes visible.
        /// </summary>
        public void OnShowLayout()
        {
            if (_popupWindow == null || _dismissed)
            {
                return;
            }

            CalculateToolbarItemsRects();

            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_showLayoutListener);

            _onShowListener?.OnShow(this);
            _onShowListener = null;

            _contentLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Registers the animation and show steps before positioning, then slides the indicator
        /// along the content edge so it points at the anchor's centre.
        /// </summary>
        public void OnIndicatorLayout()
        {
            if (_popupWindow == null || _dismissed)
            {
                return;
            }

            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_indicatorLayoutListener);

            _popupWindow.ContentView.ViewTreeObserver.AddOnGlobalLayoutListener(_animationLayoutListener);
            _popupWindow.ContentView.ViewTreeObserver.AddOnGlobalLayoutListener(_showLayoutListener);

            if (_indicatorSettings.Show)
            {
                var anchorRect = _anchorViews[_mainViewIndex].CalculateRectOnScreen();
                var contentRect = _contentLayout.CalculateRectOnScreen();

                float indicatorX, indicatorY;

                // For Top and Bottom the indicator slides horizontally. It starts at the left
                // padding plus 2 dp. The correction centres it, then shifts it by the distance
                // between the content and anchor centres; it is used only when it lies past that
                // start, and it is clamped at the right edge. With 2 dp as 4 px, padding 36,
                // content 400 wide and indicator 24: start 40, delta 188. A content centre 80 px
                // right of the anchor gives 108, which is kept. An offset of -192 gives 380,
                // clamped to 400 - 24 - 40 = 336.
                if (_indicatorSettings.Direction == IndicatorDirection.Top || _indicatorSettings.Direction == IndicatorDirection.Bottom)
                {
                    indicatorX = _contentLayout.PaddingLeft + TooltipHelpers.ConvertDpToPixels(_context, 2);
                    var deltaX = contentRect.Width() / 2f - _indicatorImageView.Width / 2f;
                    var indicatorXCorrectionFactor = deltaX - (contentRect.CenterX() - anchorRect.CenterX());

                    if (indicatorXCorrectionFactor > indicatorX)
                    {
                        if (indicatorXCorrectionFactor + _indicatorImageView.Width + indicatorX > contentRect.Width())
                        {
                            indicatorX = contentRect.Width() - _indicatorImageView.Width - indicatorX;
                        }
                        else
                        {
                            indicatorX = indicatorXCorrectionFactor;
                        }
                    }

                    // The cross-axis position keeps the indicator's laid-out top, nudged by one
                    // pixel.
                    indicatorY = _indicatorImageView.Top;
                    indicatorY += _indicatorSettings.Direction == IndicatorDirection.Bottom ? -1 : 1;
                }
                else
                {
                    // Left and Right use the same rule on the vertical axis, with the top padding
                    // and heights.
                    indicatorY = _contentLayout.PaddingTop + TooltipHelpers.ConvertDpToPixels(_context, 2);
                    var deltaY = contentRect.Height() / 2f - _indicatorImageView.Height / 2f;
                    var indicatorYCorrectionFactor = deltaY - (contentRect.CenterY() - anchorRect.CenterY());

                    if (indicatorYCorrectionFactor > indicatorY)
                    {
                        if (indicatorYCorrectionFactor + _indicatorImageView.Height + indicatorY > contentRect.Height())
                        {
                            indicatorY = contentRect.Height() - _indicatorImageView.Height - indicatorY;
                        }
                        else
                        {
                            indicatorY = indicatorYCorrectionFactor;
                        }
                    }

                    indicatorX = _indicatorImageView.Left;
                    indicatorX += _indicatorSettings.Direction == IndicatorDirection.Bottom ? -1 : 1;
                }

                _indicatorImageView.SetX(indicatorX);
                _indicatorImageView.SetY(indicatorY);
            }

            _popupWindow.ContentView.RequestLayout();
        }

        /// <summary>
        /// First placement step. While a maximum width is set and the hint container is wider, it
        /// shrinks the container, updates the popup to wrap its content and returns without
        /// removing its listener, so the next layout pass checks again. For example, an 800 px
        /// container with MaxWidth 600 is cut to 600, and the following pass proceeds.
        /// </summary>
        public void OnLocationLayout()
        {
            if (_popupWindow == null || _dismissed)
            {
                return;
            }

            if (_tooltipSettings.MaxWidth > 0
                && _hintContainer.Width > _tooltipSettings.MaxWidth)
            {
                _hintContainer.SetWidth(_tooltipSettings.MaxWidth);
                _popupWindow.Update(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                return;
            }

            // Hands over to the indicator step before moving the popup, so the layout pass caused
            // by the move triggers that step.
            _popupWindow.ContentView.RemoveOnGlobalLayoutListener(_locationLayoutListener);

            _popupWindow.ContentView.ViewTreeObserver.AddOnGlobalLayoutListener(_indicatorLayoutListener);

            var popupLocation = CalculatePopupLocation();

            // Clipping is switched on only now, keeping the placed popup within the screen.
            _popupWindow.ClippingEnabled = true;
            _popupWindow.Update((int)popupLocation.X, (int)popupLocation.Y, _popupWindow.Width, _popupWindow.Height);
            _popupWindow.ContentView.RequestLayout();

            // The overlay and toolbar are added only after the popup has its computed position.
            CreateOverlay();
            CreateToolbar();
        }

        /// <summary>
        /// Requires a context and at least one anchor view; checked by Setup and again by Show.
        /// </summary>
        private bool ValidateArguments()
        {
            return _context != null && _anchorViews != null && _anchorViews.Length > 0;
        }

        /// <summary>
        /// Fills in unset tooltip values: a text colour of 0 counts as unset, and a negative margin
        /// or padding takes a resource dimension. A margin or padding of zero is kept.
        /// </summary>
        private void SetupGeneral()
        {
            if (_tooltipSettings == null)
            {
                _tooltipSettings = new TooltipSettings();
            }

            if (_tooltipSettings.TextColor == 0)
            {
                _tooltipSettings.TextColor = ResourceHelpers.GetColor(_context, Droid.Resource.Color.gray16);
            }

            if (_tooltipSettings.Margin < 0)
            {
                _tooltipSettings.Margin = _context.Resources.GetDimension(Droid.Resource.Dimension.esp12);
            }

            if (_tooltipSettings.Padding < 0)
            {
                _tooltipSettings.Padding = _context.Resources.GetDimension(Droid.Resource.Dimension.esp16);
            }
        }

        /// <summary>
        /// Ensures indicator settings exist. For a shown indicator, it derives the direction from
        /// the tooltip gravity and fills in size defaults. ArrowHeadPopup gets larger sizes, plus a
        /// default colour and a pointer drawable built for that direction.
        /// </summary>
        private void SetupIndicator()
        {
            if (_indicatorSettings == null)
            {
                _indicatorSettings = new IndicatorSettings();
            }

            if (!_indicatorSettings.Show)
            {
                return;
            }

            _indicatorSettings.Direction = _tooltipSettings.Gravity.GetIndicatorDirectionFromGravity();

            if (_indicatorSettings.Type == IndicatorType.ArrowHeadPopup)
            {
                if (_indicatorSettings.Color == 0)
                {
                    _indicatorSettings.Color = ResourceHelpers.GetColor(_context, Droid.Resource.Color.gray4);
                }

                if (_indicatorSettings.Drawable == null)
                {
                    _indicatorSettings.Drawable = new PointerDrawable(_context, _indicatorSettings.Color, _indicatorSettings.Direction);
                }

                SetIndicatorWidthAndHeight(_context.Resources.GetDimension(Droid.Resource.Dimension.esp20),
                    _context.Resources.GetDimension(Droid.Resource.Dimension.esp12));
            }
            else
            {
                SetIndicatorWidthAndHeight(_context.Resources.GetDimension(Droid.Resource.Dimension.esp8),
                    _context.Resources.GetDimension(Droid.Resource.Dimension.esp4));
            }
        }

        /// <summary>
        /// Only zero values are replaced, so sizes set by the caller are kept.
        /// </summary>
        private void SetIndicatorWidthAndHeight(float width, float height)
        {
            if (_indicatorSettings.Width == 0)
            {
                _indicatorSettings.Width = width;
            }

            if (_indicatorSettings.Height == 0)
            {
                _indicatorSettings.Height = height;
            }
        }

        /// <summary>
        /// Normalises the overlay settings whether or not the overlay is shown. Colour 0 becomes
        /// black, a negative offset becomes 0, and a shape outside the Oval to RectangularRounded
        /// range becomes RectangularRounded.
        /// </summary>
        private void SetupOverlay()
        {
            if (_overlaySettings == null)
            {
                _overlaySettings = new OverlaySettings();
            }

            if (_overlaySettings.WindowBackgroundColor == 0)
            {
                _overlaySettings.WindowBackgroundColor = Color.Black;
            }

            if (_overlaySettings.Offset < 0)
            {
                _overlaySettings.Offset = 0;
            }

            if (_overlaySettings.HighlightShape < HighlightShapes.Oval
                || _overlaySettings.HighlightShape > HighlightShapes.RectangularRounded)
            {
                _overlaySettings.HighlightShape = HighlightShapes.RectangularRounded;
            }
        }
    }
}
