using System.IO;
using ObveVik.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(ObveVik.Droid.GestionIdAndroid))]

namespace ObveVik.Droid
{
    /// <summary>
    /// Guarda el Id generado del dispositivo en la carpeta privada de la aplicación.
    /// </summary>
    public class GestionIdAndroid : IGestionIdDispositivo
    {
        static string Ruta => Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, "IdDispositivo.txt");

        public string GetIdDispositivoAlmacenado()
        {
            // A missing file gives an empty string. Whitespace is trimmed on read, not on write.
            return File.Exists(Ruta) ? File.ReadAllText(Ruta).Trim() : string.Empty;
        }

        public bool AlmacenarId(string IdDispositivo)
        {
            // Overwrites any stored id. The result is always true; a failure throws instead.
            File.WriteAllText(Ruta, IdDispositivo);
            return true;
        }
    }
}
