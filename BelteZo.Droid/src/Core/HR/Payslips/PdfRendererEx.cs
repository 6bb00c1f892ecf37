/*
 * Turns a PDF, either a local file or one downloaded into the app's cache, into a list of page
 * bitmaps and passes the path and the bitmaps to a callback. Both entry points end in
 * RenderPagesAsBitmaps. The URL path first saves the download to cache/pdf/fileName. On an HTTP
 * failure or an exception it passes an empty path, which yields null bitmaps.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;
using Path = System.IO.Path;

namespace BelteZo.Droid.Core.HR.Payslips
{
	public class PdfRendererEx
	{
		readonly Activity _context;

		public PdfRendererEx(Activity context)
		{
			_context = context;
		}


		public void RenderFromFilePath(string filePath, Action<string, List<Bitmap>> renderCompleteDelegate)
		{
			var bitmaps = RenderPagesAsBitmaps(filePath);

			renderCompleteDelegate?.Invoke(filePath, bitmaps);
		}

		/// <summary>
		/// Because this method is async void, the caller cannot await it; the callback is the only
		/// signal that it has finished.
		/// </summary>
		public async void RenderFromUrl(string pdfUrl, string fileName, Action<string, List<Bitmap>> renderCompleteDelegate)
		{
			string filePath;

			try
			{
				using (var client = new HttpClient())
				{
					var response = await client.GetAsync(pdfUrl);
					if (response.IsSuccessStatusCode)
					{
						var cachePath = Path.Combine(_context.CacheDir.AbsolutePath, "pdf");
						filePath = Path.Combine(cachePath, fileName);
						// CreateDirectory does nothing if the folder already exists, and
						// File.Create overwrites any earlier file with the same name.
						Directory.CreateDirectory(cachePath);

						await using (var contentStream = await response.Content.ReadAsStreamAsync())
						{
							await using (var fileStream = System.IO.File.Create(filePath))
							{
								contentStream.Seek(0L, SeekOrigin.Begin);
								contentStream.CopyTo(fileStream);
							}
						}
					}
					else
					{
						filePath = string.Empty;
					}
				}
			}
			catch (Exception e)
			{
				// The error is logged without being awaited, and the callback still runs, with an
				// empty path and null bitmaps.
				Container.Current.Resolve<IEventTrackingManager>().ErrorAsync(e);
				filePath = string.Empty;
			}

			var bitmaps = RenderPagesAsBitmaps(filePath);

			renderCompleteDelegate?.Invoke(filePath, bitmaps);
		}

		List<Bitmap> RenderPagesAsBitmaps(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				return null;
			}

			var bitmaps = new List<Bitmap>();

			var file = new Java.IO.File(filePath);
			var parcelFileDescriptor = ParcelFileDescriptor.Open(file, ParcelFileMode.ReadOnly);
			var renderer = new PdfRenderer(parcelFileDescriptor);

			var pageCount = renderer.PageCount;

			// A PDF with no pages returns null, the same as a missing path, rather than an empty
			// list.
			if (pageCount == 0)
			{
				return null;
			}

			for (int i = 0; i < renderer.PageCount; i++)
			{
				 var page = renderer.OpenPage(i);

				// Page sizes are in points (1/72 inch). DensityDpi / 72 is integer division, so
				// 420 dpi gives a factor of 5 and a 612-point-wide page becomes 3060 px.
				var width = (int)_context.Resources.DisplayMetrics.DensityDpi / 72 * page.Width;
				var height = (int)_context.Resources.DisplayMetrics.DensityDpi / 72 * page.Height;

				// Each page gets its own full-size ARGB_8888 bitmap at 4 bytes per pixel, and all
				// of them are held in memory together.
				var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
				page.Render(bitmap, null, null, PdfRenderMode.ForDisplay);
				page.Close();

				bitmaps.Add(bitmap);
			}

			renderer.Close();

			return bitmaps;
		}
	}
}
