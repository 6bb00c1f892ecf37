/*
 * Two typed holder bases built on ViewHolderBase. One keeps a typed copy of the bound item next to
 * the untyped Data. The other casts the item to an ICellViewModel type and forwards its
 * PropertyChanged notifications by property name. Both set their typed value before calling the
 * base BindData, so it is ready when FindControls and SetupControls run.
 */
using Android.Views;
using BelteZo.Base.ViewModels;

namespace BelteZo.Droid.Base
{
    public abstract class ViewHolderBaseWithData<T> : ViewHolderBase
    {
        #region Properties

        /// <summary>
        /// Hides the base Data. After BindData(T), both hold the same item, with the base copy
        /// typed as object.
        /// </summary>
        protected new T Data { get; set; }

        #endregion

        #region Constructors

        protected ViewHolderBaseWithData(View itemView) : base(itemView)
        {
        }

        #endregion

        #region Cell setup

        /// <summary>
        /// This is an overload, not an override. A call through a ViewHolderBase reference runs the
        /// untyped BindData, and this typed Data stays unset.
        /// </summary>
        public void BindData(T data) 
        {
            Data = data;
            base.BindData(data);
        }

        #endregion

        #region Cleanup

        protected override void Cleanup()
        {
            Data = default(T);
            base.Cleanup();
        }

        #endregion
    }

    public abstract class ViewHolderBase<T> : ViewHolderBase where T : ICellViewModel
    {
        #region Properties

        protected T CellViewModel { get; private set; }

        #endregion

        #region Constructors

        protected ViewHolderBase(View itemView) : base(itemView)
        {
        }

        #endregion

        #region Cell setup

        public override void BindData(object data)
        {
            // The direct cast throws InvalidCastException when the item is not a T.
            CellViewModel = (T)data;
            base.BindData(data);
        }

        #endregion

        #region Events

        protected override void SubscribeToViewModelEvents()
        {
            if (CellViewModel == null)
                return;

            // Detaching first keeps a single handler when the same view model is bound again.
            UnsubscribeFromViewModelEvents();

            CellViewModel.PropertyChanged += CellViewModelOnPropertyChanged;
        }

        protected override void UnsubscribeFromViewModelEvents()
        {
            if (CellViewModel == null)
                return;

            CellViewModel.PropertyChanged -= CellViewModelOnPropertyChanged;
        }

        #endregion

        #region Event handlers

        void CellViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnViewModelPropertyChanged(e.PropertyName);
        }

        protected virtual void OnViewModelPropertyChanged(string propertyName)
        {
        }

        #endregion

        #region Cleanup

        protected override void Cleanup()
        {
            // Detaches before clearing the reference, because the handler cannot be removed once
            // the reference is gone.
            UnsubscribeFromViewModelEvents();

            CellViewModel = default(T);
            base.Cleanup();
        }

        #endregion
    }
}
