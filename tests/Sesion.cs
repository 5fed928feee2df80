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
            var info = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObveVik.Inicio.exe") + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = Dispositivo
            };
            info.EnvironmentVariables["OBVEVIK_DISPOSITIVO"] = Dispositivo;
            _proceso = Process.Start(info);
            _proceso.StandardInput.AutoFlush = true;
            Pantalla = Leer();
        }

        public static string NuevoDispositivo()
        {
            var ruta = Path.Combine(Path.GetTempPath(), "obvevik-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(ruta);
            return ruta;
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
            }
            return Pantalla;
        }

        public void Dispose()
        {
            try
            {
                if (!_proceso.HasExited) { _proceso.StandardInput.WriteLine("quit"); _proceso.WaitForExit(10000); }
                if (!_proceso.HasExited) _proceso.Kill();
            }
            catch (InvalidOperationException) { }
        }
    }
}
