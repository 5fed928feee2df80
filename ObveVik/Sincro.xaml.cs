/*
 * A single shared sync page, created once through its private constructor and bound to a
 * SincroViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Sincro : ContentPage
    {
        public static readonly Sincro Instancia = new Sincro();

        Sincro()
        {
            InitializeComponent();
            BindingContext = new SincroViewModel();
        }
    }
}
