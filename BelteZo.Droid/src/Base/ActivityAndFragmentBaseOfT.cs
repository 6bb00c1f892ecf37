/*
 * Provides generic activity and fragment bases that resolve a view model of type T from Container
 * and tie it to the Android lifecycle. Each base subscribes to the model's PropertyChanged and
 * posts the handling to the UI thread, where it updates busy state and, for activities, the
 * toolbar title. Lifecycle hooks start, reload or clean up the model. Asynchronous commands run
 * through TaskUtilities.FireAndForgetSafeAsync with the model's ErrorHandler. When the saved
 * IsMovingToModalParameterName flag is set, the activity skips cleanup and Start and only reloads,
 * while the fragment returns before starting.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using SR = Android.Resource;

namespace BelteZo.Droid.Base;

/// <summary>
/// Binds a view model of type T to an activity; T must be a reference type implementing
/// ICoreViewModelBase, which supplies the continue, go-back and resume-to commands used below.
/// </summary>
public abstract class ActivityBase<T> : ActivityBase where T : class, ICoreViewModelBase
{
    private T _viewModel;

    protected T ViewModel
    {
        get => _viewModel;
        // Every assignment also publishes the model's NavigationKey to
        // NavigationServiceParameters.CurrentNavigationKey, so assigning null sets that key to
        // null.
        private set
        {
            _viewModel = value;
            NavigationServiceParameters.CurrentNavigationKey = value?.NavigationKey;
        }
    }

    public ActivityBase()
    {
    }

    protected ActivityBase(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public override void OnBackPressed()
    {
        base.OnBackPressed();

        // The platform back handling runs first, then OnGoBack runs the model's go-back command.
        OnGoBack();
    }

    public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
    {
        // Enter or numpad Enter hides the soft keyboard and runs OnContinue, returning true to
        // consume the key; other keys go to the base handler.
        if (keyCode == Keycode.Enter || keyCode == Keycode.NumpadEnter)
        {
            KeyboardHelper.HideSoftKeyboard();
            OnContinue();
            return true;
        }

        return base.OnKeyUp(keyCode, e);
    }

    protected virtual void SubscribeToViewModelEvents()
    {
        // Removing first keeps repeated calls, from OnCreate and then each OnResume, from
        // attaching the handler twice; removing a handler that is not attached does nothing.
        UnsubscribeFromViewModelEvents();

        if (ViewModel != null)
        {
            ViewModel.PropertyChanged += ViewModelPropertyChanged;
        }
    }

    protected virtual void UnsubscribeFromViewModelEvents()
    {
        if (ViewModel != null)
        {
            ViewModel.PropertyChanged -= ViewModelPropertyChanged;
        }
    }

    private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Posting through RunOnUiThread keeps view updates on the UI thread, whichever thread
        // raised the change.
        RunOnUiThread(() => { OnViewModelPropertyChanged(e.PropertyName); });
    }

    protected override void OnGoBack()
    {
        base.OnGoBack();
        var onGoBack = ViewModel?.GoBackAsyncCommand?.ExecuteAsync();
        // A null model or command yields no task, so nothing is scheduled; otherwise failures go
        // to the model's ErrorHandler.
        if (onGoBack != null)
            TaskUtilities.FireAndForgetSafeAsync(onGoBack, ViewModel?.ErrorHandler);
    }

    protected override void OnContinue()
    {
        base.OnContinue();
        ViewModel?.ContinueAsyncCommand?.ExecuteAsync();
    }

    protected virtual void UpdateBindings()
    {
        SetIsBusyViewState(ViewModel?.IsBusy);
        UpdateToolbarBindings();
    }

    protected virtual void UpdateToolbarBindings()
    {
        Toolbar?.SetTitle(ViewModel?.Title);
    }

    protected virtual void OnViewModelPropertyChanged(string propertyName)
    {
        switch (propertyName)
        {
            case nameof(ViewModel.IsBusy):
            // CanContinue shares the busy path because SetIsBusy derives the continue button's
            // enabled state from both values.
            case nameof(ViewModel.CanContinue):
                SetIsBusyViewState(ViewModel?.IsBusy);
                break;
            case nameof(ViewModel.Title):
                Toolbar?.SetTitle(ViewModel?.Title);
                break;
        }
    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        var isMovingToModalParameter = savedInstanceState?.GetBoolean(IsMovingToModalParameterName);
        // With no saved bundle (a first launch) the flag is null, and `is true` turns it into
        // false.
        var isMovingToModal = isMovingToModalParameter is true;

        InitializeViewModel();

        if (ViewModel == null)
            return;

        // A normal create cleans the model before Start so it begins fresh; when returning from a
        // modal, the state is kept and only reloaded.
        if (!isMovingToModal)
            ViewModel?.Cleanup();

        SubscribeToViewModelEvents();

        if (!isMovingToModal)
            ViewModel?.Start();
        else
        {
            var reload = ExecuteReloadOnCreateAsync();
            TaskUtilities.FireAndForgetSafeAsync(reload, ViewModel?.ErrorHandler);
        }
    }

    protected virtual void InitializeViewModel()
    {
        // ??= keeps a model that is already set and resolves from Container only when it is null.
        ViewModel ??= Container.Resolve<T>();
    }

    protected virtual void SetIsBusyViewState(bool? isBusy)
    {
        SetIsBusy(isBusy);
    }

    protected override void OnDestroy()
    {
        // Outstanding model tasks are cancelled before the base teardown runs.
        ViewModel?.CancelAllTasks();

        base.OnDestroy();
    }

    protected override void OnResume()
    {
        base.OnResume();

        var key = NavigationServiceParameters.ResumeToNavigationKey;

        if (!string.IsNullOrWhiteSpace(key))
        {
            // The key is reset to empty before the command runs so it fires once; while a key is
            // pending, the binding refresh, resubscription and reload in the else branch are
            // skipped.
            NavigationServiceParameters.ResumeToNavigationKey = string.Empty;
            var resumeTo = ViewModel?.ResumeToAsyncCommand?.ExecuteAsync(key);
            if (resumeTo != null)
                TaskUtilities.FireAndForgetSafeAsync(resumeTo, ViewModel.ErrorHandler);
        }
        else
        {
            UpdateBindings();
            SubscribeToViewModelEvents();
            var reload = ViewModel?.ReloadAsync();
            if (reload != null)
                TaskUtilities.FireAndForgetSafeAsync(reload, ViewModel?.ErrorHandler);
        }
    }

    private async Task ExecuteReloadOnCreateAsync()
    {
        if (ViewModel != null)
            await ViewModel.ReloadAsync();
    }

    protected override void OnRestart()
    {
        base.OnRestart();
        // Bindings are refreshed only after the reload completes; OnResume, which Android calls
        // after OnRestart, starts a reload of its own.
        var updateBindings = ExecuteOnRestartAsync();
        TaskUtilities.FireAndForgetSafeAsync(updateBindings, ViewModel?.ErrorHandler);
    }

    private async Task ExecuteOnRestartAsync()
    {
        if (ViewModel != null)
        {
            await ViewModel.ReloadAsync();

            UpdateBindings();
        }
    }

    protected override void Cleanup()
    {
        UnsubscribeFromViewModelEvents();

        // Matches OnCreate: while moving to a modal, the model's state survives cleanup.
        if (!IsMovingToModal)
        {
            ViewModel?.Cleanup();
        }

        base.Cleanup();
    }

    protected override void SetupToolbarControls()
    {
        base.SetupToolbarControls();
        Toolbar?.SetTitle(ViewModel?.Title);
    }

    private void SetIsBusy(bool? isBusy)
    {
        if (ContinueButton != null)
        {
            var canContinue = ViewModel?.CanContinue ?? false;
            // The button is enabled only when CanContinue is true and isBusy is exactly false. For
            // example, CanContinue true with isBusy null gives false, and a missing model gives
            // false.
            ContinueButton.SetEnabled(canContinue && isBusy == false);
            ContinueButton.SetIsBusy(isBusy);
        }
    }
}

/// <summary>
/// Fragment counterpart for T implementing IViewModelBase. _vmStarted stops the model from being
/// started twice, and StartPending holds a start that was requested before a model existed or that
/// ManualStart deferred.
/// </summary>
public abstract class FragmentBase<T> : FragmentBase where T : class, IViewModelBase
{
    /// <summary>
    /// Reset in Cleanup so that a later Start runs the model again.
    /// </summary>
    private bool _vmStarted;
    private T _vm;

    protected FragmentBase()
    {
    }

    protected FragmentBase(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public T ViewModel
    {
        get => _vm;
        // Setting the view model immediately notifies subclasses, and refreshes bindings once the
        // fragment's view exists (it is set in OnCreate, before OnCreateView; OnResume binds again).
        private set
        {
            _vm = value;

            OnViewModelChanged();
            if (View != null)
                UpdateBindings();
        }
    }

    protected virtual void OnViewModelChanged()
    {
    }

    /// <summary>
    /// Subclasses return true to hold the start until StartPending is set or Start is called.
    /// </summary>
    protected virtual bool ManualStart => false;

    public bool StartPending { get; set; }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        var isMovingToModal = savedInstanceState?.GetBoolean(IsMovingToModalParameterName) ?? false;

        InitializeViewModel();
        SubscribeToViewModelEvents();

        if (isMovingToModal)
            return;

        // With ManualStart true and StartPending false nothing starts here, and OnResume starts
        // the model only once StartPending becomes true.
        if (!ManualStart || StartPending)
            Start();
    }

    public override void Start()
    {
        if (ViewModel == null)
        {
            // Without a model, the request is remembered and retried in OnResume.
            StartPending = true;
            return;
        }

        if (_vmStarted)
            return;

        ViewModel.Start();
        _vmStarted = true;
    }

    protected virtual void InitializeViewModel()
    {
        ViewModel ??= Container.Resolve<T>();
    }

    public override void OnResume()
    {
        base.OnResume();

        UpdateBindings();
        SubscribeToViewModelEvents();

        if (StartPending)
        {
            Start();
            StartPending = false;
        }
    }

    protected virtual void UpdateBindings()
    {
        // Bindings need a model; before one is set there is nothing to show.
        if (_vm == null)
            return;

        SetIsBusyViewState(_vm.IsBusy);
    }

    protected virtual void SubscribeToViewModelEvents()
    {
        UnsubscribeFromViewModelEvents();

        if (_vm == null)
            return;

        _vm.PropertyChanged += ViewModelPropertyChanged;
    }

    protected virtual void UnsubscribeFromViewModelEvents()
    {
        if (_vm == null)
            return;

        _vm.PropertyChanged -= ViewModelPropertyChanged;
    }

    /// <summary>
    /// As in the activity base, the handling is posted to the UI thread. Changes
    /// raised before the fragment's view exists (the model starts in OnCreate) are left to the
    /// view's setup, which reads the model.
    /// </summary>
    private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (View == null)
            return;

        Activity?.RunOnUiThread(() => { OnViewModelPropertyChanged(e.PropertyName); });
    }

    protected virtual void OnViewModelPropertyChanged(string propertyName)
    {
        if (propertyName == nameof(ViewModel.IsBusy))
            SetIsBusyViewState(_vm?.IsBusy);
    }

    /// <summary>
    /// Empty hook; subclasses render the busy state.
    /// </summary>
    protected virtual void SetIsBusyViewState(bool? isBusy)
    {
    }

    public override void Cleanup()
    {
        UnsubscribeFromViewModelEvents();
        // Unlike the activity, the fragment always cleans its model, with no modal check, and
        // clearing _vmStarted lets the next Start run it again.
        _vm?.Cleanup();
        _vmStarted = false;

        base.Cleanup();
    }
}
