/*
 * Wraps one mobile recharge product for a list cell and tracks whether that cell is expanded. The
 * constructor cleans the product description and may swap in the descriptive display name,
 * depending on the key it is passed. It logs which display-name variant was seen, then stores the
 * selection command it was given and builds the expand toggle.
 */
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewModels;
using BelteZo.Models.Api.Products;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.MobileRecharge
{
    public class BundleCellViewModel : CellViewModelBase
    {
        /// <summary>
        /// Starts false, so a new cell shows collapsed until the toggle command runs.
        /// </summary>
        private bool _isExpanded;
        private MobileRechargeProduct _product;

        #region Properties
        public bool IsExpanded
        {
            get => _isExpanded;
            set => Set(ref _isExpanded, value);
        }

        public MobileRechargeProduct Product
        {
            get => _product;
            set => Set(ref _product, value);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Public field rather than property, assigned once at the end of the constructor.
        /// </summary>
        public IAsyncCommand ExpandCellAsyncCommand;

        /// <summary>
        /// Supplied by the caller and stored unchanged, so cells built with the same command share
        /// one selection handler.
        /// </summary>
        public IAsyncCommand<MobileRechargeProduct> SelectBundleCommandAsync;
        #endregion

        #region Constructors
        public BundleCellViewModel(
            MobileRechargeProduct product,
            IAsyncCommand<MobileRechargeProduct> selectBundleCommandAsync,
            string productDisplayNameKey = "")
        {
            // The description is cleaned before the Product property is set, so the stored product
            // already carries the cleaned text.
            product.Description = StringsHelpers.RemoveExtraNewLines(product.Description);
            Product = product;

            // With the default empty key, or any whitespace key, the display name is left alone
            // and no event is logged.
            if (!string.IsNullOrWhiteSpace(productDisplayNameKey))
            {
                var properties = new Dictionary<string, string>
                {
                    { EventKey.MobileRecharge.RechargeProductCode, product.ProductCode }
                };

                // if the display name from remote config is the descriptive display name
                // and the descriptive display name field is not null
                if (StringsHelpers.EqualsCI(productDisplayNameKey, "DescriptiveDisplayName") &&
                    !string.IsNullOrWhiteSpace(product.DescriptiveDisplayName))
                {
                    // Runs only when the key equals "DescriptiveDisplayName" ignoring case and the
                    // descriptive name is non-blank. For example, key "descriptivedisplayname"
                    // with a blank descriptive name goes to the else branch instead.
                    product.DisplayName = product.DescriptiveDisplayName;
                    MonitoringHelpers.LogEvent("v2_recharge_product_descriptive_display_name_seen", properties);
                } else
                {
                    // if the displayname remote key is not descriptivedisplayname send the default product seen event
                    MonitoringHelpers.LogEvent("v2_recharge_product_display_name_seen", properties);
                }
            }

            SelectBundleCommandAsync = selectBundleCommandAsync;
            ExpandCellAsyncCommand = Command.Async(ExecuteExpandCellAsyncCommand);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Expand cell command
        /// Expands or closes the cell
        /// </summary>
        private Task ExecuteExpandCellAsyncCommand()
        {
            // Each run flips the flag, and the property's Set call stores the new value; the task
            // is already complete because nothing is awaited.
            IsExpanded = !IsExpanded;
            return Task.CompletedTask;
        }
        #endregion
    }
}
