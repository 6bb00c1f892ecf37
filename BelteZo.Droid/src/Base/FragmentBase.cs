/*
 * An abstract fragment base that inflates LayoutId in OnCreateView, then runs FindControls and
 * SetupControls on the new view. View events are attached on resume and detached on pause and
 * stop. Container is borrowed lazily from the hosting ActivityBase; Cleanup only drops the
 * reference, because the host disposes the scope. IsMovingToModal is written to the saved-state
 * bundle and reset on destroy.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using BelteZo.Base.Bootstrap;

namespace BelteZo.Droid.Base
{
    public abstract class FragmentBase : Fragment
    {
        #region Fields

        IContainerScope _container;
        protected const string IsMovingToModalParameterName = "IsMovingToModal";

        #endregion

        #region Properties

        protected abstract int LayoutId { get; }

        /// <summary>
        /// Cached on first read. It is null when the host is not an ActivityBase or has no scope
        /// yet, and because a null result stays unset, later reads try again.
        /// </summary>
        public IContainerScope Container => _container ??= (Activity as ActivityBase)?.Container;
        protected bool IsMovingToModal { get; set; }

        #endregion

        #region Constructors

        protected FragmentBase()
        {
        }

        protected FragmentBase(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Control events

        protected virtual void SubscribeToViewEvents()
        {
            // Detaching first lets overrides call base and then attach handlers without doubling
            // them.
            UnsubscribeFromViewEvents();
        }

        public virtual void Start() { }

        protected virtual void UnsubscribeFromViewEvents()
        {
        }

        #endregion

        #region Control initialization

        protected virtual void FindControls(View view)
        {
        }

        protected virtual void SetupControls(View view)
        {
        }

        #endregion
        #region Fragment lifecycle

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view is not attached to the container here; the fragment manager adds it.
            View view = inflater.Inflate(LayoutId, container, false);

            FindControls(view);
            SetupControls(view);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            SubscribeToViewEvents();
        }

        public override void OnPause()
        {
            UnsubscribeFromViewEvents();
            base.OnPause();
        }

        public override void OnStop()
        {
            UnsubscribeFromViewEvents();
            base.OnStop();
        }

        public override void OnDestroy()
        {
            Cleanup();
            IsMovingToModal = false;
            base.OnDestroy();
        }

        public virtual void Cleanup()
        {
            // Only the reference is dropped; the scope is disposed by ActivityBase.Cleanup.
            _container = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Cleanup();
            base.Dispose(disposing);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Stored under the IsMovingToModalParameterName key.
            if (outState != null)
                outState.PutBoolean(IsMovingToModalParameterName, IsMovingToModal);

            base.OnSaveInstanceState(outState);
        }

        #endregion
    }
}
