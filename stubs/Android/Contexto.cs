// Stand-in for Android's Context, Activity, Application, PackageManager, Settings, TelephonyManager and Toast.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Runtime;

namespace Android.Content
{
    public class ContentResolver { }

    public class Context
    {
        public const string TelephonyService = "phone";
        public const string LocationService = "location";
        static readonly ContentResolver _resolver = new ContentResolver();

        public ContentResolver ContentResolver => _resolver;
        public PackageManager PackageManager { get; } = new PackageManager();

        /// <summary>El paquete, leído del AndroidManifest.xml de la aplicación.</summary>
        public string PackageName => (string)PackageManager.Manifiesto?.Attribute("package");

        public Java.IO.File FilesDir
        {
            get
            {
                var ruta = Path.Combine(Dispositivo.Carpeta, "personal");
                Directory.CreateDirectory(ruta);
                return new Java.IO.File(ruta);
            }
        }

        /// <summary>Los permisos se conceden como lo haría el usuario; antes de Android 6 se conceden al instalar.</summary>
        public Permission CheckSelfPermission(string permission) =>
            Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.M || Android.App.Activity.Concedidos.Contains(permission) ? Permission.Granted : Permission.Denied;

        public object GetSystemService(string name)
        {
            if (name == TelephonyService) return new Android.Telephony.TelephonyManager();
            if (name == LocationService) return new Android.Locations.LocationManager();
            return null;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    [Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
    public enum ScreenOrientation { Portrait = 1 }
    [Flags] public enum PackageInfoFlags { }

    public class PackageInfo
    {
        public string VersionName { get; set; }
    }

    public class PackageManager
    {
        internal XElement Manifiesto
        {
            get
            {
                var ruta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AndroidManifest.xml");
                return File.Exists(ruta) ? XDocument.Load(ruta).Root : null;
            }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var android = XNamespace.Get("http://schemas.android.com/apk/res/android");
            return new PackageInfo { VersionName = (string)Manifiesto?.Attribute(android + "versionName") };
        }
    }
}

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        public static Android.Content.Context Context { get; } = new Application();
    }

    public class Window
    {
        /// <summary>
        /// Does nothing here, whereas Android recolors the status bar.
        /// </summary>
        public void SetStatusBarColor(Android.Graphics.Color color) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        internal static readonly HashSet<string> Concedidos = new HashSet<string>();
        readonly Dictionary<int, Android.Views.View> _vistas = new Dictionary<int, Android.Views.View>();

        public Window Window { get; } = new Window();
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        internal void Crear(Android.OS.Bundle estado) => OnCreate(estado);

        /// <summary>El usuario concede los permisos que se le piden (API 23 en adelante); desde Android 13 nunca el de escribir en el almacenamiento.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var sdk = Android.OS.Build.VERSION.SdkInt;
            if (sdk < Android.OS.BuildVersionCodes.M) throw new Java.Lang.Exception("No method with name='requestPermissions' in API " + (int)sdk);
            // Permissions are granted at once, with no dialog and no OnRequestPermissionsResult
            // call. Android instead asks the user and reports the answer through that callback.
            lock (Concedidos) foreach (var p in permissions) if (sdk < Android.OS.BuildVersionCodes.Tiramisu || p != Android.Manifest.Permission.WriteExternalStorage) Concedidos.Add(p);
        }

        public void FinishAffinity() { IsFinishing = true; }
        /// <summary>
        /// Only IsFinishing is set here, whereas Android then also pauses, stops and destroys the
        /// activity.
        /// </summary>
        public void Finish() { IsFinishing = true; }

        public T FindViewById<T>(int id) where T : Android.Views.View => _vistas.TryGetValue(id, out var v) ? (T)v : null;

        /// <summary>Infla un layout de la aplicación y registra sus vistas por id.</summary>
        public Android.Views.View Inflar(int layoutId)
        {
            var vista = Android.Views.LayoutInflater.Inflar(GetType().Assembly, layoutId, this);
            // Only the layout's root is registered, so FindViewById cannot find its child views,
            // unlike Android, which searches the whole view tree.
            if (vista != null && vista.Id != 0) _vistas[vista.Id] = vista;
            return vista;
        }
    }

    /// <summary>Lo que el sistema hace para arrancar una actividad.</summary>
    public static class Instrumentation
    {
        public static void CallActivityOnCreate(Activity activity, Android.OS.Bundle icicle) => activity.Crear(icicle);
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>El ANDROID_ID del dispositivo, guardado en su carpeta.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                var ruta = Dispositivo.Archivo(name);
                if (!File.Exists(ruta)) File.WriteAllText(ruta, Guid.NewGuid().ToString("N").Substring(0, 16));
                return File.ReadAllText(ruta).Trim();
            }
        }
    }
}

namespace Android.Telephony
{
    public class TelephonyManager
    {
        /// <summary>
        /// Throws at every SDK level here. Android refuses the IMEI to ordinary apps only from API
        /// 29; earlier, an app granted READ_PHONE_STATE gets it.
        /// </summary>
        public string GetImei(int slotIndex) => throw new Java.Lang.SecurityException("getImei: The user does not meet the requirements to access device identifiers.");
        public string DeviceId => GetImei(0);
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        /// <summary>Los mensajes mostrados que la pantalla aún no ha impreso.</summary>
        public static readonly ConcurrentQueue<string> Mostrados = new ConcurrentQueue<string>();
        readonly string _texto;
        Toast(string texto) { _texto = texto; }
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);
        /// <summary>
        /// Queues the text instead of drawing it, and the duration is ignored.
        /// </summary>
        public void Show() => Mostrados.Enqueue(_texto);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Android.Content.Context context, string permission) => context.CheckSelfPermission(permission);
    }
}
