// Stand-in for the tab control library's TabItemEventArgs: the tab that TabItemAdded reports.
using System;

namespace Wpf.Controls
{
    /// <summary>
    /// Carries the tab that was added.
    /// </summary>
    public class TabItemEventArgs : EventArgs
    {
        public TabItemEventArgs(TabItem tabItem)
        {
            this.TabItem = tabItem;
        }

        public TabItem TabItem
        {
            get;
            private set;
        }
    }
}
