/*
 * A single shared tools page. Each appearance asks the view model for Bluetooth devices, and
 * choosing an entry in the printer picker stores it as the device. After the user confirms, the
 * stored terminal data is erased and the result is shown as a short alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tools : ContentPage
    {
        public static readonly Tools Instancia = new Tools();

        Tools()
        {
            InitializeComponent();
            BindingContext = new ToolsViewModel();
        }

        private void OnImpresora(object sender, EventArgs e)
        {
            ((ToolsViewModel)BindingContext).SetDispositivo((string)picImpresoras.SelectedItem);
        }

        private async void OnBorrarDatos(object sender, EventArgs e)
        {
            if (await DisplayAlert("Advertencia", "¿Desea borrar los datos almacenados en la terminal?", "Aceptar", "Cancelar"))
            {
                var rta = ((ToolsViewModel)BindingContext).BorrarDatos();
                // A positive Codigo shows Mensaje; zero or a negative value shows Error.
                DependencyService.Get<IMensaje>().AlertaCorta(rta.Codigo > 0 ? rta.Mensaje : rta.Error);
            }
        }

        protected override void OnAppearing()
        {
            ((ToolsViewModel)BindingContext).GetDevicesBluetooth();
            base.OnAppearing();
        }
    }
}
