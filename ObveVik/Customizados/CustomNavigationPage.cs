/*
 * Navigation page that wraps a root page and leaves back-button handling to the base
 * NavigationPage.
 */
using Xamarin.Forms;
using XLabs.Forms;
using XLabs.Forms.Controls;

namespace ObveVik.Customizados
{
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage(Page page) : base(page)
        {
            
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }
}
