/*
 * Fills a RecyclerView with identification requirements, one row per item, each showing the
 * requirement's description and a picture chosen from its index. SetData stores the list and the
 * document type and then refreshes the whole view. OnCreateViewHolder inflates the row layout and
 * passes the current document type into each new holder. The holder gets its data through its base
 * class and picks the picture in SetupControls.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.KYC;

namespace BelteZo.Droid.Core.SignUp
{
	public class IdRequirementViewHolder : ViewHolderBase
	{
		private Android.Widget.TextView _descriptionTextView;
		private AppCompatImageView _imageView;
		private Android.Content.Context _context;
		/// <summary>
		/// Set once at construction, so a holder keeps the document type that was current when it
		/// was created.
		/// </summary>
		private readonly IdentificationDocumentType _documentType;

		public IdRequirementViewHolder(Context context, View itemView, IdentificationDocumentType documentType) : base(itemView)
		{
			_documentType = documentType;
			_context = context;
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_imageView = view.FindViewById<AppCompatImageView>(Resource.Id.Image);
			_descriptionTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.Description);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// Data of any other type, including null, leaves the row untouched.
			if (Data is IdentificationRequirement requirement)
			{
				_descriptionTextView.SetText(requirement.Description);

				SetImageViewResource(requirement);
			}
		}

		protected override void ClearControls()
		{
			base.ClearControls();

			// Only the text is cleared here; the picture changes only when a later bind maps its
			// index to a drawable.
			_descriptionTextView.ClearText();
		}

		protected override void Cleanup()
		{
			_descriptionTextView = null;
			_imageView = null;
			_context = null;

			base.Cleanup();
		}

		private void SetImageViewResource(IdentificationRequirement requirement)
		{
			// A null requirement maps to -1, which matches no case. The same index means a
			// different picture per document type: for an Emirates ID, 1 is the passport, 2 the ID
			// front and 3 the ID back; for a passport, 1 is an ID, 2 the passport, 3 the ID front
			// and 4 the ID back. Indices with no case, and any other document type, leave the
			// picture unchanged.
			var index = requirement?.Index ?? -1;

			if (_documentType == IdentificationDocumentType.EmiratesId)
			{
				switch (index)
				{
					case 1:
						_imageView.SetImageResourceEx(_context, Resource.Drawable.ic_passport_big, 0, 0);
						break;

					case 2:
						_imageView.SetImageResourceEx(_context, Resource.Drawable.ic_id_front_big, 0, 0);
						break;

					case 3:
						_imageView.SetImageResourceEx(_context, Resource.Drawable.ic_id_back_big, 0, 0);
						break;
				}
			}
			else if (_documentType == IdentificationDocumentType.Passport)
			{
				switch (index)
				{
					case 1:
						_imageView.SetImageResourceEx(_context, Resource.Drawable.ic_id_big, 0, 0);
						break;

					case 2:
						_imageView.SetImageResourceEx(_context, Resource.Drawable.ic_passport_big, 0, 0);
						break;

					case 3:
						_imageView.SetImageResourceEx(_context, Resource.Drawable.ic_id_front_big, 0, 0);
						break;

					case 4:
						_imageView.SetImageResourceEx(_context, Resource.Drawable.ic_id_back_big, 0, 0);
						break;
				}
			}
		}
	}

	public class IdRequirementsAdapter : RecyclerView.Adapter
	{
		private IList<IdentificationRequirement> _requirements;
		private Android.Content.Context _context;
		private IdentificationDocumentType _documentType;

		public IdRequirementsAdapter(Context context)
		{
			_context = context;
		}

		public IdRequirementsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// A list that was never set counts as empty, so the view shows no rows before SetData.
		/// </summary>
		public override int ItemCount => _requirements?.Count ?? 0;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Positions outside the list and holders of any other type are ignored rather than
			// throwing.
			if (position >= 0 && position < ItemCount)
			{
				if (holder is IdRequirementViewHolder viewHolder)
				{
					viewHolder.BindData(_requirements[position]);
				}
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.ListItem_KYC_Requirement, parent, false);
			return new IdRequirementViewHolder(_context, view, _documentType);
		}

		public void SetData(IList<IdentificationRequirement> requirements, IdentificationDocumentType documentType)
		{
			_documentType = documentType;
			_requirements = requirements;

			// The whole data set is reported as changed, so every visible row rebinds after any
			// SetData call.
			NotifyDataSetChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Managed references are dropped only on explicit disposal, and base disposal then
				// runs in both cases.
				_requirements = null;
				_context = null;
			}

			base.Dispose(disposing);
		}
	}
}
