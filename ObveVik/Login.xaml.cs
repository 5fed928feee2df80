/*
 * Shared login page bound to a LoginViewModel: each time it appears it makes sure a device id is
 * loaded and lets the view model refresh its device and URL state, and logging in runs the view
 * model's command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        /// <summary>
        /// The constructor is private, so this is the only instance, and its view model lives
        /// across appearances.
        /// </summary>
        public static readonly Login Instancia = new Login();

        Login()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new LoginViewModel();

            txtUsuario.Completed += (s, e) => txtClave.Focus();
            // Enter in the password field takes the same path as the button, including the device
            // id check.
            txtClave.Completed += (s, e) => Button_Clicked(s, e);

        }


        protected override async void OnAppearing()
        {
            string IdDispositivoBD = App.ModeloBlu.Acceso.GetIdMaquinaBD();

            if (string.IsNullOrEmpty(IdDispositivoBD))
            {
                await App.ModeloBlu.GetDeviceIdAsync();
            }

            App.ModeloBlu.IdDispositivoBD = IdDispositivoBD;

            ((LoginViewModel)BindingContext).GetIDevice();
            ((LoginViewModel)BindingContext).RevisarRutaUrl();

            base.OnAppearing();
        }


        async void Button_Clicked(object sender, System.EventArgs e)
        {
            // When the view model has no device id yet, request one before running the login
            // command.
            if (string.IsNullOrWhiteSpace(((LoginViewModel)BindingContext).IdDispositivo))
            {
                await App.ModeloBlu.GetDeviceIdAsync();
                Lbl_Imei.Text = ((LoginViewModel)BindingContext).IdDispositivo;
            }

            var vm = BindingContext as LoginViewModel;

            if (vm != null && vm.LoginCommand.CanExecute(null))
            {
                vm.LoginCommand.Execute(null);
            }
        }


        public void Actualizar()
        {
            ((LoginViewModel)BindingContext).Actualizar();
        }
    }
}
