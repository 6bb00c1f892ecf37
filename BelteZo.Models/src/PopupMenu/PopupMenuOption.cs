/*
 * One popup menu entry: its action id, its title, and whether it is the cancel action.
 */
namespace BelteZo.Models.PopupMenu
{
    public class PopupMenuOption
    {
        public int ActionId { get; set; }
        public string ActionTitle { get; set; }
        public bool IsActionCancel { get; set; }
    }
}
