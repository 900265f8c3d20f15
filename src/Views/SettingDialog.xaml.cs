using System.Windows;

namespace Assistant.Views
{
    /// <summary>
    /// Interaction logic for SettingDialog.xaml
    /// </summary>
    public partial class SettingDialog : Window
    {
        /// <summary>
        /// A placeholder: the project ships no real key, and nothing signs a token with it.
        /// </summary>
        public const string JWT_SECRET_KEY = "placeholder";

        public SettingDialog()
        {
            DataContext = new SettingViewModel(this);

            InitializeComponent();
        }
    }
}
