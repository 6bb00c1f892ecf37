/*
 * Shows one rendered PDF page bitmap in an image view; data of any other type leaves the image as
 * it was.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.HR.Payslips
{
	public class PdfPageViewHolder : ViewHolderBase
	{
		AppCompatImageView _imageView;

		public PdfPageViewHolder(View itemView) : base(itemView)
		{
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_imageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageView);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			if (Data is Bitmap bitmap)
			{
				_imageView?.SetImageBitmap(bitmap);
			}
		}
	}
}
