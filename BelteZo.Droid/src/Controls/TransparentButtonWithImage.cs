/*
 * A clickable row holding an image and a title. It inflates a layout into itself and then applies
 * a title and image read from XML attributes. Text and SetImageResource forward to the inflated
 * children. SetImageResource returns early when the image child is missing, as after the
 * Java-reference constructor, which skips Init. A button created without attributes keeps the
 * inflated layout's own text and image.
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
	public class TransparentButtonWithImage : LinearLayout
	{
		private AppCompatImageView _imageView;
		private TextView _textView;
		private Context _context;

		// ----------------------------------------------------------------
		// PROPERTIES
		// ----------------------------------------------------------------

		public string Text
		{
			get => _textView?.Text;
			set => UIHelpers.SetText(_textView, value);
		}

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		protected TransparentButtonWithImage(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public TransparentButtonWithImage(Context context)
			: base(context)
		{
			Init(context, null, 0);
		}

		public TransparentButtonWithImage(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Init(context, attrs, 0);
		}

		public TransparentButtonWithImage(Context context, IAttributeSet attrs, int defStyleAttr)
			: base(context, attrs, defStyleAttr)
		{
			Init(context, attrs, defStyleAttr);
		}

		// ----------------------------------------------------------------
		// PUBLIC API
		// ----------------------------------------------------------------

		public void SetImageResource(int resId)
		{
			if (_imageView is null)
			{
				return;
			}

			ImageHelpers.SetImageResourceEx(_imageView, _context, resId);
		}

		// ----------------------------------------------------------------
		// PRIVATE API
		// ----------------------------------------------------------------

		private void Init(Context context, IAttributeSet attrs, int defStyleAttr)
		{
			_context = context;
			Clickable = true;

			var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			inflater.Inflate(Resource.Layout.TransparentButtonWithImageLayout, this, true);

			_imageView = FindViewById<AppCompatImageView>(Resource.Id.imageView);
			_textView = FindViewById<TextView>(Resource.Id.titleTextView);

			// With no attributes there is nothing to read, so the layout's title and image are not
			// overwritten with empty values.
			if (attrs is null)
			{
				return;
			}

			string title = null;
			var imageResourceId = 0;
			Android.Content.Res.TypedArray array = null;
			
			try
			{
				// A missing image attribute resolves to 0, and a missing title to null.
				array = context.ObtainStyledAttributes(attrs, Resource.Styleable.TransparentButtonWithImage, defStyleAttr, 0);
				title = array?.GetString(1); // index 0 --> imageSource | index 1 --> title
				imageResourceId = array?.GetResourceId(0, 0) ?? 0; // index 0 --> imageSource | index 1 --> title
			}
			catch (Exception ex)
			{
				// Read failures are reported in the background and not rethrown, so the button is
				// still built.
				Container.Current.Resolve<IEventTrackingManager>().ErrorAsync(ex).FireAndForgetSafeAsync();
			}
			finally
			{
				// Applied even after a failed read, in which case the title is null and the image
				// id is 0.
				Text = title;
				SetImageResource(imageResourceId);

				array?.Dispose();
				array = null;
			}
		}
	}
}
