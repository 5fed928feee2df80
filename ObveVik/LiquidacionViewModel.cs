/*
 * Clears the values held by LosClientes, LosPaquetes and Liquidador in App.ModeloBlu and pops the
 * top page of the main navigation, while OnBack does nothing.
 */
using Xamarin.Forms;
using ObveVik.Interfaces;

namespace ObveVik
{
    public class LiquidacionViewModel : ObjetoObservable, IControlNavegacion
    {
        public LiquidacionViewModel()
        {

        }
        public void OnBack(BackButtonPressedEventArgs e)
        {
        }
        public void Limpiar()
        {
            App.ModeloBlu.LosClientes.LimpiarValores();
            App.ModeloBlu.LosPaquetes.LimpiarValores();
            App.ModeloBlu.Liquidador.LimpiarValores();
        }
        public void Salir()
        {
            Application.Current.MainPage.Navigation.PopAsync(true);
        }
    }
}
