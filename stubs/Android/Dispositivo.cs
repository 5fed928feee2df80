// Stand-in for the Android device: one folder (OBVEVIK_DISPOSITIVO, default ./dispositivo) holds the app's personal folder,
// the Android ID, the Android version (sdk), the Bluetooth pairing list, the last GPS position and what each printer received.
using System;
using System.IO;

namespace Android.Runtime
{
    public static class Dispositivo
    {
        public static string Carpeta
        {
            get
            {
                var ruta = Environment.GetEnvironmentVariable("OBVEVIK_DISPOSITIVO");
                if (string.IsNullOrEmpty(ruta)) ruta = Path.Combine(Environment.CurrentDirectory, "dispositivo");
                Directory.CreateDirectory(ruta);
                return Path.GetFullPath(ruta);
            }
        }

        public static string Archivo(params string[] partes)
        {
            var ruta = Path.Combine(Carpeta, Path.Combine(partes));
            Directory.CreateDirectory(Path.GetDirectoryName(ruta));
            return ruta;
        }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string LocationHardware = "android.permission.LOCATION_HARDWARE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string BluetoothAdvertise = "android.permission.BLUETOOTH_ADVERTISE";
        }
    }
}

namespace Android.OS
{
    public class Bundle { }

    public enum BuildVersionCodes { Lollipop = 21, M = 23, O = 26, Q = 29, S = 31, Tiramisu = 33 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>La versión de Android del dispositivo: su archivo sdk, o 31.</summary>
            public static BuildVersionCodes SdkInt
            {
                get
                {
                    var ruta = Android.Runtime.Dispositivo.Archivo("sdk");
                    return File.Exists(ruta) ? (BuildVersionCodes)int.Parse(File.ReadAllText(ruta).Trim()) : BuildVersionCodes.S;
                }
            }
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        /// <summary>
        /// The arguments are ignored and every color is the same default value, unlike Android,
        /// where Argb packs the four components.
        /// </summary>
        public static Color Argb(int alpha, int red, int green, int blue) => new Color();
    }
}

namespace Java.Lang
{
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public class SecurityException : Exception
    {
        public SecurityException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) { AbsolutePath = path; }
        public string AbsolutePath { get; }
    }
}

namespace Java.Util
{
    public sealed class UUID
    {
        UUID() { }
        /// <summary>
        /// The text is neither parsed nor checked, unlike Java, which throws
        /// IllegalArgumentException for a malformed UUID string.
        /// </summary>
        public static UUID FromString(string name) => new UUID();
    }
}

namespace Java.Time { static class Espacio { } }
namespace Android.Support.V4.App { static class Espacio { } }
namespace Android.Support.V4.Widget { static class Espacio { } }
