/*
 * Base for a portrait wizard step that edits one number through a NumberEditText and an error
 * label. Each text change goes to the view model's UpdateNumberAsyncCommand. The model's
 * IsNumberValid, NumberFieldError and NumberFieldPlaceHolder come back to the field and the label
 * through property-change handling and UpdateBindings. Subclasses declare IsSensitiveData; when it
 * is true, CleanNumber empties both the model's number and the field on each binding refresh and
 * at cleanup.
 */
using System;
using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Base;

[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public abstract class
    NumberWizardStepActivityBase<T> : WizardStepActivityBase<T> where T : NumberWizardStepViewModelBase
{
    private TextView _numberErrorTextView;

    protected override int LayoutId => Resource.Layout.activity_wizard_step_number;

    protected abstract bool IsSensitiveData { get; }

    protected NumberEditText EditText { get; private set; }

    public NumberWizardStepActivityBase()
    {
    }

    public NumberWizardStepActivityBase(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle,
        transfer)
    {
    }

    protected override void FindControls()
    {
        base.FindControls();

        EditText = FindViewById<NumberEditText>(Resource.Id.EditText);
        _numberErrorTextView = FindViewById<TextView>(Resource.Id.NumberErrorTextView);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        if (EditText != null)
        {
            // The field starts empty and the soft keyboard is shown for it while the controls are
            // set up.
            EditText.ClearText();
            KeyboardHelper.ShowSoftKeyboard(EditText);
        }
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        if (EditText != null)
        {
            EditText.TextChanged += NumberEditTextOnTextChanged;
            EditText.FocusChange += EditTextOnFocusChanged;
            // The control's own subscriptions are added after the handlers here and are removed
            // before them when unsubscribing, so the two orders mirror each other.
            EditText.SubscribeToViewEvents();
        }
    }

    protected override void UnsubscribeFromViewEvents()
    {
        if (EditText != null)
        {
            EditText.UnsubscribeFromViewEvents();

            EditText.TextChanged -= NumberEditTextOnTextChanged;
            EditText.FocusChange -= EditTextOnFocusChanged;
        }

        base.UnsubscribeFromViewEvents();
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        switch (propertyName)
        {
            // A change in either validity or message rebuilds both the error label and the field's
            // error state.
            case nameof(ViewModel.IsNumberValid):
            case nameof(ViewModel.NumberFieldError):
                SetError();
                break;
            case nameof(ViewModel.NumberFieldPlaceHolder):
                if (EditText != null)
                    EditText.Hint = ViewModel?.NumberFieldPlaceHolder;
                break;
        }
    }

    protected override void UpdateBindings()
    {
        base.UpdateBindings();

        SetFields();
        SetError();
        // For sensitive data, CleanNumber runs right after SetFields, so the model's number is
        // written into the field and then wiped on every refresh from the base OnResume or
        // OnRestart.
        CleanNumber();
    }

    protected override void Cleanup()
    {
        // The number is cleared while EditText is still referenced, because CleanNumber needs it
        // to clear the field.
        CleanNumber();

        EditText = null;
        _numberErrorTextView = null;

        base.Cleanup();
    }

    private void NumberEditTextOnTextChanged(object sender, TextChangedEventArgs e)
    {
        // Each change sends the field's full current text to the model as fire-and-forget; a null
        // model or command sends nothing.
        var numberEdited = ViewModel?.UpdateNumberAsyncCommand?.ExecuteAsync(EditText?.Text);
        if (numberEdited != null)
            TaskUtilities.FireAndForgetSafeAsync(numberEdited, ViewModel?.ErrorHandler);
    }

    private void SetError()
    {
        // A missing model counts as invalid: the label is shown with a null message and the field
        // is marked in error.
        SetIsNumberValid(ViewModel?.IsNumberValid ?? false);
        SetHasError();
    }

    private void SetIsNumberValid(bool isValid)
    {
        if (_numberErrorTextView == null) return;

        _numberErrorTextView.SetVisible(!isValid);
        // When the number is valid, the label text is emptied as well as hidden.
        UIHelpers.SetText(_numberErrorTextView, isValid ? string.Empty : ViewModel?.NumberFieldError);
    }

    private void SetFields()
    {
        if (EditText != null)
        {
            EditText.Hint = ViewModel?.NumberFieldPlaceHolder;
            UIHelpers.SetText(EditText, ViewModel?.Number);
        }
    }

    /// <summary>
    /// Virtual so subclasses can change how the field shows an error; by default it marks an error
    /// whenever IsNumberValid is not true.
    /// </summary>
    protected virtual void SetHasError()
    {
        var validValue = ViewModel?.IsNumberValid ?? false;
        EditText?.SetHasError(!validValue);
    }

    private void EditTextOnFocusChanged(object sender, View.FocusChangeEventArgs e)
    {
        // Only gaining focus runs the model's focus command; losing focus does nothing.
        if (e.HasFocus)
        {
            var onFocus = ViewModel?.OnEditFieldFocusAsyncCommand?.ExecuteAsync();
            if (onFocus != null)
                TaskUtilities.FireAndForgetSafeAsync(onFocus, ViewModel?.ErrorHandler);
        }
    }

    private void CleanNumber()
    {
        if (IsSensitiveData)
        {
            // The model's value is cleared through the same command used for typing, and the field
            // is then cleared directly.
            var numberEdited = ViewModel?.UpdateNumberAsyncCommand?.ExecuteAsync(string.Empty);
            if (numberEdited != null)
                TaskUtilities.FireAndForgetSafeAsync(numberEdited, ViewModel?.ErrorHandler);
            EditText?.ClearText();
        }
    }
}
