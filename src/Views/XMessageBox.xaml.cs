/*
 * Shows a modal message dialog that can be requested from any thread. Show moves onto the
 * application dispatcher, builds the window around an XMessageBoxViewModel holding the text, and
 * blocks in ShowDialog until the button closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Assistant.Views
{
    /// <summary>
    /// Interaction logic for XMessageBox.xaml
    /// </summary>
    public partial class XMessageBox : Window
    {
        public static void Show(string msg, Window owner = null)
        {
            // Invoke is synchronous, so the caller, including a background worker, waits until the
            // dialog closes.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var msgBox = new XMessageBox(msg)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Owner = owner,
                    ShowActivated = true,
                    ShowInTaskbar = false
                };

                msgBox.ShowDialog();
            });
        }

        private XMessageBoxViewModel XMessageBoxViewModel { get; set; }

        public XMessageBox(string msg)
        {
            XMessageBoxViewModel = new XMessageBoxViewModel
            {
                Message = msg
            };

            // The DataContext is set before InitializeComponent, so the XAML bindings find Message
            // from the start.
            DataContext = XMessageBoxViewModel;

            InitializeComponent();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
