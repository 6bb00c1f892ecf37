/*
 * Holds one requirement row: a fixed Index and its Text, both set by the constructor.
 */
using System;
using BelteZo.Base.ViewModels;

namespace BelteZo.Core.Modules.EWA
{
    public class EWARequirementCellViewModel : CellViewModelBase
    {
        public readonly int Index;

        public EWARequirementCellViewModel(int index, string text)
        {
            Index = index;
            Text = text;
        }
    }
}
