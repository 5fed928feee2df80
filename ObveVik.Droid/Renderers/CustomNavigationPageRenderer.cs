/*
 * Replaces the stock Android renderer for every NavigationPage so the toolbar back arrow passes
 * through page-specific checks before navigating back. Each layout pass looks up the activity
 * toolbar and hooks its click handler. The handler may ask the user to confirm, then hands a
 * BackButtonPressedEventArgs to Continuar, which sends the back press only while Handled stays
 * false.
 */
using Android.App;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;
using DroidApp = Android.App.Application;
using Android.Support.V7.App;
using ObveVik.Droid.Renderers;
using Android.Support.V7.Widget;

[assembly: ExportRenderer(typeof(NavigationPage), typeof(CustomNavigationPageRenderer))]
namespace ObveVik.Droid.Renderers
{
    public class CustomNavigationPageRenderer : NavigationPageRenderer
    {
        readonly AppCompatActivity _activity;
        private Android.Support.V7.Widget.Toolbar _toolbar;

        public CustomNavigationPageRenderer() : base()
        {
            _activity = this.Context as Xamarin.Forms.Platform.Android.FormsAppCompatActivity;
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Runs before the base layout on every pass, so the handler is attached once the
            // toolbar can be found.
            SetCustomBackButton();
            base.OnLayout(changed, l, t, r, b);
        }

        void SetCustomBackButton()
        {
            _toolbar = _activity.FindViewById<Toolbar>(Resource.Id.toolbar);
            // Removing before adding keeps a single subscription even though this runs on every
            // layout pass.
            _toolbar.NavigationClick -= Toolbar_NavigationClick;
            _toolbar.NavigationClick += Toolbar_NavigationClick;
        }

        void Toolbar_NavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
        {
            BackButtonPressedEventArgs arg = new BackButtonPressedEventArgs { Handled = false };
            if (Element.CurrentPage is Liquidacion)
            {
                // The continuation runs only if the alert completes, and on the current
                // synchronization context, so the view-model calls and navigation stay on the UI
                // thread. Both answers set Handled to true, so no extra back press follows;
                // Aceptar also clears the view model and calls its Salir.
                Element.CurrentPage.DisplayAlert("Advertencia", "¿Desea salir de la Liquidación? si continua perdera todos los datos", "Aceptar", "Cancelar").ContinueWith(t =>
                {
                    if (t.Result)
                    {
                        arg = new BackButtonPressedEventArgs { Handled = true };
                        ((LiquidacionViewModel)Element.CurrentPage.BindingContext).Limpiar();
                        ((LiquidacionViewModel)Element.CurrentPage.BindingContext).Salir();
                    }
                    else arg = new BackButtonPressedEventArgs { Handled = true };
                    Continuar(arg);
                }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
            else if (Element.CurrentPage is ResumenPagos)
            {
                ((ResumenPagosViewModel)Element.CurrentPage.BindingContext).OcultarRango();
                ((ResumenPagosViewModel)Element.CurrentPage.BindingContext).OcultarMensaje();
                // Handled is still false here, so the page pops unless the view model's OnBack
                // changes it.
                Continuar(arg);
            }
            else if (Element.CurrentPage is Menu)
            {
                Element.CurrentPage.DisplayAlert("Advertencia", "¿Desea salir de la App?", "Aceptar", "Cancelar").ContinueWith(t =>
                {
                    // Aceptar leaves Handled false, so Continuar sends the back press; Cancelar
                    // blocks it.
                    if (t.Result) arg = new BackButtonPressedEventArgs { Handled = false };
                    else arg = new BackButtonPressedEventArgs { Handled = true };
                    Continuar(arg);
                }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
            else Continuar(arg);
        }

        void Continuar(BackButtonPressedEventArgs parameter)
        {
            // The view model sees the arguments first and can set Handled to stop the back
            // navigation.
            if (Element.CurrentPage.BindingContext is Interfaces.IControlNavegacion model) model.OnBack(parameter);
            if (parameter.Handled == false)
            {
                Element.SendBackButtonPressed();
            }
        }
    }
}
