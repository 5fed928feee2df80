using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace ObveVik.Tests
{
    /// <summary>
    /// La aplicación arrancada como la arranca el usuario (ObveVik.Inicio.exe bajo mono), con su propio dispositivo,
    /// manejada con los comandos de la pantalla.
    /// </summary>
    public sealed class Sesion : IDisposable
    {
        readonly Process _proceso;
        public string Dispositivo { get; }
        public string Pantalla { get; private set; }

        public Sesion(string dispositivo = null)
        {
            Dispositivo = dispositivo ?? NuevoDispositivo();
            // --debug lets mono put file and line numbers in stack traces.
            var info = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObveVik.Inicio.exe") + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = Dispositivo
            };
            // The app finds its device directory through this variable as well as the working
            // directory.
            info.EnvironmentVariables["OBVEVIK_DISPOSITIVO"] = Dispositivo;
            _proceso = Process.Start(info);
            // Each command must reach the app at once, or Leer would wait for a prompt that never
            // comes.
            _proceso.StandardInput.AutoFlush = true;
            // The start screen is consumed up to the first prompt, so each Hacer reads exactly the
            // screen its command produced.
            Pantalla = Leer();
        }

        public static string NuevoDispositivo()
        {
            // The name is 8 hex characters from a new GUID. Nothing here deletes these
            // directories.
            var ruta = Path.Combine(Path.GetTempPath(), "obvevik-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(ruta);
            return ruta;
        }

        /// <summary>Un teléfono de la terminal que el servicio conoce, con una impresora vinculada y posición GPS.</summary>
        public static string Terminal()
        {
            var ruta = NuevoDispositivo();
            // A fixed android_id, so every Terminal() is the same terminal for the service.
            // Separate calls differ only in their directory.
            File.WriteAllText(Path.Combine(ruta, "android_id"), "100000000000001");
            // The paired printer is given as name;address. Impreso and the tests rely on the name
            // ZEBRA-01.
            File.WriteAllText(Path.Combine(ruta, "bluetooth.txt"), "ZEBRA-01;00:11:22:33:44:55\n");
            File.WriteAllText(Path.Combine(ruta, "gps.txt"), "4.6510;-74.0600");
            return ruta;
        }

        /// <summary>La aplicación apuntada al servicio web desde el Login y con la sesión del usuario iniciada.</summary>
        public static Sesion Ingresada(ServicioWeb servicio, string usuario = "operador", string clave = "1234", string dispositivo = null)
        {
            var app = new Sesion(dispositivo ?? Terminal());
            // The URL must be saved first, since the credential fields stay hidden until then.
            app.Hacer("type txtUrl " + servicio.Url, "tap Guardar Url");
            app.Hacer("type txtUsuario " + usuario, "type txtClave " + clave, "tap Ingresar");
            return app;
        }

        /// <summary>Lo que recibió la impresora vinculada.</summary>
        public string Impreso()
        {
            var ruta = Path.Combine(Dispositivo, "impresoras", "ZEBRA-01.txt");
            // No file exists until something is printed, so this returns an empty string.
            return File.Exists(ruta) ? File.ReadAllText(ruta) : string.Empty;
        }

        string Leer()
        {
            var sb = new StringBuilder();
            string linea;
            while ((linea = _proceso.StandardOutput.ReadLine()) != null && linea != "> ") sb.AppendLine(linea);
            return sb.ToString();
        }

        /// <summary>Ejecuta comandos, uno por línea, y devuelve la última pantalla.</summary>
        public string Hacer(params string[] comandos)
        {
            foreach (var c in comandos)
            {
                _proceso.StandardInput.WriteLine(c);
                Pantalla = Leer();
                // Every command and its screen go into pantallas.log, so a failing run leaves a
                // transcript in the device directory.
                File.AppendAllText(Path.Combine(Dispositivo, "pantallas.log"), "> " + c + Environment.NewLine + Pantalla);
            }
            return Pantalla;
        }

        public void Dispose()
        {
            try
            {
                // This asks the app to quit, allows 10 s, then kills it. InvalidOperationException
                // covers a process that is already gone.
                if (!_proceso.HasExited) { _proceso.StandardInput.WriteLine("quit"); _proceso.WaitForExit(10000); }
                if (!_proceso.HasExited) _proceso.Kill();
            }
            catch (InvalidOperationException) { }
        }
    }
}
