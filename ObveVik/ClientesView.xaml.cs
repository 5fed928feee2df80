/*
 * Shows the client list page as one shared instance. It reloads clients through a
 * ClientesViewModel each time it appears and filters them as the search text changes. On a tap it
 * either records the client and opens the shared Liquidacion page, or warns that the account is
 * suspended. All list data lives in the view model set as BindingContext, so every handler casts
 * BindingContext back to it.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientesView : ContentPage
    {
        /// <summary>
        /// The constructor has no access modifier, so it is private, and the page is reached only
        /// through Instancia.
        /// </summary>
        ClientesView()
        {
            InitializeComponent();

            this.BindingContext = new ClientesViewModel();
            
            ClientesListView.ItemTemplate = new DataTemplate(typeof(ClientesCell));

        }
        void OnSearch(object sender, TextChangedEventArgs args) {

            (BindingContext as ClientesViewModel).Filtrar(args.NewTextValue);
        }
        
        /// <summary>
        /// A tapped client whose HabilitadoCartera is false gets only the warning. Otherwise
        /// SetClienteActual runs on a pool thread, and Liquidacion is reset and pushed on the UI
        /// context only if that task ran to completion.
        /// </summary>
        async void ClientesListView_ItemTappedAsync(object sender, ItemTappedEventArgs e) {
            if ((e.Item as Clientes).HabilitadoCartera)
            {
                try
                {
                    var task = new Task(() => (BindingContext as ClientesViewModel).SetClienteActual(e.Item as Clientes));
                    task.Start();

                    // If SetClienteActual throws, await rethrows the exception here, so the
                    // continuation is skipped and the catch shows the message.
                    await task;
                    task.ContinueWith((p) =>
                    {

                        Liquidacion.Instancia.Reiniciar();
                        Navigation.PushAsync(Liquidacion.Instancia);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()).Wait();
                }
                catch (Exception exception)
                {
                    Debug.WriteLine(exception.Message);
                    Debug.WriteLine(exception.StackTrace);
                    await DisplayAlert("Aviso", exception.Message, "Ok");
                }
            }
            else
            {
                await DisplayAlert("Aviso", "La cuenta se encuentra suspendida por Cartera, comuníquese con su Asesor", "Ok");
            }
        }
        void OnBtnNvoCliente(object sender, EventArgs args) {
            Navigation.PushAsync(NvoCliente.Instancia);
        }
        protected override void OnAppearing()
        {
            
            (BindingContext as ClientesViewModel).CargarClientes();
            // CargarClientes has just reloaded the list, and GetCountClientes resets the filtered
            // list to it and returns its full size. So 42 clients show as Cantidad: 42 whatever
            // the search bar holds.
            lblcantidadClientes.Text = "Cantidad: "+((BindingContext as ClientesViewModel).GetCountClientes().ToString());
            base.OnAppearing();
        }

        public static readonly ClientesView Instancia = new ClientesView();
       private void __InitComponentRuntime()
       {
          global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::ObveVik.ClientesView));

          barraBusqueda = global::Xamarin.Forms.NameScopeExtensions.FindByName< global::Xamarin.Forms.SearchBar>(this,"barraBusqueda");
          ClientesListView = global::Xamarin.Forms.NameScopeExtensions.FindByName< global::Xamarin.Forms.ListView>(this,"ClientesListView");
          lblcantidadClientes = global::Xamarin.Forms.NameScopeExtensions.FindByName< global::Xamarin.Forms.Label>(this,"lblcantidadClientes");
       }
    }
}
