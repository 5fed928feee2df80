/*
 * Shows short or long Android toasts through the application context as the IMensaje
 * implementation. Every constructed instance, including the static Instancia, also registers the
 * type with DependencyService.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

[assembly: Xamarin.Forms.Dependency(typeof(ObveVik.Droid.MensajeAndroid))]

namespace ObveVik.Droid
{
    public class MensajeAndroid : IMensaje
    {
       public static readonly MensajeAndroid Instancia = new MensajeAndroid();
      /// <summary>
      /// Registration runs on each construction, so it repeats for every new instance.
      /// </summary>
      public MensajeAndroid() => Xamarin.Forms.DependencyService.Register<MensajeAndroid>();
        public void AlertaCorta(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
        }

        public void AlertaLarga(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }
    }
}
