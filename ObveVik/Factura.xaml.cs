/*
 * Invoice preview page, created once. Each time it appears, it loads remission content if the
 * current record has FE set and invoice content otherwise, then refreshes every binding.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class Factura : ContentPage
	{
		public static readonly Factura Instancia = new Factura();

		private Factura()
		{
			InitializeComponent ();
			BindingContext = new FacturaViewModel();
		}

		protected override void OnAppearing()
		{
			var modelo = App.ModeloBlu.ModeloFac;
			if (modelo.GetFacturaActual().FE) modelo.GetContenidoRemisionActual();
			else modelo.GetContenidoFacturaActual();
			((FacturaViewModel)BindingContext).OnPropertyChanged(null);
			base.OnAppearing();
		}
	}
}
