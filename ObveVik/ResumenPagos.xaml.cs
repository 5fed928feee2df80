/*
 * A single shared page that lists invoices. Each appearance reloads them, the search box filters
 * them through the view model, and tapping one opens a menu to reprint the invoice, reprint its
 * labels, or open it on the shared Factura page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResumenPagos : ContentPage
    {
        /// <summary>
        /// The private constructor and this static instance mean one page and one view model are
        /// reused on every visit.
        /// </summary>
        public static readonly ResumenPagos Instancia = new ResumenPagos();

        ResumenPagos()
        {
            InitializeComponent();
            BindingContext = new ResumenPagosViewModel();
            FacturasListView.ItemTemplate = new DataTemplate(typeof(FacturaCell));
        }

        void OnSearch(object sender, TextChangedEventArgs args)
        {
            ((ResumenPagosViewModel)BindingContext).Filtrar(args.NewTextValue);
        }

        async void FacturasListView_ItemTappedAsync(object sender, ItemTappedEventArgs e)
        {
            var vm = (ResumenPagosViewModel)BindingContext;
            var factura = (Facturas)e.Item;
            // Any other answer, including Cancelar or dismissing the sheet, matches no branch and
            // does nothing.
            var accion = await DisplayActionSheet("Factura " + factura.IdFactura, "Cancelar", null, "Reimprimir factura", "Reimprimir etiquetas", "Ver factura");
            if (accion == "Reimprimir factura")
            {
                vm.ImprimirFactura(factura);
                vm.MostrarMensaje();
            }
            else if (accion == "Reimprimir etiquetas")
            {
                vm.SetFacturaSeleccionada(factura);
            }
            else if (accion == "Ver factura")
            {
                vm.SetVerFacturaSeleccionada(factura);
                await Navigation.PushAsync(Factura.Instancia);
            }
        }

        protected override void OnAppearing()
        {
            ((ResumenPagosViewModel)BindingContext).CargarFacturas();
            base.OnAppearing();
        }
    }
}
