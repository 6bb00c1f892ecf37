/*
 * Lists money transfer destinations in a RecyclerView. SetData stores the context, the list and
 * the selection command, then refreshes the whole list. Each new row holder receives the command
 * at creation and runs it when tapped; SetData must be called before rows are created because
 * inflation uses the stored context.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.Consts;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferTypeAdapter : RecyclerView.Adapter
    {
        #region Fields

        private IAsyncCommand<MoneyTransferDestination> _itemSelectedAsyncCommand;
        private Context _context;
        private IList<MoneyTransferDestination> _types;

        #endregion

        #region Override Methods

        /// <summary>
        /// Reports zero until SetData has supplied the list.
        /// </summary>
        public override int ItemCount => _types?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders of any other type are skipped and left unbound.
            if (holder is MoneyTransferTypeViewHolder viewHolder)
            {
                // The position indexes the list directly, so it stays valid only while the list
                // matches ItemCount.
                viewHolder.BindData(_types[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with the parent but attachToRoot false gives the row the parent's layout
            // params and leaves attaching to the RecyclerView.
            var view = LayoutInflater.From(_context)
                                     ?.Inflate(Resource.Layout.MoneyTransferTypeItem,
                                               parent,
                                               false);

            // The command is fixed per holder, so holders created before a later SetData keep the
            // command they were given.
            return new MoneyTransferTypeViewHolder(_context,
                                                   view,
                                                   _itemSelectedAsyncCommand);
        }

        #endregion

        #region Methods

        public void SetData(Context context,
                            IList<MoneyTransferDestination> types,
                            IAsyncCommand<MoneyTransferDestination> selectItemAsyncCommand)
        {
            _context = context;
            _types = types;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            // Rebinds every row, since any of the three values may have changed.
            NotifyDataSetChanged();
        }

        #endregion
    }
}
