/*
 * Lists banks for a money transfer search in two modes, chosen by the trimmed filter text. With no
 * filter and at least one popular bank, the rows are a header, the popular banks, a second header
 * and then the other banks. Otherwise the rows are the popular banks followed by the other banks,
 * with no headers. SetData caches both lists, their counts and the filter, and ItemCount,
 * GetItemViewType and both bind paths derive positions from those cached counts. Bank rows get the
 * filter for highlighting, and header rows get a localized title.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferSearchBankAdapter : RecyclerView.Adapter
    {
        private readonly Context _context;

        /// <summary>
        /// Cached in SetData and set to 0 when the list is null.
        /// </summary>
        private int _popularBanksCount;

        private int _otherBanksCount;

        /// <summary>
        /// Stored trimmed; null or whitespace selects the grouped layout with headers.
        /// </summary>
        private string _filter;

        private IAsyncCommand<MoneyTransferBank> _itemSelectedAsyncCommand;

        private IReadOnlyList<MoneyTransferBank> _popularBanks;

        private IReadOnlyList<MoneyTransferBank> _otherBanks;

        private static class ViewTypes
        {
            public const int Header = 1;

            public const int BankItem = 2;
        }

        /// <summary>
        /// There are two headers only in unfiltered mode with popular banks; any filter text drops
        /// both headers and shows the matches as one flat list.
        /// </summary>
        private int HeadersCount => string.IsNullOrWhiteSpace(_filter) && _popularBanks?.Count > 0 ? 2 : 0;

        /// <summary>
        /// Example: 3 popular and 10 other banks with no filter give 3 + 10 + 2 = 15 rows; with a
        /// filter the same lists give 13.
        /// </summary>
        public override int ItemCount
            => _popularBanksCount + _otherBanksCount + HeadersCount;

        public MoneyTransferSearchBankAdapter(Context context)
        {
            _context = context;
        }

        public MoneyTransferSearchBankAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (string.IsNullOrWhiteSpace(_filter))
            {
                OnBindViewHolderWithoutFilter(holder, position);
            }
            else
            {
                OnBindViewHolderWithFilter(holder, position);
            }
        }

        public override int GetItemViewType(int position)
        {
            // Headers sit at position 0 and just after the popular banks; with 3 popular banks
            // these are positions 0 and 4.
            if (HeadersCount > 0 && (position == 0 || position == _popularBanksCount + 1))
            {
                return ViewTypes.Header;
            }

            return ViewTypes.BankItem;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // A header holder is built only while popular banks exist; otherwise every view type
            // gets a bank row holder.
            if (viewType == ViewTypes.Header && _popularBanks?.Count > 0)
            {
                View headerView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_money_transfer_search_bank_header, parent, false);
                return new MoneyTransferSearchBankHeaderViewHolder(headerView);
            }

            View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_money_transfer_search_bank, parent, false);
            // The holder captures the command that is current when it is created.
            return new MoneyTransferSearchBankViewHolder(_context, itemView, _itemSelectedAsyncCommand);
        }

        public void SetData(IReadOnlyList<MoneyTransferBank> popularBanks, IReadOnlyList<MoneyTransferBank> otherBanks, IAsyncCommand<MoneyTransferBank> selectItemAsyncCommand, string filter)
        {
            _popularBanks = popularBanks;
            _popularBanksCount = popularBanks?.Count ?? 0;

            _otherBanks = otherBanks;
            _otherBanksCount = otherBanks?.Count ?? 0;

            // When both lists are empty, the previously set command is kept rather than replaced.
            if (_popularBanksCount > 0 || _otherBanksCount > 0)
            {
                _itemSelectedAsyncCommand = selectItemAsyncCommand;
            }

            // Trimmed so surrounding spaces neither switch the mode nor reach the highlighting; a
            // null filter stays null.
            _filter = filter?.Trim();

            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _popularBanks = null;
                _otherBanks = null;
                _filter = null;
            }

            base.Dispose(disposing);
        }

        private void OnBindViewHolderWithoutFilter(RecyclerView.ViewHolder holder, int position)
        {
            if (_popularBanks?.Count > 0)
            {
                if (position == 0)
                {
                    if (holder is MoneyTransferSearchBankHeaderViewHolder headerViewHolder)
                    {
                        // Header titles come from localized string keys.
                        headerViewHolder.BindData(Localization.LocalizationHelpers.GetString("MoneyTransfer_BankSearch_Popular_Banks"));
                    }
                }
                else if (position <= _popularBanksCount)
                {
                    if (holder is MoneyTransferSearchBankViewHolder bankViewHolder)
                    {
                        // Shift past the first header, so position 1 maps to popular index 0.
                        position = position - 1;

                        bankViewHolder.BindData(_popularBanks[position], _filter);
                    }
                }
                else if (position == _popularBanksCount + 1)
                {
                    if (holder is MoneyTransferSearchBankHeaderViewHolder headerViewHolder)
                    {
                        headerViewHolder.BindData(Localization.LocalizationHelpers.GetString("MoneyTransfer_BankSearch_All_Other_Banks"));
                    }
                }
                else
                {
                    if (holder is MoneyTransferSearchBankViewHolder bankViewHolder)
                    {
                        // Skip the popular banks and both headers; with 3 popular banks, position
                        // 5 maps to other index 0.
                        position = position - ( _popularBanksCount + HeadersCount );

                        bankViewHolder.BindData(_otherBanks[position], _filter);
                    }
                }
            }
            else
            {
                if (holder is MoneyTransferSearchBankViewHolder bankViewHolder)
                {
                    // Without popular banks HeadersCount is 0, so the position indexes the other
                    // banks directly.
                    position = position - ( _popularBanksCount + HeadersCount );

                    bankViewHolder.BindData(_otherBanks[position], _filter);
                }
            }
        }

        private void OnBindViewHolderWithFilter(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is MoneyTransferSearchBankViewHolder bankViewHolder)
            {
                // Filtered mode has no headers, so positions run through the popular banks first
                // and then continue into the other banks; with 2 popular banks, position 2 is
                // other index 0.
                if (position < _popularBanksCount)
                {
                    bankViewHolder.BindData(_popularBanks[position], _filter);
                }
                else
                {
                    bankViewHolder.BindData(_otherBanks[position - _popularBanksCount], _filter);
                }
            }
        }
    }
}
