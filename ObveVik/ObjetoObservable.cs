/*
 * Base class for objects that bindings can watch: OnPropertyChanged raises PropertyChanged and
 * names the calling member by default, so a setter need not pass its own name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ObveVik
{
    public class ObjetoObservable : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
