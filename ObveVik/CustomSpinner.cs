/*
 * Activity indicator whose bindable IsInProgress property copies every change into IsRunning, so
 * binding that one property starts and stops the spinner.
 */
using Xamarin.Forms;

namespace ObveVik
{
    public class CustomSpinner : ActivityIndicator
    {
        public static readonly BindableProperty IsInProgressProperty =
            BindableProperty.Create("IsInProgress", typeof(bool), typeof(CustomSpinner), false,
                propertyChanged: (b, o, n) => ((CustomSpinner)b).IsRunning = (bool)n);

        public bool IsInProgress
        {
            get { return (bool)GetValue(IsInProgressProperty); }
            set { SetValue(IsInProgressProperty, value); }
        }
    }
}
