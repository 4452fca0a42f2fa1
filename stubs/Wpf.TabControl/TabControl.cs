// Stand-in for the tab control library's TabControl: WPF's TabControl with a new-tab button beside its tabs.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace Wpf.Controls
{
    /// <summary>
    /// WPF's TabControl with a new-tab button beside its tabs (see Themes/Generic.xaml). TabItemAdded
    /// is raised only for the tabs that the button adds, so that the owner fills them in; tabs
    /// added through Items are not reported.
    /// </summary>
    public class TabControl : System.Windows.Controls.TabControl
    {
        static TabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabControl), new FrameworkPropertyMetadata(typeof(TabControl)));
        }

        public event EventHandler<TabItemEventArgs> TabItemAdded;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var newTabButton = this.GetTemplateChild("PART_NewTabButton") as ButtonBase;
            if (newTabButton != null)
                newTabButton.Click += (sender, e) => this.AddTabItem();
        }

        /// <summary>
        /// Adds a new tab, selects it and raises TabItemAdded for it.
        /// </summary>
        private void AddTabItem()
        {
            var tabItem = new TabItem();
            this.Items.Add(tabItem);
            this.SelectedItem = tabItem;
            if (this.TabItemAdded != null)
                this.TabItemAdded(this, new TabItemEventArgs(tabItem));
        }

        /// <summary>
        /// Removes the tab; nothing happens when it is null.
        /// </summary>
        public void RemoveTabItem(TabItem tabItem)
        {
            if (tabItem != null)
                this.Items.Remove(tabItem);
        }
    }
}
