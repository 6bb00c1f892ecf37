/*
 * A clickable composite view that shows initials text together with a country image. It inflates a
 * layout into itself and then applies the initials and image read from XML attributes. Text and
 * SetImageResource forward to the inflated child views. SetImageResource returns early when the
 * image child is missing, which is the case after the Java-reference constructor, since that
 * constructor skips Init.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

using BelteZo.Base;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Helpers;

using AndroidX.AppCompat.Widget;
using Android.Views;

namespace BelteZo.Droid.Controls
{
	public class InitialsWithCountryImageView : RelativeLayout
	{
		private AppCompatImageView _countryImageView;
		private TextView _initialsTextView;
		/// <summary>
		/// Kept for the image helper, which SetImageResource calls with this context.
		/// </summary>
		private Context _context;

		// ----------------------------------------------------------------
		// PROPERTIES
		// ----------------------------------------------------------------

		public string Text
		{
			get => _initialsTextView?.Text;
			set => UIHelpers.SetText(_initialsTextView, value);
		}

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		protected InitialsWithCountryImageView(IntPtr javaReference, JniHandleOwnership transfer) 
		: base(javaReference, transfer)
		{
		}

		public InitialsWithCountryImageView(Context context)
			: base(context)
		{
			Init(context, null, 0);
		}

		public InitialsWithCountryImageView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Init(context, attrs, 0);
		}

		public InitialsWithCountryImageView(Context context, IAttributeSet attrs, int defStyleAttr)
			: base(context, attrs, defStyleAttr)
		{
			Init(context, attrs, defStyleAttr);
		}

		// ----------------------------------------------------------------
		// PUBLIC API
		// ----------------------------------------------------------------

		public void SetImageResource(int resId)
		{
			if (_countryImageView is null)
			{
				return;
			}
			
			ImageHelpers.SetImageResourceEx(_countryImageView, _context, resId);
		}

		// ----------------------------------------------------------------
		// PRIVATE API
		// ----------------------------------------------------------------

		private void Init(Context context, IAttributeSet attrs, int defStyleAttr)
		{
			_context = context;
			Clickable = true;

			LayoutInflater inflater = (LayoutInflater) context.GetSystemService(Context.LayoutInflaterService);
			// Inflated and attached directly to this layout, so the children found below belong to
			// it.
			inflater.Inflate(Resource.Layout.InitialsAndCountryLayout, this, true);

			_countryImageView = FindViewById<AppCompatImageView>(Resource.Id.countryImageView);
			_initialsTextView = FindViewById<TextView>(Resource.Id.initialsTextView);

			string title = null;
			int imageResourceId = 0;
			Android.Content.Res.TypedArray array = null;
			
			try
			{
				// A missing image attribute resolves to 0, and missing initials to null.
				array = context.ObtainStyledAttributes(attrs, Resource.Styleable.InitialsAndCountryImageView, defStyleAttr, 0);
				title = array?.GetString(1); // index 0 --> imageResource | index 1 --> initials
				imageResourceId = array?.GetResourceId(0, 0) ?? 0; // index 0 --> imageResource | index 1 --> initials
			}
			catch (Exception ex)
			{
				// Read failures are reported in the background and not rethrown, so construction
				// continues with no initials and image id 0.
				Container.Current.Resolve<IEventTrackingManager>().ErrorAsync(ex).FireAndForgetSafeAsync();
			}
			finally
			{
				// Runs whether or not the read failed, so the children always receive a value,
				// which may be null text and id 0.
				Text = title;
				SetImageResource(imageResourceId);
				
				array?.Dispose();
			}
		}
	}
}
