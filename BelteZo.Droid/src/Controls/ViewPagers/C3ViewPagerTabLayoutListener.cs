/*
 * Defines the Left and Right tabs and an internal callback that receives the selected tab index.
 */
namespace BelteZo.Droid.Controls.ViewPagers;

enum C3ViewPagerTabs
{
    Left,
    Right
}

interface IC3ViewPagerTabLayoutListener
{
    void TabSelected(int tabIndex);
}
