/*
 * Android implementation of ICloseApplication, registered with Xamarin.Forms DependencyService. It
 * closes the app by finishing the current Forms activity and the activities below it that share
 * its affinity.
 */
using Android.App;
using ObveVik.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(ObveVik.Droid.CloseManager))]

namespace ObveVik.Droid
{
    public class CloseManager : ICloseApplication
    {
        #region close fuctional
        [System.Obsolete]
        public void CloseApplication()
        {
            var activity = (Activity)Forms.Context;
            activity.FinishAffinity();
        }
        #endregion close fuctional
    }
}
