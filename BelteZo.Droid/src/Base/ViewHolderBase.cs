/*
 * A base RecyclerView holder. BindData stores the item, then runs FindControls, ClearControls and
 * SetupControls in that order. ClearControls removes the item click handler, and SetupControls
 * adds it back, subscribes view-model events and re-enables clicks, so a recycled holder keeps a
 * single handler. Subclasses fill in the virtual hooks, and OnItemViewClick() is the click hook.
 * Cleanup drops Data when the holder is disposed.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ViewModels;

namespace BelteZo.Droid.Base
{
    public abstract class ViewHolderBase : RecyclerView.ViewHolder
    {
        #region Properties

        /// <summary>
        /// The untyped item from the last BindData(object). BindData() keeps it unchanged.
        /// </summary>
        protected object Data { get; private set; }

        #endregion

        #region Constructors

        protected ViewHolderBase(View itemView) : base(itemView)
        {
        }

        #endregion

        #region Events

        protected virtual void SubscribeToViewModelEvents()
        {
            // The base version does nothing past the null guard; typed subclasses attach their
            // handlers here.
            if (Data == null)
                return;

            UnsubscribeFromViewModelEvents();
        }

        protected virtual void UnsubscribeFromViewModelEvents()
        {
            if (Data == null)
                return;
        }

        protected virtual void UnsubscribeFromViewEvents()
        {
            if (ItemView != null)
                ItemView.Click -= OnItemViewClick;
        }

        protected virtual void SubscribeToViewEvents()
        {
            if (ItemView != null)
                ItemView.Click += OnItemViewClick;
        }

        #endregion

        #region Cell setup

        /// <summary>
        /// Example: when a holder is reused for a second item, ClearControls removes the click
        /// handler and SetupControls adds it again. One tap still gives one OnItemViewClick call.
        /// </summary>
        public virtual void BindData(object data)
        {
            Data = data;

            FindControls(ItemView);
            ClearControls();
            SetupControls();
        }

        /// <summary>
        /// Reruns control setup for the current Data without changing the item.
        /// </summary>
        public virtual void BindData()
        {
            FindControls(ItemView);
            ClearControls();
            SetupControls();
        }

        protected virtual void ClearControls()
        {
            UnsubscribeFromViewEvents();
        }

        protected virtual void SetupControls()
        {
            SubscribeToViewEvents();

            SubscribeToViewModelEvents();

            EnableItemViewClick();
        }

        protected virtual void EnableItemViewClick()
        {
            // Runs on every bind, which undoes a DisableItemViewClick left over from a previous
            // item.
            ItemView.Clickable = true;
            ItemView.Enabled = true;
        }

        protected virtual void DisableItemViewClick()
        {
            ItemView.Clickable = false;
            ItemView.Enabled = false;
        }


        #endregion

        #region Control initialization

        protected virtual void FindControls(View view)
        {
        }

        #endregion

        #region Click handlers
        protected virtual void OnItemViewClick()
        {
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Bridges the Click event to the parameterless virtual hook of the same name.
        /// </summary>
        void OnItemViewClick(object sender, System.EventArgs e)
        {
            OnItemViewClick();
        }

        #endregion

        #region Cleanup

        protected virtual void Cleanup()
        {
            Data = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Cleanup();
            base.Dispose(disposing);
        }

        #endregion
    }
}
