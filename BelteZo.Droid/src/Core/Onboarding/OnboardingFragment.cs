/*
 * Shows one page of an onboarding sequence, with a title, instructions and an image chosen by the
 * page's position and by the user role. NewInstance stores the position in the fragment's
 * arguments and OnCreate reads it into _index. SetupControls then fills the views found by
 * FindControls through SetTitle, SetInstructions and SetImage. Each of those three branches on
 * whether the configured UserRole matches "ExchangeHouseUser": that role has pages 0 to 4, other
 * roles have pages 0 to 5 with an extra page at position 2. UpdateDetailsForNoLoyalty can later
 * replace the image and instructions for non-exchange-house users, and Cleanup drops the view
 * references.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Onboarding
{
    public class OnboardingFragment : FragmentBase
    {
        /// <summary>
        /// Page position read from the "index" argument. It selects the case in every switch below,
        /// and a value with no matching case leaves the views as the layout defines them.
        /// </summary>
        private int _index;
        private TextView? _titleTextView;
        private TextView? _instructionsTextView;
        private AppCompatImageView? _imageView;

        public OnboardingFragment()
        {
        }

        protected OnboardingFragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(
            handle,
            transfer)
        {
        }

        /// <summary>
        /// The position goes into an arguments Bundle under the key "index" rather than into a
        /// field, because Android keeps fragment arguments when it recreates a fragment. OnCreate
        /// must read the same key.
        /// </summary>
        public static OnboardingFragment NewInstance(int index)
        {
            var instance = new OnboardingFragment();
            var bundle = new Bundle();
            bundle.PutInt("index", index);
            instance.Arguments = bundle;
            return instance;
        }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A fragment created without NewInstance has no Arguments, so it falls back to page 0,
            // which is the first page in both role branches.
            _index = Arguments?.GetInt("index") ?? 0;
        }

        protected override int LayoutId => Resource.Layout.fragment_onboarding;

        protected override void FindControls(View view)
        {
            _titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            _instructionsTextView = view.FindViewById<TextView>(Resource.Id.instructionsTextView);
            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageView);
        }

        /// <summary>
        /// Reads the view fields set by FindControls and the _index set in OnCreate; if OnCreate
        /// has not run, every setter shows page 0.
        /// </summary>
        protected override void SetupControls(View view)
        {
            SetTitle();
            SetInstructions();
            SetImage();
        }

        /// <summary>
        /// Clears the view references before the base cleanup so the fragment keeps no views after
        /// teardown. The null-conditional calls in UpdateDetailsForNoLoyalty then do nothing.
        /// </summary>
        public override void Cleanup()
        {
            _titleTextView = null;
            _imageView = null;
            _instructionsTextView = null;

            base.Cleanup();
        }

        /// <summary>
        /// Maps the page position to a drawable. For the exchange-house role, positions 0 to 4 map
        /// to ob1_exh, onboarding_image_5 and then the three _exhouse images. For other roles,
        /// position 2 gets onboarding_image_2 and the _exhouse images move to positions 3 to 5. For
        /// example, position 3 shows onboarding_image_3_exhouse for an exchange-house user and
        /// onboarding_image_2_exhouse for anyone else. A null image view ends the method without
        /// setting anything.
        /// </summary>
        private void SetImage()
        {
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.Configuration.UserRole, "ExchangeHouseUser"))
            {
                switch (_index)
                {
                    case 0:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.ob1_exh, 0, 0);
                        break;

                    case 1:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_5, 0, 0);
                        break;

                    case 2:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_2_exhouse, 0, 0);
                        break;

                    case 3:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_3_exhouse, 0, 0);
                        break;

                    case 4:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_4_exhouse, 0, 0);
                        break;
                }
            }
            else
            {
                // Non-exchange-house roles have six pages. Positions 0 and 1 match the other
                // branch, and position 2 is the page only these roles see.
                switch (_index)
                {
                    case 0:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.ob1_exh, 0, 0);
                        break;

                    case 1:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_5, 0, 0);
                        break;

                    case 2:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_2, 0, 0);
                        break;

                    case 3:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_2_exhouse, 0, 0);
                        break;

                    case 4:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_3_exhouse, 0, 0);
                        break;

                    case 5:
                        if (_imageView == null)
                            return;
                        _imageView.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_4_exhouse, 0, 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the instruction string in the same page layout as SetTitle, so the two must stay
        /// aligned page by page. Exchange-house positions 0 to 4 use keys 6, 1, 3, 4 and 5, while
        /// other roles use 6, 1, 2, 3, 4 and 5 for positions 0 to 5.
        /// </summary>
        private void SetInstructions()
        {
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.Configuration.UserRole, "ExchangeHouseUser"))
            {
                switch (_index)
                {
                    case 0:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_6"));
                        break;

                    case 1:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_1"));
                        break;

                    case 2:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_3"));
                        break;

                    case 3:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_4"));
                        break;

                    case 4:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_5"));
                        break;
                }
            }
            else
            {
                switch (_index)
                {
                    case 0:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_6"));
                        break;

                    case 1:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_1"));
                        break;

                    case 2:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_2"));
                        break;

                    case 3:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_3"));
                        break;

                    case 4:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_4"));
                        break;

                    case 5:
                        _instructionsTextView.SetText(LocalizationHelpers.GetString("Onboarding_Instructions_5"));
                        break;
                }
            }
        }

        /// <summary>
        /// Position 0 uses "SeeYourAtmPin" for every role. For position 2, an exchange-house user
        /// gets Onboarding_Title_3 and other roles get Onboarding_Title_2, because the second
        /// branch has the extra page at that position.
        /// </summary>
        private void SetTitle()
        {
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.Configuration.UserRole, "ExchangeHouseUser"))
            {
                switch (_index)
                {
                    case 0:
                        _titleTextView.SetText(LocalizationHelpers.GetString("SeeYourAtmPin"));
                        break;

                    case 1:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_1"));
                        break;

                    case 2:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_3"));
                        break;

                    case 3:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_4"));
                        break;

                    case 4:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_5"));
                        break;
                }
            }
            else
            {
                switch (_index)
                {
                    case 0:
                        _titleTextView.SetText(LocalizationHelpers.GetString("SeeYourAtmPin"));
                        break;

                    case 1:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_1"));
                        break;

                    case 2:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_2"));
                        break;

                    case 3:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_3"));
                        break;

                    case 4:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_4"));
                        break;

                    case 5:
                        _titleTextView.SetText(LocalizationHelpers.GetString("Onboarding_Title_5"));
                        break;
                }
            }
        }

        /// <summary>
        /// Switches the page to its no-loyalty variant for users outside the exchange-house role.
        /// The image becomes onboarding_image_2_noloyalty and the instructions become a two-part
        /// styled string. SetImage and SetInstructions write the same views, so a later
        /// SetupControls would replace this content.
        /// </summary>
        internal void UpdateDetailsForNoLoyalty()
        {
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.Configuration.UserRole, "ExchangeHouseUser"))
                return;
            _imageView?.SetImageResourceEx(Activity, Resource.Drawable.onboarding_image_2_noloyalty, 0, 0);
            // The first part is the localized text followed by " = " in the regular caption style.
            // The second part is "AED 0" in the bold style with the same color and size arguments,
            // so Concat yields one line such as "<text> = AED 0" with only the amount in bold.
            var part1 = SpannableHelpers.GetFormattedText(Activity, Resource.Style.CaptionRegular, LocalizationHelpers.GetString("Onboarding_Instructions_2_NoLoyalty")
                                                                                                  + " = ", Resource.Color.grey66, 18, false);
            var part2 = SpannableHelpers.GetFormattedText(Activity, Resource.Style.CaptionBold, "AED 0", Resource.Color.grey66, 18, false);
            _instructionsTextView?.SetTextFormatted(SpannableHelpers.Concat(part1, part2));
        }
    }
}
