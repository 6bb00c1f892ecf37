/*
 * Feeds a RecyclerView with numbered instruction tips by inflating one item layout per row and
 * handing each tip to a NumberedInstructionTipsViewHolder. Every holder gets the same activation
 * flag, activation phone number and dial command that were given to the constructor, and these
 * decide how each row is styled and what a row tap does.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models;
using System.Collections.Generic;
using System.Linq;
using Myc3Resources = BelteZo.Droid.Resource;
using BelteZo.Droid.Core.Recharge;

namespace BelteZo.Droid.Controls
{
    public class NumberedInstructionTipsAdapter : RecyclerView.Adapter
    {
        private Context _context;

        private IList<InstructionTip> _tips;

        private readonly bool _isActivation;

        private readonly string _activationPhoneNumber;

        private IAsyncCommand<string> _dialNumberAsyncCommand;

        /// <summary>
        /// This is zero when no list was supplied or after Dispose has cleared it, so the
        /// RecyclerView draws no rows instead of reading a null list.
        /// </summary>
        public override int ItemCount => _tips?.Count ?? 0;

        #region Constructor

        /// <summary>
        /// The caller's list is kept by reference, not copied; after changing that list the caller
        /// should call SetData so the rows refresh.
        /// </summary>
        public NumberedInstructionTipsAdapter(Context context, IList<InstructionTip> tips, bool isActivation = false, string activationPhoneNumber = null, IAsyncCommand<string> command = null)
        {
            _context = context;
            _tips = tips;
            _isActivation = isActivation;
            _activationPhoneNumber = activationPhoneNumber;
            _dialNumberAsyncCommand = command;
        }

        #endregion Constructor

        #region Adapter

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the list are ignored, and a holder of any other type is skipped by
            // the as-cast.
            if (position >= 0 && position < ItemCount)
            {
                (holder as NumberedInstructionTipsViewHolder)?.BindData(_tips.ElementAt(position));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            //Inflate item layout view
            View view = LayoutInflater.From(_context)?.Inflate(Myc3Resources.Layout.layout_number_instruction_tips_item, parent, attachToRoot: false);
            return new NumberedInstructionTipsViewHolder(_context, view, _isActivation, _activationPhoneNumber, _dialNumberAsyncCommand);
        }

        /// <summary>
        /// It takes no argument and only tells the RecyclerView that the held list may have
        /// changed, which makes every visible row rebind.
        /// </summary>
        public void SetData()
        {
            NotifyDataSetChanged();
        }

        #endregion Adapter

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _tips = null;
                _context = null;
                _dialNumberAsyncCommand = null;
            }

            base.Dispose(disposing);
        }

        #endregion IDisposable Support
    }
}
