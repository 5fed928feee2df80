/*
 * Tabbed page, created once, that holds the four liquidation tabs: sender, parcel, recipient and
 * costs. Reiniciar starts a new liquidation by clearing each tab's started flag on the liquidator
 * and returning to the first tab.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Liquidacion : TabbedPage
    {
        public static readonly Liquidacion Instancia = new Liquidacion();

        Liquidacion()
        {
            InitializeComponent();
            BindingContext = new LiquidacionViewModel();
            Children.Add(Remitente.Instancia);
            Children.Add(Paqueteria.Instancia);
            Children.Add(Destinatario.Instancia);
            Children.Add(Costos.Instancia);
        }

        /// <summary>
        /// Inicia una nueva liquidación: cada pestaña se limpia al aparecer.
        /// </summary>
        public void Reiniciar()
        {
            var liquidador = App.ModeloBlu.Liquidador;
            // A tab resets its fields on its next OnAppearing when its flag is false, as Costos
            // does.
            liquidador.FacturaIniciadaRemitente = false;
            liquidador.FacturaIniciadaPaqueteria = false;
            liquidador.FacturaIniciadaDestinatario = false;
            liquidador.FacturaIniciadaCostos = false;
            CurrentPage = Children[0];
        }
    }
}
