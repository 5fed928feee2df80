/*
 * Starts the web service executable under mono as a child process on a loopback port, with a new
 * temporary folder for its logs. It waits until the service URL answers before tests use it, and
 * Dispose kills the process. Registrado reads back what the service logged for an operation. The
 * assembly attribute turns off parallel runs for every test class.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ObveVik.Tests
{
    /// <summary>El stand-in del servicio web, arrancado en un puerto libre con su propia carpeta de registros.</summary>
    public sealed class ServicioWeb : IDisposable
    {
        readonly Process _proceso;
        public string Url { get; }
        public int Puerto { get; }
        public string Registros { get; }

        /// <summary>El servicio en el puerto dado, o en uno libre.</summary>
        public ServicioWeb() : this(0) { }

        internal ServicioWeb(int puerto)
        {
            var carpeta = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "WebServiceMovilFP", "Debug", "net48"));
            if (puerto == 0)
            {
                // Port 0 lets the system pick a free port, which is read and handed to the service
                // after the listener stops.
                var escucha = new TcpListener(IPAddress.Loopback, 0);
                escucha.Start();
                puerto = ((IPEndPoint)escucha.LocalEndpoint).Port;
                escucha.Stop();
            }
            Puerto = puerto;
            Registros = Sesion.NuevoDispositivo();
            Url = "http://127.0.0.1:" + puerto + "/WebServiceMovilFP.asmx";
            _proceso = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(carpeta, "WebServiceMovilFP.exe")}\" {puerto} \"{Path.Combine(carpeta, "datos.json")}\" \"{Registros}\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Up to 100 attempts 100 ms apart, about ten seconds in all, until a GET on the URL
            // answers 200.
            for (int i = 0; i < 100; i++)
            {
                try { using (var r = (HttpWebResponse)WebRequest.Create(Url).GetResponse()) if (r.StatusCode == HttpStatusCode.OK) return; }
                catch (WebException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("El servicio web no respondió en " + Url);
        }

        /// <summary>Lo que el servicio registró de una operación, una línea JSON por registro.</summary>
        public string[] Registrado(string operacion)
        {
            var ruta = Path.Combine(Registros, operacion + ".jsonl");
            // An operation that was never logged has no file and gives an empty array; blank lines
            // are dropped.
            return File.Exists(ruta) ? File.ReadAllLines(ruta).Where(l => l.Length > 0).ToArray() : new string[0];
        }

        public void Dispose()
        {
            if (!_proceso.HasExited) { _proceso.Kill(); _proceso.WaitForExit(); }
        }
    }
}
