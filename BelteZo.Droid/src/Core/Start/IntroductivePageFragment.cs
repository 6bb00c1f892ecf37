/*
 * Displays one page of the start-screen carousel. NewInstance stores the page position in the
 * fragment's Arguments bundle, and OnCreate reads it back into _index. SetupControls then chooses
 * the title, instructions and image for that position from localized strings and drawables.
 * Positions 0 to 3 each have content; any other position leaves the views as the layout defines
 * them. Cleanup releases the view references, and IntroductivePageActivity calls it when the
 * activity is destroyed.
 */
using System;
using System.Text;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Start
{
    public class IntroductivePageFragment : FragmentBase
    {
        #region Fields
        private int _index;
        private TextView _titleTextView;
        private TextView _instructionsTextView;
        private AppCompatImageView _imageView;

        #endregion Fields

        #region Constructors
        public IntroductivePageFragment()
        {
        }
        protected IntroductivePageFragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion Constructors

        #region Overridden methods
        public static IntroductivePageFragment NewInstance(int index)
        {
            var frag = new IntroductivePageFragment();
            var args = new Bundle();
            // The index is kept in Arguments, not only in a field, so it survives when Android
            // recreates the fragment through its parameterless constructor.
            args.PutInt("index", index);
            frag.Arguments = args;
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A fragment with no arguments falls back to index 0.
            _index = Arguments?.GetInt("index") ?? 0;
        }

        protected override int LayoutId => Resource.Layout.fragment_introductive_page_signup;

        protected override void FindControls(View view)
        {
            _titleTextView = view?.FindViewById<TextView>(Resource.Id.titleTextView);
            _instructionsTextView = view?.FindViewById<TextView>(Resource.Id.instructionsTextView);
            _imageView = view?.FindViewById<AppCompatImageView>(Resource.Id.imageView);
        }

        protected override void SetupControls(View view)
        {
            // Each setter switches on _index and does nothing for an index outside 0..3.
            SetTitle();
            SetInstructions();
            SetImage();
        }

        public override void Cleanup()
        {
            // Releases the view references; IntroductivePageActivity calls this from its OnDestroy
            // for every page it built.
            _titleTextView = null;
            _imageView = null;
            _instructionsTextView = null;
            base.Cleanup();
        }
        #endregion Overridden methods

        #region Private helpers
        private void SetImage()
        {
            // A missing image view is skipped through the null-conditional call.
            switch (_index)
            {
                case 0:
                    _imageView?.SetImageResourceEx(Activity, Resource.Drawable.introduction_page_sign_up_1, 0, 0);
                    break;
                case 1:
                    _imageView?.SetImageResourceEx(Activity, Resource.Drawable.introduction_page_sign_up_3, 0, 0);
                    break;
                case 2:
                    _imageView?.SetImageResourceEx(Activity, Resource.Drawable.introduction_page_sign_up_4, 0, 0);
                    break;
                case 3:
                    _imageView?.SetImageResourceEx(Activity, Resource.Drawable.introduction_page_sign_up_5, 0, 0);
                    break;
            }
        }

        private void SetInstructions()
        {
            switch (_index)
            {
                case 0:
                    UIHelpers.SetText(_instructionsTextView, LocalizationHelpers.GetString("SignUp_Instructions_1"));
                    break;
                case 1:
                    UIHelpers.SetText(_instructionsTextView, LocalizationHelpers.GetString("SignUp_Instructions_3"));
                    break;
                case 2:
                    UIHelpers.SetText(_instructionsTextView, LocalizationHelpers.GetString("SignUp_Instructions_4"));
                    break;
                case 3:
                    UIHelpers.SetText(_instructionsTextView, LocalizationHelpers.GetString("SA_SignUp_Instructions_5"));
                    break;
            }
        }

        private void SetTitle()
        {
            switch (_index)
            {
                case 0:
                    UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("SignUp_Title_1"));
                    break;
                case 1:
                    // The title for position 1 joins two localized strings with the platform
                    // newline, so it shows on two lines.
                    UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("SignUp_Title_3_Line_1") + System.Environment.NewLine + LocalizationHelpers.GetString("SignUp_Title_3_Line_2"));
                    break;
                case 2:
                    UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("SignUp_Title_4"));
                    break;
                case 3:
                    UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("SA_SignUp_Title_5"));
                    break;
            }
        }
        #endregion Private helpers

    }
}
