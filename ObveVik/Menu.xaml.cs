/*
 * Serves a menu page as one shared instance whose button handlers fade in their own label over 100
 * ms, then push another page's shared instance onto the navigation stack. Errors in these steps
 * are only written to debug output. On every appearance the page asks its view model to load the
 * role.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class Menu : global::Xamarin.Forms.ContentPage
	{
		/// <summary>
		/// With the private constructor, every navigation reuses this one page and its view model.
		/// </summary>
		public static readonly Menu Instancia = new Menu();
		
		private Menu ()
		{
			InitializeComponent ();
			NavigationPage.SetHasNavigationBar (this, true);
			BindingContext = new MenuViewModel ();
		}
		
		private async void OnBtnClientesAsync (object sender, System.EventArgs args)
		{
			try {
				// Resetting opacity to zero makes the fade restart from invisible on each tap.
				LClientes.Opacity = 0;
				await LClientes.FadeTo (1, 100);
				await Navigation.PushAsync (ClientesView.Instancia);
			} catch (Exception e) {
				System.Diagnostics.Debug.WriteLine("Error: " + e.Message);
			}
		}
		
		private async void OnBtnSincronizarAsync (object sender, System.EventArgs args)
		{
			try {
				LSincro.Opacity = 0;
				await LSincro.FadeTo (1, 100);
				await Navigation.PushAsync (Sincro.Instancia);
			} catch (Exception e) {
				System.Diagnostics.Debug.WriteLine("Error: " + e.Message);
			}
		}
		
		private async void OnBtnResumenAsync (object sender, System.EventArgs args)
		{
			try {
				LResumen.Opacity = 0;
				await LResumen.FadeTo (1, 100);
				await Navigation.PushAsync (ResumenPagos.Instancia);
			} catch (Exception e) {
				System.Diagnostics.Debug.WriteLine("Error: " + e.Message);
			}
		}
		
		private async void OnBtnCierreAsync (object sender, System.EventArgs args)
		{
			try {
				LCierre.Opacity = 0;
				await LCierre.FadeTo (1, 100);
				await Navigation.PushAsync (Cierre.Instancia);
			} catch (Exception e) {
				System.Diagnostics.Debug.WriteLine("Error: " + e.Message);
			}
		}
		
		private async void OnBtnToolsAsync (object sender, System.EventArgs args)
		{
			try {
				LTools.Opacity = 0;
				await LTools.FadeTo (1, 100);
				await Navigation.PushAsync (Tools.Instancia);
			} catch (Exception e) {
				System.Diagnostics.Debug.WriteLine("Error: " + e.Message);
			}
		}
		
		protected override void OnAppearing ()
		{
			((MenuViewModel)BindingContext).GetRol ();
			base.OnAppearing ();
		}
	}
}
