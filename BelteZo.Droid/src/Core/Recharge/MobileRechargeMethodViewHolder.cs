/*
 * Draws one entry in the list of recharge methods, where Data is a method key string.
 * SetupControls maps the key to a localized name and description, then to an icon, and always
 * shows the chevron arrow. Tapping the row runs the selection command with the same key. The
 * recognized keys are "Local", "International", "CallingCards" and "LocalCallingCards".
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge
{
    public class MobileRechargeMethodViewHolder : ViewHolderBase
    {
        AppCompatImageView _imageView;
        TextView _nameTextView;
        TextView _descriptionTextView;
        ImageView _arrowImageView;

        IAsyncCommand<string> _itemSelectedAsyncCommand;

        /// <summary>
        /// Passed in by the creator and used only to load the method icon.
        /// </summary>
        Context _context;
        
        public MobileRechargeMethodViewHolder(Context context, View itemView, IAsyncCommand<string> itemSelectedCommand) : base(itemView)
        {
            _context = context;

            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        #region ViewHolderBase

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageView);
            _nameTextView = view.FindViewById<TextView>(Resource.Id.nameTextView);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
            _arrowImageView = view.FindViewById<ImageView>(Resource.Id.arrowImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is string methodRechargeType)
            {
                // An unknown key matches no case, so the name and description keep whatever
                // ClearControls left.
                switch (methodRechargeType)
                {
                    case "Local":
                    case "International":
                        SetLocalOrInternationalRechargeType(methodRechargeType);
                        break;
                    case "CallingCards":
                        SetInternationalCallingCardsRechargeType();
                        break;
                    case "LocalCallingCards":
                        SetLocalCallingCardsRechargeType();
                        break;
                }
                // The icon and arrow are set for every string key, including unknown ones.
                SetImageViewResource(methodRechargeType);
                _arrowImageView.SetImageResource(Resource.Drawable.ic_chevron_big_right_white);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            UIHelpers.ClearText(_nameTextView);
            UIHelpers.ClearText(_descriptionTextView);
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _imageView = null;
            _nameTextView = null;
            _descriptionTextView = null;
            _context = null;
            
            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            var asyncCommand = _itemSelectedAsyncCommand;
            // Data is cast back to string and passed on unchanged as the selected method key. The
            // command is not awaited.
            asyncCommand?.ExecuteAsync((string)Data).FireAndForgetSafeAsync();
        }

        #endregion

        void SetImageViewResource(string methodRechargeType)
        {
            if (_imageView is null)
            {
                return;
            }

            // An unrecognized key leaves this at 0, which is passed on to SetImageResourceEx as
            // is.
            int imageResource = 0;

            switch (methodRechargeType)
            {
                case "Local":
                    imageResource = Resource.Drawable.yallosa_btn;
                    break;
                case "International":
                    imageResource = Resource.Drawable.travisaisa_btn;
                    break;
                case "CallingCards":
                    imageResource = Resource.Drawable.phone_card_btn;
                    break;
                case "LocalCallingCards":
                    imageResource = Resource.Drawable.db_virgin;
                    break;
            }
            
            // A local copy is checked and used for the call that follows.
            var imageView = _imageView;
            if (imageView is null)
            {
                return;
            }

            ImageHelpers.SetImageResourceEx(imageView, _context, imageResource);
        }

        void SetLocalOrInternationalRechargeType(string method)
        {
            // Only "Local" is tested here, so every other key routed to this method gets the
            // international name and description.
            UIHelpers.SetText(_nameTextView, method == "Local" ? LocalizationHelpers.GetString("Recharge_MethodType_Local") : LocalizationHelpers.GetString("Recharge_MethodType_International"));
            UIHelpers.SetText(_descriptionTextView, method == "Local" ? LocalizationHelpers.GetString("Recharge_MethodType_Local_Description") : LocalizationHelpers.GetString("Recharge_MethodType_International_Description"));
        }

        void SetInternationalCallingCardsRechargeType()
        {
            UIHelpers.SetText(_nameTextView, LocalizationHelpers.GetString("Recharge_MethodType_CallingCards"));
            UIHelpers.SetText(_descriptionTextView, LocalizationHelpers.GetString("Recharge_MethodType_CallingCard_Description"));
        }

        void SetLocalCallingCardsRechargeType()
        {
            UIHelpers.SetText(_nameTextView, LocalizationHelpers.GetString("Recharge_MethodType_Virgin"));
            UIHelpers.SetText(_descriptionTextView, LocalizationHelpers.GetString("Recharge_MethodType_Virgin_Description"));
        }
    }
}
