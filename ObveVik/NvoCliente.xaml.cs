/*
 * Code-behind for a page that collects a new client's city, passing all its logic to a view model
 * held in BindingContext. Cities are reloaded whenever the page appears, search text filters them,
 * and a tapped city is handed to the view model. Focus events show or hide the city list and clear
 * the view model's message.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NvoCliente : ContentPage
    {
        /// <summary>
        /// One shared page, built on first use of the class, so the view model set in the
        /// constructor keeps its state between visits.
        /// </summary>
        public static readonly NvoCliente Instancia = new NvoCliente();
        NvoCliente()
        {
            InitializeComponent();
            BindingContext = new NvoClienteViewModel();
            // This runs after InitializeComponent, so it replaces any item template the XAML
            // declared.
            CiudadesListView.ItemTemplate = new DataTemplate(typeof(CiudadesCell));
        }

        void CiudadesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((NvoClienteViewModel)BindingContext).SetCiudad((Ciudades)e.Item);            
        }

        void OnSearch(object sender, TextChangedEventArgs args)
        {
            ((NvoClienteViewModel)this.BindingContext).Filtrar(args.NewTextValue);            
        }

        protected override void OnAppearing()
        {
            ((NvoClienteViewModel)BindingContext).CargarCiudades();
            base.OnAppearing();
        }

        private void control_Focused(object sender, FocusEventArgs e)
        {
            // The city list appears while the control has focus.
            LasCiudades.IsVisible = true;
            ((NvoClienteViewModel)(BindingContext)).LimpiarMensaje();
        }

        private void barraBusquedaCiudades_Unfocused(object sender, FocusEventArgs e)
        {
            // Leaving the search bar hides the list again.
            LasCiudades.IsVisible = false;
            ((NvoClienteViewModel)(BindingContext)).LimpiarMensaje();
        }
    }
}
