/*
 * A cell view model carrying a KeyValueDetail, plus plain display flags and a prefix string; these
 * properties bypass the Set helper.
 */
using BelteZo.Models;

namespace BelteZo.Base.ViewModels
{
    public class KeyValueDetailCellViewModel : CellViewModelBase<KeyValueDetail>
    {
        public bool Merge { get; set; }
        public bool IsHighlighted { get; set; }
        public bool IsValueEmphasized { get; set; }
        public bool IsStrikethroughValue { get; set; }
        public string PrefixValue { get; set; }
    }
}
