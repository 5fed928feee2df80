/*
 * Code-behind for a page that collects a recipient's details and a destination city, with all data
 * state held in a DestinatarioViewModel. The constructor chains the entries' Completed events so
 * that finishing one field moves focus to the next. Pickers and a saved-recipient picker copy
 * values into the fields, and address buttons append fixed abbreviations to the address. A
 * collapsible city list is filtered through the view model as search text changes, and a chosen
 * city goes to PonerCiudad. OnAppearing resets the view model only while a flag on
 * App.ModeloBlu.Liquidador is false, and refreshes it on every appearance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using XLabs.Forms.Controls;
using System.Diagnostics;
using System.Threading.Tasks;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Destinatario : ContentPage
    {
        public Destinatario()
        {
            InitializeComponent();
            // Every handler below casts BindingContext back to DestinatarioViewModel, so assigning
            // a context of another type would make those casts throw.
            BindingContext = new DestinatarioViewModel();

            // Focus order is entDestinatario, entNit, txtDireccion, txtCelular, txtEmail, entObs,
            // entAnexo; entAnexo has no Completed handler, so the chain stops there.
            entDestinatario.Completed += (sender, e) =>
            {
                entNit.Focus();
            };
            entNit.Completed += (sender, e) =>
            {
                txtDireccion.Focus();
            };
            txtDireccion.Completed += (sender, e) =>
            {
                txtCelular.Focus();
            };
            txtCelular.Completed += (sender, e) =>
            {
                txtEmail.Focus();
            };
            txtEmail.Completed += (sender, e) =>
            {
                entObs.Focus();
            };
            entObs.Completed += (sender, e) =>
            {
                entAnexo.Focus();
            };
            
        }
        

        /// <summary>
        /// A single shared page is created on first use of the class; each construction makes its
        /// own view model, so other instances do not share this one's state.
        /// </summary>
        public static readonly Destinatario Instancia = new Destinatario();

        void OnBtnAgregarTexto(object sender, EventArgs args)
        {
            // Appends the pressed button's caption with a space on each side; for example, "Cll
            // 10" and a button reading "#" give "Cll 10 # ".
            txtDireccion.Text = txtDireccion.Text + " " + ((Button)sender).Text + " ";
        }

        void OnBtnSetAnexo(object sender, EventArgs args)
        {
            entAnexo.Text = ((Picker)sender).SelectedItem.ToString();
        }
        void OnBtnSetObs(object sender, EventArgs args)
        {
            entObs.Text = ((Picker)sender).SelectedItem.ToString();
        }

        private async void picCiudadDestino_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The lambda runs on a thread-pool thread and reads the picker's SelectedItem
                // there. Awaiting the task rethrows any exception from PonerCiudad into the catch,
                // which only writes it to debug output.
                Task task = new Task(() => ((DestinatarioViewModel)this.BindingContext).PonerCiudad((OrigenDestino)((Picker)sender).SelectedItem));
                task.Start();
                await task;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }

        }

        private void picDestinatarios_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The `as` cast yields null when the selection is cleared or the item is another type,
            // and then the fields are left unchanged.
            Destinatarios sel = ((Picker)sender)?.SelectedItem as Destinatarios;
            if (sel != null)
            {
                entDestinatario.Text = sel.Nombre;
                txtDireccion.Text = sel.Direccion;
                txtCelular.Text = sel.Celular;
            
            }
        }

        private void CiudadesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((DestinatarioViewModel)this.BindingContext).PonerCiudad((OrigenDestino)e.Item);
            // Hides the list once a city is chosen; the label shows " - " while the list is
            // visible and " + " while it is hidden.
            LasCiudades.IsVisible = false;
            LabelCiudadMasMenos.Text = LasCiudades.IsVisible ? " - " : " + ";
        }

        void OnSearch(object sender, TextChangedEventArgs args)
        {
            ((DestinatarioViewModel)this.BindingContext).Filtrar(args.NewTextValue);
        }

        protected override void OnAppearing()
        {
            // Clears the search text, list selection and view model values only when the flag is
            // false, then sets it, so later appearances skip the reset while the flag stays true.
            if (!App.ModeloBlu.Liquidador.FacturaIniciadaDestinatario)
            {
                App.ModeloBlu.Liquidador.FacturaIniciadaDestinatario = true;
                barraBusquedaCiudades.Text = string.Empty;
                CiudadesListView.SelectedItem = null;
                ((DestinatarioViewModel)this.BindingContext).LimpiarValores();
            }
            ((DestinatarioViewModel)this.BindingContext).Actualizar();
            base.OnAppearing();
        }

        private void barraBusquedaCiudades_Focused(object sender, FocusEventArgs e)
        {
            // Focusing the search bar opens the list and unfocusing closes it, so the list is
            // visible only while searching, unless the header tap toggles it.
            LasCiudades.IsVisible = true;
            LabelCiudadMasMenos.Text = LasCiudades.IsVisible ? " - " : " + ";
        }

        private void barraBusquedaCiudades_Unfocused(object sender, FocusEventArgs e)
        {
            LasCiudades.IsVisible = false;
            LabelCiudadMasMenos.Text = LasCiudades.IsVisible ? " - " : " + ";
        }

        private void btnCr_Clicked(object sender, EventArgs e)
        {
            // Inserting at Text.Length appends to the end; focus and a cursor at the new end let
            // typing continue after the abbreviation, e.g. "Cr 5" becomes "Cr 5 # " after the #
            // button.
            txtDireccion.Text = txtDireccion.Text.Insert(txtDireccion.Text.Length, " Cr ");
            txtDireccion.Focus();
            txtDireccion.CursorPosition = txtDireccion.Text.Length;
        }

        private void btnCll_Clicked(object sender, EventArgs e)
        {
            txtDireccion.Text = txtDireccion.Text.Insert(txtDireccion.Text.Length, " Cll ");
            txtDireccion.Focus();
            txtDireccion.CursorPosition = txtDireccion.Text.Length;
        }

        private void btnGuion_Clicked(object sender, EventArgs e)
        {
            txtDireccion.Text = txtDireccion.Text.Insert(txtDireccion.Text.Length, " - ");
            txtDireccion.Focus();
            txtDireccion.CursorPosition = txtDireccion.Text.Length;
        }

        private void btnNo_Clicked(object sender, EventArgs e)
        {
            txtDireccion.Text = txtDireccion.Text.Insert(txtDireccion.Text.Length, " # ");
            txtDireccion.Focus();
            txtDireccion.CursorPosition = txtDireccion.Text.Length;

        }

        private void btnAv_Clicked(object sender, EventArgs e)
        {
            txtDireccion.Text = txtDireccion.Text.Insert(txtDireccion.Text.Length, " Av ");
            txtDireccion.Focus();
            txtDireccion.CursorPosition = txtDireccion.Text.Length;

        }

        private void btnTr_Clicked(object sender, EventArgs e)
        {
            txtDireccion.Text = txtDireccion.Text.Insert(txtDireccion.Text.Length, " Tr ");
            txtDireccion.Focus();
            txtDireccion.CursorPosition = txtDireccion.Text.Length;

        }

        private void btnInt_Clicked(object sender, EventArgs e)
        {
            txtDireccion.Text = txtDireccion.Text.Insert(txtDireccion.Text.Length, " Int ");
            txtDireccion.Focus();
            txtDireccion.CursorPosition = txtDireccion.Text.Length;

        }

        private void btnApto_Clicked(object sender, EventArgs e)
        {
            txtDireccion.Text = txtDireccion.Text.Insert(txtDireccion.Text.Length, " Apto ");
            txtDireccion.Focus();
            txtDireccion.CursorPosition = txtDireccion.Text.Length;

        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Tapping the header toggles the list and keeps the " + " / " - " marker in step with
            // its visibility.
            LasCiudades.IsVisible = !LasCiudades.IsVisible;
            LabelCiudadMasMenos.Text = LasCiudades.IsVisible ? " - " : " + ";
        }
    }
}
