// Stand-in for the tab control library's TabItem: WPF's TabItem with an icon before its header.
using System.Windows;

namespace Wpf.Controls
{
    /// <summary>
    /// WPF's TabItem that shows its Icon before its header (see Themes/Generic.xaml).
    /// </summary>
    public class TabItem : System.Windows.Controls.TabItem
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(TabItem));

        static TabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabItem), new FrameworkPropertyMetadata(typeof(TabItem)));
        }

        public object Icon
        {
            get
            {
                return this.GetValue(IconProperty);
            }
            set
            {
                this.SetValue(IconProperty, value);
            }
        }
    }
}
