/*
 * A text block that starts collapsed, so it takes no layout space.
 */
using System.Windows.Controls;

namespace Garvovex.Burn.UI.Common.Pony
{
    public class PageIdentifier : TextBlock
    {
        public PageIdentifier()
        {
            Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
