/*
 * An activity base for wizard steps driven by a WizardStepViewModelBase. It finds a step title
 * view in the layout and a progress bar and progress title inside the toolbar, then keeps them in
 * step with the view model. The title is set after view model initialization, progress and title
 * are set on toolbar binding updates, and each is refreshed when its matching property changes.
 * Cleanup drops these view references before the base cleanup runs.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using BelteZo.Core.Modules.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Base
{
    public abstract class WizardStepActivityBase<T> : ActivityBase<T> 
        where T : WizardStepViewModelBase
    {
        #region Properties

        protected ProgressBar ProgressBar { get; private set; }
        protected TextView StepTitleTextView { get; private set; }

        /// <summary>
        /// Found inside the toolbar by FindToolbarControls. It is null when the toolbar or the view
        /// is missing.
        /// </summary>
        TextView _stepsProgressTitleTextView;

        #endregion

        #region Constructors

        public WizardStepActivityBase()
        {
        }

        public WizardStepActivityBase(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Protected methods

        protected override void FindControls()
        {
            base.FindControls();

            StepTitleTextView = FindViewById<TextView>(Resource.Id.StepTitleTextView);
        }

        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();

            // Looked up within the toolbar, which InflateToolbar inflates before calling this.
            _stepsProgressTitleTextView = Toolbar?.FindViewById<TextView>(Resource.Id.StepsProgressTextView);
            ProgressBar = Toolbar?.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
        }

        #endregion

        #region ViewModel

        protected override void InitializeViewModel()
        {
            base.InitializeViewModel();

            SetStepTitle();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Example: a StepsProgress change re-reads both progress and title from the ViewModel,
            // so a change to either property refreshes both.
            if (propertyName == nameof(ViewModel.StepWizardTitle))
                SetStepTitle();
            else if (propertyName == nameof(ViewModel.StepsProgress) || propertyName == nameof(ViewModel.StepsProgressTitle))
                SetProgress(ViewModel?.StepsProgress, ViewModel?.StepsProgressTitle);
        }

        #endregion

        #region Binding

        protected override void UpdateToolbarBindings()
        {
            base.UpdateToolbarBindings();

            SetProgress(ViewModel?.StepsProgress, ViewModel?.StepsProgressTitle);
            SetStepTitle();
        }

        #endregion

        #region Cleanup

        protected override void Cleanup()
        {
            // Views are released before base.Cleanup runs the shared activity teardown.
            ProgressBar = null;
            _stepsProgressTitleTextView = null;
            StepTitleTextView = null;

            base.Cleanup();
        }

        #endregion

        #region Private methods

        protected virtual void SetStepTitle()
        {
            StepTitleTextView.SetText(ViewModel?.StepWizardTitle);
        }

        /// <summary>
        /// A null progress, from a missing view model or value, sets the bar to 0.
        /// </summary>
        void SetProgress(int? progress, string progressTitle)
        {
            if (ProgressBar != null)
                ProgressBar.Progress = progress ?? 0;
            // Like the bar, the title view is skipped when the toolbar layout does not
            // contain it.
            _stepsProgressTitleTextView?.SetText(progressTitle);
        }

        #endregion
    }
}
