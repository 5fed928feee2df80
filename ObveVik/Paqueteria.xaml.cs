/*
 * Code-behind for a package page whose state lives in a PaqueteriaViewModel set as its binding
 * context. Each time the page appears it refreshes the view model. It first clears the view
 * model's values only when the shared Liquidador flag shows no paquetería invoice has started, and
 * then sets that flag. Tapping a list item offers delete or clear, which run on a background task.
 * Pickers copy their selection into an entry or the view model, and two weight entries are capped
 * at 5000.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Paqueteria
    {
        /// <summary>
        /// One instance is built when the class is first used, but the constructor is public, so
        /// more can be created.
        /// </summary>
        public static readonly Paqueteria Instancia = new Paqueteria();

        public Paqueteria()
        {
            InitializeComponent();
            BindingContext = new PaqueteriaViewModel();
            PaquetesListView.ItemTemplate = new DataTemplate(typeof(PaqueteCell));
        }

        async void PaquetesListView_ItemTappedAsync(object sender, ItemTappedEventArgs e)
        {
            // Eliminar is passed as the cancel button and Limpiar as the destruction button. A
            // dismissed sheet returns null, which becomes an empty string so Contains doesn't
            // throw and neither branch runs.
            var action = await DisplayActionSheet("Acción", "Eliminar", "Limpiar") ?? string.Empty;
            if(action.Contains("Eliminar"))
            {                    
                new System.Threading.Tasks.Task(() => ((PaqueteriaViewModel)this.BindingContext).EliminarPaquete((Paquetes)e.Item)).Start();
            }
            else if (action.Contains("Limpiar"))
            {
                new System.Threading.Tasks.Task(() => ((PaqueteriaViewModel)this.BindingContext).LimpiarPaquetes()).Start();
            }
        }

        private void SugerenciaContenido_SelectedIndexChanged(object sender, EventArgs e)
        {
            entContenido.Text = (string)sugerenciaContenido.SelectedItem;
        }

        private void TipodeUnidad_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ((PaqueteriaViewModel)this.BindingContext).TipodeUnidad = (string)TipodeUnidad.SelectedItem;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }
        
        protected override void OnAppearing()
        {
            if (!App.ModeloBlu.Liquidador.FacturaIniciadaPaqueteria)
            {
                App.ModeloBlu.Liquidador.FacturaIniciadaPaqueteria = true;
                ((PaqueteriaViewModel)this.BindingContext).LimpiarValores();
            }
            ((PaqueteriaViewModel)this.BindingContext).Actualizar();
            base.OnAppearing();
        }

        void OnValidateKg(object sender, TextChangedEventArgs args)
        {
            if (!string.IsNullOrEmpty(entKgVol.Text)) // Is not empty
            {
                int valor;
                if (int.TryParse(entKgVol.Text, out valor) && valor > 5000) //Limit value
                {
                    DisplayAlert("Importante!", "El Campo Peso debe ser maximo 5.000 por guia", "Ok");
                    // Setting the text raises TextChanged again, but 5000 is not above the limit,
                    // so the loop stops. Text that doesn't parse as an int, such as 12.5, is left
                    // as typed.
                    entKgVol.Text = "5000";
                }
            }
        }

        void OnValidatePeso(object sender, TextChangedEventArgs args)
        {
            if (!string.IsNullOrEmpty(entPeso.Text)) // Is not empty
            {
                int valor;
                if (int.TryParse(entPeso.Text, out valor) && valor > 5000) //Limit value
                {
                    DisplayAlert("Importante!", "El Campo Peso debe ser maximo 5.000 por guia", "Ok");
                    // Works the same way as the entKgVol check: 7200 becomes 5000 after the alert.
                    entPeso.Text = "5000";
                }
            }
        }

    }
}
