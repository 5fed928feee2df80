/*
 * Code-behind for the sender page, bound to a RemitenteViewModel. Each time the page appears, the
 * view model reloads cities and raises a change for every field. The search text and the FE flag
 * are cleared only when the shared liquidator flag FacturaIniciadaRemitente is still false, and
 * the page then sets that flag. Typed search text filters the origin-city list through the view
 * model, and tapping a city makes it the origin and collapses the list. A row of buttons appends
 * street-address abbreviations to the sender address entry.
 */
using System;
using Xamarin.Forms;

namespace ObveVik
{
    public partial class Remitente
    {
        private Label facElect, lblTituloCliente, lblCliente, txtCliente, lblNit, txtNit, lblContacto, txtContacto, lblDireccion, txtDireccion,
            lblTelefono, txtTelefono, lblCelular, txtCelular, lblEmail, txtEmail, lblRemitente, lblNombreRemitente, lblCedulaRemitente,
            lblDireccionRemitente, lblTelefonoRemitente, lblEmailRemitente;
        private Frame frmRemitente, frmCorretaje, lblMensaje;
        private XLabs.Forms.Controls.CheckBox CheckFE;
        private Button btnVer, btnCr, btnCll, btnGuion, btnNo, btnAv, btnTr, btnInt, btnApto;
        private StackLayout LasCiudadesOrigen;
        private SearchBar barraBusquedaCiudadesOrigen;
        private ListView CiudadesOrigenListView;
        private Entry entNombreRemitente, entCedulaRemitente, dirRem, entTelefonoRemitente, entEmailRemitente;

        public Remitente()
        {
            InitializeComponent();
            BindingContext = new RemitenteViewModel();
            // The template is set in code, so every city row is built by CiudadesCell.
            CiudadesOrigenListView.ItemTemplate = new DataTemplate(typeof(CiudadesCell));
        }

        protected override void OnAppearing()
        {
            // The flag lives on the shared App.ModeloBlu, so this reset runs once and later
            // appearances skip it until the flag is false again. Actualizar still runs on every
            // appearance, before the base call.
            if (!App.ModeloBlu.Liquidador.FacturaIniciadaRemitente)
            {
                App.ModeloBlu.Liquidador.FacturaIniciadaRemitente = true;
                // Clears the previous search text before the values are reset.
                barraBusquedaCiudadesOrigen.Text = string.Empty;
                ((RemitenteViewModel)BindingContext).LimpiarValores();
            }
            ((RemitenteViewModel)BindingContext).Actualizar();
            base.OnAppearing();
        }

        private void btnVer_Clicked(object sender, EventArgs e)
        {
            // The button text mirrors the list state: "-" while the city list is open and "+"
            // while it is collapsed.
            LasCiudadesOrigen.IsVisible = !LasCiudadesOrigen.IsVisible;
            btnVer.Text = LasCiudadesOrigen.IsVisible ? "-" : "+";
        }

        /// <summary>
        /// Each text change re-filters the full cached city list, not the last result, so deleting
        /// characters brings cities back.
        /// </summary>
        void OnSearch(object sender, TextChangedEventArgs args)
        {
            ((RemitenteViewModel)BindingContext).Filtrar(args.NewTextValue);
        }

        /// <summary>
        /// The tapped item is cast straight to Ciudades, so the list must hold only that type.
        /// Afterwards the list is closed as if the toggle had been pressed.
        /// </summary>
        private void CiudadesOrigenListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((RemitenteViewModel)BindingContext).SetCiudadOrigen((Ciudades)e.Item);
            LasCiudadesOrigen.IsVisible = false;
            btnVer.Text = "+";
        }

        private void AgregarDireccion(string texto)
        {
            // A null Text is treated as empty so the first abbreviation does not throw. For
            // example, empty plus " Cr " gives " Cr ", and then " # " gives " Cr  # ", with two
            // spaces between the pieces.
            dirRem.Text = (dirRem.Text ?? string.Empty) + texto;
            // Focus comes first, then the cursor moves to the end, so the user keeps typing after
            // the inserted piece.
            dirRem.Focus();
            dirRem.CursorPosition = dirRem.Text.Length;
        }

        private void btnCr_Clicked(object sender, EventArgs e) => AgregarDireccion(" Cr ");
        private void btnCll_Clicked(object sender, EventArgs e) => AgregarDireccion(" Cll ");
        private void btnGuion_Clicked(object sender, EventArgs e) => AgregarDireccion(" - ");
        private void btnNo_Clicked(object sender, EventArgs e) => AgregarDireccion(" # ");
        private void btnAv_Clicked(object sender, EventArgs e) => AgregarDireccion(" Av ");
        private void btnTr_Clicked(object sender, EventArgs e) => AgregarDireccion(" Tr ");
        private void btnInt_Clicked(object sender, EventArgs e) => AgregarDireccion(" Int ");
        private void btnApto_Clicked(object sender, EventArgs e) => AgregarDireccion(" Apto ");
    }
}
