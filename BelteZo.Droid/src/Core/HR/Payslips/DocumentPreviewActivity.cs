/*
 * Previews a PDF as a vertical list of page bitmaps. SetupControls hides the list, shows the
 * progress bar, reads the document name and URLs from NavigationServiceParameters, and asks
 * PdfRendererEx to render from the remote URL, the internal file path, or both.
 * OnRenderPdfComplete keeps the output file path, fills a PdfPreviewAdapter with the bitmaps,
 * swaps the progress bar for the list, and reveals the download and share buttons. Download queues
 * a system DownloadManager request for the remote URL, and share passes the local file to
 * Xamarin.Essentials Share. Download errors go to the resolved IErrorHandler.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BelteZo.Droid.Core.HR.Payslips
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class DocumentPreviewActivity : ActivityBase<BelteZo.Core.Modules.HR.Payslips.DocumentPreviewViewModel>
	{
		#region Private Fields

		/// <summary>
		/// Set only by the render callback. Sharing stays unavailable until a render has completed
		/// with a non-blank path.
		/// </summary>
		private string _pdfPath;
		/// <summary>
		/// Document name plus ".pdf". It names the rendered file and is also the title and file
		/// name of any download.
		/// </summary>
		private string _pdfFileName;

		private Controls.NestedRecyclerView _pdfPagesRecyclerView;
		private ImageView _downloadImageView;
		private ImageView _shareImageView;
		private Controls.ElriFen _pdfPreviewProgressBar;

		#endregion

		#region Protected Properties

		protected override int NavigationColorResourceId => Resource.Color.primary20;
		protected override int StatusBarColorResourceId => Resource.Color.primary20;
		protected override int LayoutId => Resource.Layout.activity_document_preview;
		protected override int GetToolbarLayoutId() => Resource.Layout.view_document_preview_toolbar;

		#endregion

		#region Override Methods

		protected override void FindToolbarControls()
		{
			base.FindToolbarControls();

			_downloadImageView = FindViewById<ImageView>(Resource.Id.DownloadImageView);
			_shareImageView = FindViewById<ImageView>(Resource.Id.ShareImageView);
		}

		protected override void SetupToolbarControls()
		{
			base.SetupToolbarControls();

			_downloadImageView?.SetImageResource(Resource.Drawable.ico_download_white);
			// Both toolbar buttons stay hidden until rendering completes.
			Helpers.UIHelpers.SetVisible(_downloadImageView, false, false);

			_shareImageView?.SetImageResource(Resource.Drawable.ic_share);
			Helpers.UIHelpers.SetVisible(_shareImageView, false, false);
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			// Handlers are attached here and removed in UnsubscribeFromViewEvents before the base
			// call.
			Helpers.UIHelpers.BindClick(_downloadImageView, OnDownloadPdfClick);
			Helpers.UIHelpers.BindClick(_shareImageView, OnSharePayslipClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			Helpers.UIHelpers.UnbindClick(_downloadImageView, OnDownloadPdfClick);
			Helpers.UIHelpers.UnbindClick(_shareImageView, OnSharePayslipClick);

			base.UnsubscribeFromViewEvents();
		}

		protected override void Cleanup()
		{
			_downloadImageView = null;
			_shareImageView = null;

			base.Cleanup();
		}

		protected override void FindControls()
		{
			base.FindControls();

			_pdfPagesRecyclerView = FindViewById<Controls.NestedRecyclerView>(Resource.Id.PdfPagesRecyclerView);
			_pdfPreviewProgressBar = FindViewById<Controls.ElriFen>(Resource.Id.PdfPreviewProgressBar);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			Helpers.UIHelpers.SetVisible(_pdfPagesRecyclerView, false, false);
			_pdfPreviewProgressBar?.Show(true);

			_pdfPagesRecyclerView.SetLayoutManager(new LinearLayoutManager(this));

			// The name, the remote URL and the internal path all come from the static
			// NavigationServiceParameters, so they have to be set before this activity opens.
			_pdfFileName = Models.NavigationServiceParameters.HR.Documents.DocumentName + ".pdf";

			var documentUrl = Models.NavigationServiceParameters.DocumentUrl;

			var internalDocumentUrl = Models.NavigationServiceParameters.InternalDocumentUrl;

			System.Threading.Tasks.Task.Delay(50); // Give some time to the activity animation to finish.

			// Both renders run when both URLs are set. Each completion calls OnRenderPdfComplete,
			// which replaces the adapter and the stored path.
			if (!string.IsNullOrWhiteSpace(documentUrl))
			{
				new PdfRendererEx(this).RenderFromUrl(documentUrl, _pdfFileName, OnRenderPdfComplete);
			}

			if (!string.IsNullOrWhiteSpace(internalDocumentUrl))
			{
				new PdfRendererEx(this).RenderFromFilePath(internalDocumentUrl, OnRenderPdfComplete);
			}
		}

		#endregion

		#region Private Methods

		private void OnRenderPdfComplete(string outputFilePath, List<Android.Graphics.Bitmap> bitmaps)
		{
			_pdfPath = outputFilePath;

			var adapter = new PdfPreviewAdapter(this);

			// The adapter is attached first and filled afterwards. SetData gets the bitmap list
			// exactly as the renderer returned it.
			_pdfPagesRecyclerView.SetAdapter(adapter);

			adapter.SetData(bitmaps);

			Helpers.UIHelpers.SetVisible(_pdfPagesRecyclerView, true, false);
			_pdfPreviewProgressBar?.Show(false);

			// Download needs the remote URL, so a document rendered only from an internal path can
			// be shared but not downloaded.
			Helpers.UIHelpers.SetVisible(_downloadImageView, !string.IsNullOrWhiteSpace(Models.NavigationServiceParameters.DocumentUrl), false);
			Helpers.UIHelpers.SetVisible(_shareImageView, !string.IsNullOrWhiteSpace(_pdfPath), false);
		}

		private void OnSharePayslipClick(object sender, EventArgs e)
		{
			// Does nothing when no rendered file path exists or the file is no longer on disk.
			if (string.IsNullOrWhiteSpace(_pdfPath) || !System.IO.File.Exists(_pdfPath))
			{
				return;
			}

			var shareFileRequest = new ShareFileRequest(new ShareFile(_pdfPath));

			// RequestAsync is not awaited, so the click handler returns at once.
			Share.RequestAsync(shareFileRequest);
		}

		private void OnDownloadPdfClick(object sender, EventArgs e)
		{
			var documentUrl = Models.NavigationServiceParameters.DocumentUrl;

			if (string.IsNullOrWhiteSpace(documentUrl))
			{
				return;
			}

			try
			{
				// To meet android specifications get the reference of a DownloadManager object through the context
				var downloadManager = GetSystemService(Android.Content.Context.DownloadService) as Android.App.DownloadManager;

				if (downloadManager != null)
				{
					// Create a new download request to the files remote URL
					var request = new DownloadManager.Request(Android.Net.Uri.Parse(documentUrl));

					// Set the desired title of the downloaded file
					request.SetTitle(_pdfFileName);

					// Keep the download notification visible, also once the download has completed
					request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);

					// Set the destination directory to the phones general Downloads directory & set the desired file name
					request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, _pdfFileName);

					// Start the download. It will be processed and entered into the download queue, and supports progress tracking. Once the download begins the end user will see the notification issued by the DownloadManager process
					downloadManager.Enqueue(request);
				}
			}
			catch (Exception exception)
			{
				// The error report carries the remote URL under the key "payslip-url".
				var errorData = new Dictionary<string, string>()
				{
					["payslip-url"] = documentUrl
				};

				// HandleErrorAsync is not awaited and gets no cancellation token.
				BelteZo.Base.Bootstrap.Container.Current.Resolve<BelteZo.Base.ErrorManagement.IErrorHandler>().HandleErrorAsync(exception, System.Threading.CancellationToken.None, errorData);
			}
		}

		#endregion
	}
}
