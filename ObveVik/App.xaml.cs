/*
 * Starts the app by building the shared model, calling ConfiguracionExistente on its Impresor,
 * then opening the login page inside a CustomNavigationPage.
 */
using ObveVik.Customizados;
using Xamarin.Forms;

namespace ObveVik
{
    public partial class App : Application
    {
        /// <summary>
        /// El modelo de la aplicación.
        /// </summary>
        public static MainModelo ModeloBlu { get; private set; }

        public App()
        {
            InitializeComponent();
            ModeloBlu = new MainModelo();
            ModeloBlu.Impresor.ConfiguracionExistente();
            MainPage = new CustomNavigationPage(Login.Instancia);
        }
    }
}
