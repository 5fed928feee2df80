/*
 * Launcher activity that hosts the Xamarin.Forms app in portrait mode. OnCreate sets the tab and
 * toolbar layouts, initialises Forms, colours the status bar and requests the permission group. It
 * then waits up to about ten seconds for phone-state and storage permissions and loads App whether
 * or not they were granted. On Android 6.0 to 9 it asks once more for READ_PHONE_STATE, which
 * InfoDispositivo needs on those releases to read the IMEI.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Widget;
using ObveVik;
using Xamarin.Forms.Platform.Android;
using System.Threading.Tasks;

namespace ObveVik.Droid
{
    [Activity(Label = "Fenmebex Fletes Pagos", Icon = "@drawable/exxeico", Theme = "@style/MainTheme",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Sent together in one runtime request by GetPermissions, under request code
        /// RequestLocationId.
        /// </summary>
        readonly string[] PermissionsGroupLocation =
        {
            Manifest.Permission.ReadPhoneState,
            Manifest.Permission.LocationHardware,
            Manifest.Permission.WriteExternalStorage,
            Manifest.Permission.ReadExternalStorage,
            Manifest.Permission.BluetoothScan,
            Manifest.Permission.BluetoothConnect,
            Manifest.Permission.BluetoothAdvertise
};

        const int RequestLocationId = 0x0;

        /// <summary>
        /// Being async void, the permission wait yields to the UI thread instead of blocking it,
        /// and LoadApplication runs only after the wait ends.
        /// </summary>
        protected override async void OnCreate(Android.OS.Bundle bundle)
        {
            // These layout resources must be set before base.OnCreate so the Forms activity picks
            // them up.
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            global::Xamarin.Forms.Forms.Init(this, bundle);

            var version = Build.VERSION.SdkInt;
            ConfigurarPermisos(version);          

            int cuantos = 0;

            // cuantos only increases while a permission is still missing, so the loop makes at
            // most 10 one-second waits. From Android 13 the write-storage permission is left out
            // of the check.
            while ((ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadPhoneState) != Permission.Granted ||
                        ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) != Permission.Granted ||
                        (version < BuildVersionCodes.Tiramisu && ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) != Permission.Granted)) && cuantos++ < 10)
            {
                await Task.Delay(1000);
            }      

            LoadApplication(new App());

            // Android 6.0 a 9 (Marshmallow a Pie)
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M &&
                Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Q)
            {
                if (this.CheckSelfPermission(Android.Manifest.Permission.ReadPhoneState) != Android.Content.PM.Permission.Granted)
                {
                    RequestPermissions(new string[] { Android.Manifest.Permission.ReadPhoneState }, 1001);
                }
            }


        }

        private void ConfigurarPermisos(BuildVersionCodes versionSDK)
        {
            // Setting the status bar colour needs API 21 and runtime permission requests need API
            // 23, so older devices skip these steps.
            if (versionSDK >= BuildVersionCodes.Lollipop)
            {
                //viiewtop colores de fondo del dispositivo
                Window.SetStatusBarColor(Android.Graphics.Color.Argb(255, 0, 51, 102));
                if (versionSDK >= BuildVersionCodes.M) GetPermissions();

            }
          
        }

     
        public void GetPermissions()
        {
            RequestPermissions(PermissionsGroupLocation, RequestLocationId);
        }
      
    }
}
