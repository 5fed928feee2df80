/*
 * Code-behind for the single costs tab of a liquidation. Each time the tab appears, it runs a
 * one-time reset per new invoice, guarded by the liquidator's FacturaIniciadaCostos flag, and then
 * refreshes the view model. The picker handlers send discounts to the view model, and payment form
 * and modality straight to the shared liquidator.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Costos : ContentPage
    {
        public static readonly Costos Instancia = new Costos();

        Costos()
        {
            InitializeComponent();
            BindingContext = new CostosViewModel();
        }

        protected override void OnAppearing()
        {
            // Liquidacion.Reiniciar clears this flag, so the reset runs only on the first
            // appearance after a restart.
            if (!App.ModeloBlu.Liquidador.FacturaIniciadaCostos)
            {
                App.ModeloBlu.Liquidador.FacturaIniciadaCostos = true;
                // An index of -1 clears the picker, so no earlier invoice's choice stays selected.
                picDescuentoFlete.SelectedIndex = -1;
                picDescuentoManejo.SelectedIndex = -1;
                picFormaPago.SelectedIndex = -1;
                picModalidad.SelectedIndex = -1;
                ((CostosViewModel)BindingContext).LimpiarValores();
            }
            ((CostosViewModel)BindingContext).Actualizar();
            base.OnAppearing();
        }

        private void OnDescuentoFlete(object sender, EventArgs e)
        {
            if (picDescuentoFlete.SelectedItem != null)
                ((CostosViewModel)BindingContext).SetDctoFlete((string)picDescuentoFlete.SelectedItem);
        }

        private void OnDescuentoManejo(object sender, EventArgs e)
        {
            if (picDescuentoManejo.SelectedItem != null)
                ((CostosViewModel)BindingContext).SetDctoManejo((string)picDescuentoManejo.SelectedItem);
        }

        private void OnFormaPago(object sender, EventArgs e)
        {
            // A cleared picker stores an empty string here, while OnModalidad stores null.
            App.ModeloBlu.Liquidador.FormadePago = (string)picFormaPago.SelectedItem ?? string.Empty;
        }

        private void OnModalidad(object sender, EventArgs e)
        {
            App.ModeloBlu.Liquidador.ModalidadDePago = (string)picModalidad.SelectedItem;
        }
    }
}
