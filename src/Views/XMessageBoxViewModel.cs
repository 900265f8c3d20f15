/*
 * Holds the one text that XMessageBox displays. It raises PropertyChanged with the property's name
 * whenever Message is set, even to the same value, so bindings refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Assistant.Views
{
    public sealed class XMessageBoxViewModel : INotifyPropertyChanged
    {
        private string _message;

        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
