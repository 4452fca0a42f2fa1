/*
 * Runs a tabbed web browser window in which each tab holds a Windows Forms WebBrowser inside a
 * WindowsFormsHost, driven by the address box, toolbar buttons, hand gestures and voice commands.
 * The tab setup code and the title and navigation handlers tie each browser back to its tab, and
 * GetCurrentWebBrowser finds the selected tab's browser for most commands. Window_Loaded starts a
 * background thread that creates the GestureNavigator, subscribes to its gesture and voice events
 * and runs its frame loop. Those event handlers do their tab and address-box work inside
 * Dispatcher.Invoke calls, so they work when raised off the UI thread. Whether the address box has
 * focus decides if a swipe moves between pages or between tabs, and if an unmatched voice phrase
 * is navigated to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Wpf.Controls;

namespace Test
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Null until the recognition thread started by Window_Loaded creates it in
        /// InitiateGestureInput; that method's finally block disposes it.
        /// </summary>
        GestureNavigator _navigator = null;
        /// <summary>
        /// Lowercase phrases that _navigator_ApplicationVoiceOnRecognized treats as commands.
        /// InitializeVoiceCommands fills this list before it subscribes the voice handler, so the
        /// handler's Contains call finds a list.
        /// </summary>
        List<string> _voiceCommands;
        int count = 1;

        /// <summary>
        /// Hooks the tab events and makes the address box select its whole text whenever it is
        /// entered by keyboard, by a first click or by a double click, so typing replaces the old
        /// address.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
            // Every tab that tabControl reports as added gets its icon, header and browser from
            // tabControl_TabItemAdded.
            tabControl.TabItemAdded += tabControl_TabItemAdded;
            // Keeps the address box in step with whichever tab becomes selected.
            tabControl.SelectionChanged += this.tabControl_SelectionChanged;

            textBox.GotKeyboardFocus += new KeyboardFocusChangedEventHandler((sender, e) =>
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                    tb.SelectAll();
            });

            textBox.MouseDoubleClick += new MouseButtonEventHandler((sender, e) =>
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                    tb.SelectAll();
            });

            textBox.PreviewMouseLeftButtonDown += new MouseButtonEventHandler((sender, e) =>
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    // A click on an unfocused box is marked handled so the TextBox doesn't place
                    // the caret and clear the selection. Focus then raises GotKeyboardFocus, whose
                    // handler selects everything. Once the box has focus, clicks pass through and
                    // position the caret as usual.
                    if (!tb.IsKeyboardFocusWithin)
                    {
                        e.Handled = true;
                        tb.Focus();
                    }
                }
            });
        }

        /// <summary>
        /// Fills in a tab reported by tabControl: a 16x16 icon from the application's Images/ie.ico
        /// resource, a "New Tab" header that is trimmed with an ellipsis instead of wrapping, and a
        /// WindowsFormsHost holding a new WebBrowser. A failure, such as a missing icon resource,
        /// is shown in a message box, and the tab keeps whatever was set before the failing step.
        /// </summary>
        private void tabControl_TabItemAdded(object sender, TabItemEventArgs e)
        {
            try
            {
                var ieIcon = new BitmapImage(new Uri("pack://application:,,,/;component/Images/ie.ico"));

                var iconImage = new System.Windows.Controls.Image();
                iconImage.Source = ieIcon;
                iconImage.Width = 16;
                iconImage.Height = 16;
                iconImage.Margin = new Thickness(2, 0, 2, 0);

                e.TabItem.Icon = iconImage;

                var headerText = new TextBlock { Text = "New Tab" };
                headerText.TextTrimming = TextTrimming.CharacterEllipsis;
                headerText.TextWrapping = TextWrapping.NoWrap;

                e.TabItem.Header = headerText;

                var tabHost = new System.Windows.Forms.Integration.WindowsFormsHost();
                tabHost.Margin = new Thickness(2);

                var browser = new System.Windows.Forms.WebBrowser();
                // These two subscriptions let Browser_DocumentTitleChanged find this tab and let
                // Browser_Navigated update the address box and buttons.
                browser.DocumentTitleChanged += Browser_DocumentTitleChanged;
                browser.Navigated += Browser_Navigated;

                // The browser must be the host's Child and the host the tab's Content.
                // GetCurrentWebBrowser and the title handler both find browsers by exactly this
                // shape.
                tabHost.Child = browser;

                e.TabItem.Content = tabHost;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error while adding new tab : " + ex.Message, "Net Expresso");
            }
        }

        /// <summary>
        /// Shows the selected tab's URL in the address box. When the selection has no browser, or
        /// its browser hasn't navigated yet (Url is null), the box is cleared and focused so the
        /// user can type an address straight away.
        /// </summary>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var webBrowser = GetCurrentWebBrowser();
            if (webBrowser == null)
            {
                this.textBox.Text = "";
                this.textBox.Focus();
                return;
            }

            if (webBrowser.Url == null)
            {
                this.textBox.Text = "";
                this.textBox.Focus();
                return;
            }

            this.textBox.Text = webBrowser.Url.ToString();
        }

        /// <summary>
        /// The title is written to the tab whose WindowsFormsHost holds the sender, so a background
        /// tab that finishes loading renames only itself.
        /// </summary>
        private void Browser_DocumentTitleChanged(object sender, EventArgs e)
        {
            var browser = sender as System.Windows.Forms.WebBrowser;
            if (browser == null)
                return;

            // Matches on host.Child by reference rather than using the selected tab. Tabs whose
            // Content isn't a WindowsFormsHost are skipped.
            var currentTab = this.tabControl.Items.OfType<Wpf.Controls.TabItem>().FirstOrDefault(tab =>
                tab.Content is System.Windows.Forms.Integration.WindowsFormsHost host && host.Child == browser);
            // When no tab holds this browser, for example after its tab was removed, the title is
            // dropped.
            if (currentTab != null)
                currentTab.Header = browser.DocumentTitle;
        }

        /// <summary>
        /// Runs whenever any tab's browser finishes a navigation, whether or not that tab is
        /// selected.
        /// </summary>
        private void Browser_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            var browser = sender as System.Windows.Forms.WebBrowser;
            if (browser == null)
                return;

            // Only the selected tab's browser may write the address box, so a page loading in a
            // background tab doesn't replace what the user sees.
            if (browser == this.GetCurrentWebBrowser())
                this.textBox.Text = browser.Url.ToString();

            // Each of these checks can only switch a button on; this handler never disables one.
            if (!string.IsNullOrEmpty(browser.Url.AbsoluteUri))
                btnRefStopSearch.IsEnabled = true;

            if (browser.CanGoBack)
                btnBack.IsEnabled = true;

            if (browser.CanGoForward)
                btnForward.IsEnabled = true;
        }

        /// <summary>
        /// Enter sends the selected tab to the text in the address box, then moves focus into the
        /// page.
        /// </summary>
        private void textBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                try
                {
                    // The finally block restores the arrow cursor on every path, including the
                    // early return when the selected tab has no browser.
                    this.Cursor = Cursors.Wait;

                    var webBrowser = GetCurrentWebBrowser();
                    if (webBrowser == null)
                        return;

                    webBrowser.Navigate(this.textBox.Text);
                    webBrowser.Focus();
                }
                finally
                {
                    this.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Follows TabItem, then WindowsFormsHost, then WebBrowser. Any step that doesn't match
        /// returns null, so callers check for null instead of catching cast errors. Example: a
        /// selected tab whose Content is some other control yields null.
        /// </summary>
        private System.Windows.Forms.WebBrowser GetCurrentWebBrowser()
        {
            var tabItem = this.tabControl.SelectedItem as Wpf.Controls.TabItem;
            if (tabItem == null)
                return null;

            var host = tabItem.Content as System.Windows.Forms.Integration.WindowsFormsHost;
            if (host == null)
                return null;

            return host.Child as System.Windows.Forms.WebBrowser;
        }

        /// <summary>
        /// Selects all address text when the box gets logical focus, matching the keyboard-focus
        /// handler set up in the constructor.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as System.Windows.Controls.TextBox;
            if (textBox != null)
                textBox.SelectAll();
        }

        /// <summary>
        /// Gesture and voice recognition run on their own thread, so whatever LoopFrames does
        /// happens off the UI thread. IsBackground means this thread doesn't keep the process alive
        /// once the foreground threads end.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var recognitionThread = new Thread(new ThreadStart(this.InitiateGestureInput));
            recognitionThread.IsBackground = true;
            recognitionThread.Start();
        }

        /// <summary>
        /// Body of the recognition thread. The navigator and its subscriptions are set up only
        /// while _navigator is still null, and then LoopFrames runs. Any exception ends the method
        /// without a message, and the finally block disposes the navigator whether LoopFrames
        /// returned or threw.
        /// </summary>
        public void InitiateGestureInput()
        {
            try
            {
                if (_navigator == null)
                {
                    _navigator = new GestureNavigator();
                    // Both event subscriptions are made before LoopFrames is called.
                    _navigator.ApplicationGestureAlertEvent += _navigator_ApplicationGestureAlertEvent;

                    InitializeVoiceCommands();
                }

                _navigator.LoopFrames();
            }
            catch (Exception)
            {

            }
            finally
            {
                if (_navigator != null)
                    _navigator.Dispose();
            }
        }

        /// <summary>
        /// Fills the command list first, then subscribes the voice handler, because that handler
        /// calls Contains on the list. Several commands come in a short and a long form, such as
        /// "next" and "next tab", and the handler's switch treats both forms alike.
        /// </summary>
        private void InitializeVoiceCommands()
        {
            _voiceCommands = new List<string>();
            _voiceCommands.Add("next");
            _voiceCommands.Add("next tab");
            _voiceCommands.Add("previous tab");
            _voiceCommands.Add("previous");
            _voiceCommands.Add("close");
            _voiceCommands.Add("close tab");
            _voiceCommands.Add("new");
            _voiceCommands.Add("new tab");
            _voiceCommands.Add("navigate");
            _voiceCommands.Add("navigate to");
            _voiceCommands.Add("go to");
            _voiceCommands.Add("back");
            _voiceCommands.Add("forward");
            _voiceCommands.Add("refresh");

            _navigator.ApplicationVoiceOnRecognized += _navigator_ApplicationVoiceOnRecognized;
        }

        /// <summary>
        /// Maps gesture labels to browser actions. Swipe left and right move between pages or tabs,
        /// thumb up appends a new tab, thumb down closes the selected tab, and the peace pose
        /// focuses the address box. Any other label does nothing. Dispatcher.Invoke runs each
        /// action synchronously on the UI thread and rethrows its exceptions here, so the outer
        /// catch shows them in a message box.
        /// </summary>
        private void _navigator_ApplicationGestureAlertEvent(PXCMGesture.Gesture.Label label)
        {
            try
            {
                // Swipe left means "back" while the address box has focus, and "previous tab"
                // otherwise. With no tab selected or no page loaded it falls back to switching tabs.
                if (label == PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_LEFT)
                {
                    this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        if (this.textBox.IsFocused)
                        {
                            var webBrowser = GetCurrentWebBrowser();
                            if (webBrowser == null || webBrowser.Url == null)
                            {
                                // Example with tabs 0 to 2: from index 2 the swipe selects 1. From
                                // index 0 the result -1 is clamped to 0, so the first tab stays
                                // selected. With nothing selected (-1) the selection is left
                                // unchanged.
                                int selectIndex = this.tabControl.SelectedIndex;
                                if (selectIndex > -1)
                                {
                                    selectIndex = selectIndex - 1;
                                    if (selectIndex < 0)
                                        selectIndex = 0;

                                    this.tabControl.SelectedIndex = selectIndex;
                                }

                                return;
                            }

                            // With a page loaded, the swipe goes back only when there is history
                            // to go back to, and focus moves to the page either way.
                            if (webBrowser.CanGoBack)
                                webBrowser.GoBack();
                            webBrowser.Focus();
                        }
                        else
                        {
                            // Outside the address box the swipe always steps one tab to the left,
                            // with the same clamping as the branch above.
                            int selectIndex = this.tabControl.SelectedIndex;
                            if (selectIndex > -1)
                            {
                                selectIndex = selectIndex - 1;
                                if (selectIndex < 0)
                                    selectIndex = 0;

                                this.tabControl.SelectedIndex = selectIndex;
                            }
                        }

                    }));
                }
                else if (label == PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_RIGHT)
                {
                    this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        if (this.textBox.IsFocused)
                        {
                            var webBrowser = GetCurrentWebBrowser();
                            if (webBrowser == null || webBrowser.Url == null)
                            {
                                int selectIndex = this.tabControl.SelectedIndex;
                                // Clamped at the last tab, so swiping right on it stays there and
                                // never wraps around.
                                if (selectIndex < this.tabControl.Items.Count)
                                {
                                    // Example with 3 tabs: from index 2, 2+1=3 exceeds Count-1=2
                                    // and is clamped back to 2. With nothing selected (-1) the
                                    // swipe selects tab 0. With no tabs at all, -1+1=0 is clamped
                                    // to Count-1, which is -1.
                                    selectIndex = selectIndex + 1;
                                    if (selectIndex > this.tabControl.Items.Count - 1)
                                        selectIndex = this.tabControl.Items.Count - 1;

                                    this.tabControl.SelectedIndex = selectIndex;
                                }

                                return;
                            }

                            // Forward counterpart of the swipe-left branch: it goes forward only
                            // when history allows, then focuses the page.
                            if (webBrowser.CanGoForward)
                                webBrowser.GoForward();
                            webBrowser.Focus();
                        }
                        else
                        {
                            // Outside the address box the swipe steps one tab to the right,
                            // clamped at the last tab.
                            int selectIndex = this.tabControl.SelectedIndex;
                            if (selectIndex < this.tabControl.Items.Count)
                            {
                                selectIndex = selectIndex + 1;
                                if (selectIndex > this.tabControl.Items.Count - 1)
                                    selectIndex = this.tabControl.Items.Count - 1;

                                this.tabControl.SelectedIndex = selectIndex;
                            }
                        }

                    }));
                }
                else if (label == PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_UP)
                {
                    // Builds the tab the same way as tabControl_TabItemAdded, but adds it to Items
                    // first and sets it up afterwards. The new tab is appended at the end, and
                    // this code doesn't select it. Errors raised inside the Invoke are reported by
                    // this inner catch with their own message.
                    try
                    {
                        this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                        {
                            var tabItem = new Wpf.Controls.TabItem();
                            this.tabControl.Items.Add(tabItem);

                            var ieIcon = new BitmapImage(new Uri("pack://application:,,,/;component/Images/ie.ico"));

                            var iconImage = new System.Windows.Controls.Image();
                            iconImage.Source = ieIcon;
                            iconImage.Width = 16;
                            iconImage.Height = 16;
                            iconImage.Margin = new Thickness(2, 0, 2, 0);

                            tabItem.Icon = iconImage;

                            var headerText = new TextBlock { Text = "New Tab" };
                            headerText.TextTrimming = TextTrimming.CharacterEllipsis;
                            headerText.TextWrapping = TextWrapping.NoWrap;

                            tabItem.Header = headerText;

                            var tabHost = new System.Windows.Forms.Integration.WindowsFormsHost();
                            tabHost.Margin = new Thickness(2);

                            var browser = new System.Windows.Forms.WebBrowser();
                            browser.DocumentTitleChanged += Browser_DocumentTitleChanged;
                            browser.Navigated += Browser_Navigated;

                            tabHost.Child = browser;

                            tabItem.Content = tabHost;
                        }));
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error while adding new tab from gesture : " + ex.Message, "Net Expresso");
                    }
                }
                else if (label == PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_DOWN)
                {
                    this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        // Passes the selected tab to tabControl.RemoveTabItem. If the selection
                        // isn't a Wpf.Controls.TabItem, the argument is null.
                        tabControl.RemoveTabItem(this.tabControl.SelectedItem as Wpf.Controls.TabItem);
                    }));
                }
                else if (label == PXCMGesture.Gesture.Label.LABEL_POSE_PEACE)
                {
                    // Focusing the address box selects its text through the focus handlers. It
                    // also makes later swipes act as back and forward, and makes later unmatched
                    // voice phrases go to the address box.
                    this.textBox.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        this.textBox.Focus();
                    }));
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error while evaluating gesture : " + ex.Message, "Net Expresso");
            }
        }


        /// <summary>
        /// Handles recognized speech. The phrase is echoed in txtVoiceRec, then matched
        /// case-insensitively against _voiceCommands by lowercasing it. A match runs its command on
        /// the UI thread. Any other phrase is typed into the address box and navigated to, but only
        /// while that box has focus. Exceptions rethrown by Dispatcher.Invoke end in the message
        /// box at the bottom, except in the "new" case, which has its own catch.
        /// </summary>
        private void _navigator_ApplicationVoiceOnRecognized(string command)
        {
            try
            {
                // An empty phrase isn't echoed, so txtVoiceRec keeps the previous text.
                if (!string.IsNullOrEmpty(command))
                {
                    this.txtVoiceRec.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        this.txtVoiceRec.Text = "Listening  :  " + command;
                    }));
                }

                // Example: "Next Tab" lowercases to "next tab", which is in the list and falls
                // into the same case as "next".
                if (_voiceCommands.Contains(command.ToLower()))
                {
                    switch (command.ToLower())
                    {
                        // Refresh, back and forward act on the selected tab's browser, found by
                        // the same chain as GetCurrentWebBrowser but written out inline.
                        case "refresh":
                            {
                                this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    var currentItem = tabControl.SelectedItem as Wpf.Controls.TabItem;
                                    if (currentItem != null)
                                    {
                                        var host = currentItem.Content as System.Windows.Forms.Integration.WindowsFormsHost;
                                        if (host != null)
                                        {
                                            var browser = host.Child as System.Windows.Forms.WebBrowser;
                                            if (browser != null)
                                            {
                                                browser.Refresh();
                                            }
                                            browser.Focus();
                                        }
                                    }
                                }));
                            }
                            break;
                        case "back":
                            {
                                this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    var currentItem = tabControl.SelectedItem as Wpf.Controls.TabItem;
                                    if (currentItem != null)
                                    {
                                        var host = currentItem.Content as System.Windows.Forms.Integration.WindowsFormsHost;
                                        if (host != null)
                                        {
                                            var browser = host.Child as System.Windows.Forms.WebBrowser;

                                            // History is checked first, so "back" with nothing to
                                            // go back to only refocuses the page.
                                            if (browser.CanGoBack)
                                                browser.GoBack();
                                            browser.Focus();
                                        }
                                    }
                                }));
                            }
                            break;
                        case "forward":
                            {
                                this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    var currentItem = tabControl.SelectedItem as Wpf.Controls.TabItem;
                                    if (currentItem != null)
                                    {
                                        var host = currentItem.Content as System.Windows.Forms.Integration.WindowsFormsHost;
                                        if (host != null)
                                        {
                                            var browser = host.Child as System.Windows.Forms.WebBrowser;

                                            // Likewise, "forward" at the newest page only
                                            // refocuses it.
                                            if (browser.CanGoForward)
                                                browser.GoForward();
                                            browser.Focus();
                                        }
                                    }
                                }));
                            }
                            break;
                        // Uses the same clamping as the swipe-right gesture, so the last tab stays
                        // selected.
                        case "next":
                        case "next tab":
                            {
                                this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    int selectIndex = this.tabControl.SelectedIndex;
                                    if (selectIndex < this.tabControl.Items.Count)
                                    {
                                        selectIndex = selectIndex + 1;
                                        if (selectIndex > this.tabControl.Items.Count - 1)
                                            selectIndex = this.tabControl.Items.Count - 1;

                                        this.tabControl.SelectedIndex = selectIndex;
                                    }
                                }));
                            }
                            break;
                        // Uses the same clamping as the swipe-left gesture: tab 0 stays selected,
                        // and a tab control with nothing selected stays unselected.
                        case "previous":
                        case "previous tab":
                            {
                                this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    int selectIndex = this.tabControl.SelectedIndex;
                                    if (selectIndex > -1)
                                    {
                                        selectIndex = selectIndex - 1;
                                        if (selectIndex < 0)
                                            selectIndex = 0;

                                        this.tabControl.SelectedIndex = selectIndex;
                                    }
                                }));
                            }
                            break;
                        // Same removal as the thumb-down gesture.
                        case "close":
                        case "close tab":
                            {
                                this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    tabControl.RemoveTabItem(this.tabControl.SelectedItem as Wpf.Controls.TabItem);
                                }));
                            }
                            break;
                        // Same construction as the thumb-up gesture. Exceptions here are caught
                        // and discarded, so a new tab that fails to build shows no message.
                        case "new":
                        case "new tab":
                            try
                            {
                                this.tabControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    var tabItem = new Wpf.Controls.TabItem();
                                    this.tabControl.Items.Add(tabItem);

                                    var ieIcon = new BitmapImage(new Uri("pack://application:,,,/;component/Images/ie.ico"));

                                    var iconImage = new System.Windows.Controls.Image();
                                    iconImage.Source = ieIcon;
                                    iconImage.Width = 16;
                                    iconImage.Height = 16;
                                    iconImage.Margin = new Thickness(2, 0, 2, 0);

                                    tabItem.Icon = iconImage;

                                    var headerText = new TextBlock { Text = "New Tab" };
                                    headerText.TextTrimming = TextTrimming.CharacterEllipsis;
                                    headerText.TextWrapping = TextWrapping.NoWrap;

                                    tabItem.Header = headerText;

                                    var tabHost = new System.Windows.Forms.Integration.WindowsFormsHost();
                                    tabHost.Margin = new Thickness(2);

                                    var browser = new System.Windows.Forms.WebBrowser();
                                    browser.DocumentTitleChanged += Browser_DocumentTitleChanged;
                                    browser.Navigated += Browser_Navigated;

                                    tabHost.Child = browser;

                                    tabItem.Content = tabHost;
                                }));
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        // "navigate", "navigate to" and "go to" all clear and focus the address
                        // box, so the next unmatched phrase becomes the address.
                        case "navigate":
                        case "navigate to":
                            {
                                this.textBox.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    this.textBox.Text = "";
                                    this.textBox.Focus();
                                }));
                            }
                            break;
                        case "go to":
                            {
                                this.textBox.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    this.textBox.Text = "";
                                    this.textBox.Focus();
                                }));
                            }
                            break;
                    }
                }
                else
                {
                    // An unmatched phrase acts only while the address box has focus. Otherwise it
                    // is just shown in txtVoiceRec.
                    this.textBox.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        if (this.textBox.IsFocused)
                        {
                            // The lowercased phrase replaces the address and is passed to
                            // Navigate. The finally block restores the cursor even when no browser
                            // is selected.
                            this.textBox.Text = command.ToLower();

                            try
                            {
                                this.Cursor = Cursors.Wait;

                                var webBrowser = GetCurrentWebBrowser();
                                if (webBrowser == null)
                                    return;

                                webBrowser.Navigate(this.textBox.Text);
                                webBrowser.Focus();
                            }
                            finally
                            {
                                this.Cursor = Cursors.Arrow;
                            }
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error while evaluating voice commands : " + ex.Message, "Net Expresso");
            }
        }

        /// <summary>
        /// Toolbar buttons act on the selected tab's browser and return focus to the page. Forward
        /// and back do nothing when history doesn't allow the step.
        /// </summary>
        private void btnForward_Click(object sender, RoutedEventArgs e)
        {
            var webBrowser = GetCurrentWebBrowser();
            if (webBrowser != null && webBrowser.CanGoForward)
            {
                webBrowser.GoForward();
                webBrowser.Focus();
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            var webBrowser = GetCurrentWebBrowser();
            if (webBrowser != null && webBrowser.CanGoBack)
            {
                webBrowser.GoBack();
                webBrowser.Focus();
            }
        }

        /// <summary>
        /// Calls only Refresh on the selected tab's browser, then focuses the page. Nothing happens
        /// when the selection has no browser.
        /// </summary>
        private void btnRefStopSearch_Click(object sender, RoutedEventArgs e)
        {
            var webBrowser = GetCurrentWebBrowser();
            if (webBrowser != null)
            {
                webBrowser.Refresh();
                webBrowser.Focus();
            }
        }
    }
}
