/*
 * Dashboard card fragment that shows a money-back guarantee title and subtitle. FindControls
 * stores the two text views from the inflated layout, SetupControls tints and rounds the root
 * view's background and fills in localized text, and Cleanup clears the stored references before
 * running the base cleanup.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using View = Android.Views.View;

namespace BelteZo.Droid.Core.Dashboard
{
	public class MoneyBackGuaranteeCardFragment : FragmentBase
	{
		private TextView? _titleTextView;
		private TextView? _subTitleTextView; 
		protected override int LayoutId => Resource.Layout.dashboard_money_back_guarantee_card;

		protected override void FindControls(View? view)
		{
			base.FindControls(view);

			_titleTextView = view?.FindViewById<TextView>(Resource.Id.dashboardMoneyBackCard_title);
			_subTitleTextView = view?.FindViewById<TextView>(Resource.Id.dashboardMoneyBackCard_subTitle);
		}

		protected override void SetupControls(View? view)
		{
			base.SetupControls(view);

			// Mutate() gives this view its own drawable state, so the color change does not spread
			// to other views that load the same background resource; a background that is not a
			// GradientDrawable is left as it is.
			if (view?.Background?.Mutate() is GradientDrawable background)
			{
				background.SetColor(ResourceHelpers.GetColor(Activity, Resource.Color.dashboardCardBackground));
			}

			// Mutate() on an already mutated drawable has no further effect, so the corner radius
			// is set on the same instance that was just tinted.
			if (view?.Background?.Mutate() is GradientDrawable radiusBackground)
			{
				radiusBackground.SetCornerRadius(Resources.GetDimension(Resource.Dimension.dashboardCardCornerRadius));
			}

			_titleTextView.SetText(LocalizationHelpers.GetString("MoneyBackGuaranteeCardTitle"));
			_subTitleTextView.SetText(LocalizationHelpers.GetString("MoneyBackGuaranteeCardSubTitle"));
		}

		public override void Cleanup()
		{
			_titleTextView = null;
			_subTitleTextView = null;
			
			base.Cleanup();
		}
	}
}
