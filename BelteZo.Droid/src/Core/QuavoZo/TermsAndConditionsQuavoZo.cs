/*
 * Overlays a blurred bottom sheet, holding a web page and a continue button, on an activity's
 * content view. FindControls must run first to inflate the sheet and find its views. SetupControls
 * then sets visibility, button text and blur, attaches the sheet to the content root once, and
 * starts loading the page. The class listens to the web view's page events and enables the button
 * only when loading has finished. Show and HideAndResetStatusBarColor toggle visibility, and
 * Cleanup detaches the sheet.
 */
using System;

using BelteZo.Core;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Graphics;
using Com.EightbitLab.BlurViewBinding;

namespace BelteZo.Droid.Core.QuavoZo;

public class TermsAndConditionsQuavoZo : Java.Lang.Object, IWebViewListener
{
    private Activity _currentActivity;
    private Color _blurBackgroundColor;

    private ViewGroup _rootView;
    private View _bottomSheet;
    private BlurView _blurView;
    private ButtonWithSpinner _bottomSheetContinueButton;
    private C3WebView _webView;

    public TermsAndConditionsQuavoZo(Activity activity, Color blurBackgroundColor)
    {
        _currentActivity = activity;
        _blurBackgroundColor = blurBackgroundColor;
    }

    #region Setup

    internal void FindControls()
    {
        // Android's content root view: the sheet is added to it and removed from it.
        _rootView = _currentActivity?.FindViewById<ViewGroup>(global::Android.Resource.Id.Content);
        // The sheet is inflated without a parent and attached later in SetupControls.
        _bottomSheet = View.Inflate(_currentActivity, Resource.Layout.layout_bottom_sheet_TermsAndConditions_QuavoZo, null);
        _blurView = _bottomSheet?.FindViewById<BlurView>(Resource.Id.blurView);
        _bottomSheetContinueButton = _bottomSheet?.FindViewById<ButtonWithSpinner>(Resource.Id.viewGenericWebPageContinueButton);
        _webView = _bottomSheet?.FindViewById<C3WebView>(Resource.Id.webView);
    }

    public void OnWebPageEvent(WebPageEvent? @event)
    {
        if (@event == null)
            return;

        // The button is enabled only on a PageFinished event. Any other event type disables it
        // again, so a reload or error leaves it off.
        UIHelpers.SetEnabled(_bottomSheetContinueButton, @event.EventType == WebPageEventTypes.PageFinished);
    }

    internal void SetupControls(string buttonText, float blurRadius, bool isShown = false)
    {
        _bottomSheet.SetVisible(isShown);

        #region Setup buttons

        SetContinueButtonText(buttonText);

        #endregion Setup buttons

        SetupBlurness(blurRadius);

        // The sheet is attached only if it is not already in a hierarchy. Adding a view that
        // already has a parent would throw, so SetupControls can be called again.
        if (_bottomSheet.Parent == null)
            _rootView?.AddView(_bottomSheet);

        SetupWebView();
    }

    internal void SetContinueButtonText(string buttonText)
    {
        _bottomSheetContinueButton?.SetText(buttonText);
    }

    internal ButtonWithSpinner GetContinueButton()
    {
        return _bottomSheetContinueButton;
    }

    #endregion Setup

    #region Blur

    /// <summary>
    /// Returns without changes if FindControls did not find the blur view or the root.
    /// </summary>
    internal void SetupBlurness(float blurRadius = 5f)
    {
        if (_blurView == null || _rootView == null)
            return;

        // The white root background is then passed to the blur as its frame clear drawable.
        _rootView.SetBackgroundColor(Color.White);

        // Setup the BlurView
        IBlurAlgorithm blurAlgorithm;

        // API levels above R (30) use the RenderEffect blur; R and below use RenderScript, which
        // needs the activity as context.
        if (Build.VERSION.SdkInt > BuildVersionCodes.R)
        {
            blurAlgorithm = new RenderEffectBlur();
        }
        else
        {
            blurAlgorithm = new RenderScriptBlur(_currentActivity);
        }

        _blurView.SetupWith(_rootView, blurAlgorithm)
            .SetFrameClearDrawable(_rootView.Background)
            .SetOverlayColor((int)_blurBackgroundColor)
            .SetBlurRadius(blurRadius);

        // The status bar is given the same color as the blur overlay.
        _currentActivity?.Window.SetStatusBarColor(_blurBackgroundColor);
    }

    internal void Show()
    {
        _bottomSheet.SetVisible(true);
    }

    internal void HideAndResetStatusBarColor()
    {
        _bottomSheet.SetVisible(false);
    }

    #endregion Blur

    #region Cleanup

    /// <summary>
    /// Removes the sheet only while it has a parent, so repeated calls do nothing extra.
    /// </summary>
    internal void Cleanup()
    {
        if (_bottomSheet?.Parent != null)
            _rootView?.RemoveView(_bottomSheet);

    }
    #endregion

    #region WebView
    private void SetupWebView()
    {
        // The page address is read from configuration. The listener is registered under this
        // class's type name before loading starts, so page events from this load reach
        // OnWebPageEvent.
        var url = DraraRixConfigurationManager.Settings["URL:TermsAndConditions:QuavoZo"];
        _webView?.AddListener(GetType().Name, this);
        _webView?.LoadUrl(url);
    }
    #endregion
}
