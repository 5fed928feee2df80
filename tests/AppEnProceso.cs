using System;
using Android.App;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ObveVik.Tests
{
    /// <summary>
    /// La aplicación arrancada en este proceso (MainActivity por el sistema, pantalla de texto), apuntada al servicio web
    /// y con el operador ingresado: sus modelos quedan listos para probar las reglas en que se apoyan los trabajos.
    /// </summary>
    public sealed class AppEnProceso : IDisposable
    {
        public ServicioWeb Servicio { get; } = new ServicioWeb();
        public Pantalla Pantalla { get; }
        public string Dispositivo { get; } = Sesion.Terminal();

        public AppEnProceso()
        {
            Environment.SetEnvironmentVariable("OBVEVIK_DISPOSITIVO", Dispositivo);
            Pantalla = Pantalla.Iniciar(() => Instrumentation.CallActivityOnCreate(new ObveVik.Droid.MainActivity(), null));
            foreach (var c in new[] { "type txtUrl " + Servicio.Url, "tap Guardar Url", "type txtUsuario operador", "type txtClave 1234", "tap Ingresar" })
                Pantalla.Ejecutar(c);
        }

        public MainModelo Modelo => App.ModeloBlu;

        /// <summary>Empieza una liquidación nueva para el cliente, como al elegirlo en la lista.</summary>
        public void NuevaLiquidacion(string idCliente)
        {
            new LiquidacionViewModel().Limpiar();
            Modelo.LosClientes.SetCliente(Modelo.MPC.BuscarAtributos<Clientes>(new object[,] { { "IdCliente", idCliente } })[0]);
        }

        /// <summary>Elige el destino de la ruta que sale de la ciudad del usuario.</summary>
        public Respuesta Destino(string idDestino) =>
            Modelo.Liquidador.SetDestino(Modelo.Liquidador.GetCiudadesDestino().Find(r => r.IdDestino == idDestino));

        public Respuesta Paquetes(int cantidad, int alto, int ancho, int largo, decimal peso, int valorDeclarado = 100000)
        {
            var r = Modelo.LosPaquetes.AgregarPaquetes(new Paquetes
            {
                Alto = alto, Ancho = ancho, Largo = largo, Peso = peso, ValorDeclarado = valorDeclarado, DiceContener = "CALZADO",
                KilosVolumen = Modelo.LosPaquetes.CalculoKgVol(alto, ancho, largo)
            }, cantidad);
            Modelo.Liquidador.ValorDeclaradoTotal = valorDeclarado;
            Modelo.Liquidador.CalcularTodo();
            return r;
        }

        public void Dispose() => Servicio.Dispose();
    }

    [CollectionDefinition("Modelo")]
    public class ColeccionModelo : ICollectionFixture<AppEnProceso> { }
}
