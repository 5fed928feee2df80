/*
 * Shows pending transactions and lets the user run a close that empties terminal data, with
 * confirmation dialogs gating the view model's close command. The single view model, made in the
 * constructor, reloads pending items whenever the page appears and supplies the pending count and
 * administrator flag that decide which prompts run.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{	
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class Cierre : ContentPage
	{
		/// <summary>
		/// The private constructor makes this the only instance, so the view model and list
		/// template persist across visits.
		/// </summary>
		public static readonly Cierre Instancia = new Cierre();
		
        private Cierre()
		{
            InitializeComponent ();
            this.BindingContext = new CierreViewModel();
            this.TransaccionesListView.ItemTemplate = new DataTemplate(typeof(PendientesCell));
		}

        private void OnBtnEnviar(object sender, EventArgs args)
        {
        }

        private async void OnBtnCerrar(object sender, EventArgs args)
        {
            var cnt = ((CierreViewModel)(this.BindingContext)).CantidadPendientes;

            // The count is compared as text; "0" pending needs just one confirmation.
            if (cnt == "0")
            {
                var action = await DisplayAlert("Advertencia", "Este proceso vacía los datos almacenados en la terminal, ¿Esta seguro de hacer cierre?", "Aceptar", "Cancelar");
                if (action == true) 
                {
                    ((CierreViewModel)(this.BindingContext)).CierreCommand.Execute(null);
                }
            }
            else
            {
                // With pending transactions, non-administrators get no prompt and nothing happens;
                // administrators must confirm twice.
                if (((CierreViewModel)(this.BindingContext)).EsAdministrador)
                {

                    var action = await DisplayAlert("Advertencia", "Existen " + cnt + " transacciones pendientes por enviar.\n\r¿Desea realizar el cierre de todos modos?", "Aceptar", "Cancelar");
                    if (action == true)
                    {
                        var action2 = await DisplayAlert("Advertencia", "Este proceso vacía los datos almacenados en la terminal,¿Esta seguro de hacer cierre ? ", "Aceptar", "Cancelar");
                        if (action2 == true)
                            ((CierreViewModel)(this.BindingContext)).CierreCommand.Execute(null);
                    }
                }
            }
        }

        private void TransaccionesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Pending items reload on every appearance, so the count checked in OnBtnCerrar reflects
        /// the latest visit.
        /// </summary>
        protected override void OnAppearing()
        {
            ((CierreViewModel)(this.BindingContext)).CargarPendientes();
            base.OnAppearing();
        }
	}
}
