/*
 * Contract for handling a back-button press with Xamarin.Forms event arguments.
 */
using Xamarin.Forms;

namespace ObveVik.Interfaces
{
    public interface IControlNavegacion
    {
        void OnBack(BackButtonPressedEventArgs e);
    }
}
