/*
 * UI tests of the tools screen: choosing a printer and a service environment, and erasing local
 * data. Each is checked through screen text and toasts on a session logged in against the class's
 * ServicioWeb fixture.
 */
using Xunit;

namespace ObveVik.Tests
{
    public class ConfiguracionTests : IClassFixture<ServicioWeb>
    {
        readonly ServicioWeb _servicio;
        public ConfiguracionTests(ServicioWeb servicio) { _servicio = servicio; }

        [Fact]
        public void ConfiguraLaImpresoraYElServicioDePruebas()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                app.Hacer("tap LTools");
                // Before configuration, the picker offers ZEBRA-01 as an option.
                Assert.Contains("Picker picImpresoras:  {ZEBRA-01}", app.Pantalla);
                app.Hacer("pick picImpresoras ZEBRA-01", "check chkTSC", "tap Configurar impresora");
                Assert.Contains("Label: Impresora: ZEBRA-01", app.Pantalla);
                Assert.Contains("TOAST: Se ha configurado la impresora Correctamente", app.Pantalla);

                app.Hacer("pick picServicios Pruebas", "tap Guardar servicio");
                Assert.Contains("TOAST: Fue configurado: Pruebas", app.Pantalla);
                app.Hacer("back", "back", "answer Aceptar");
                // Going back twice and confirming leads to the login screen, which now shows the
                // test service and its URL.
                Assert.Contains("Label: Servicio de Pruebas", app.Pantalla);
                Assert.Contains("Entry txtUrl: \"http://pruebas.example/ServicioPre/", app.Pantalla);
            }
        }

        [Fact]
        public void BorraLosDatosLocales()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                app.Hacer("tap LTools", "tap Borrar datos");
                Assert.Contains("ALERT Advertencia: ¿Desea borrar los datos almacenados en la terminal?", app.Pantalla);
                app.Hacer("answer Aceptar", "back", "tap LClientes");
                // After erasing, the client list reports zero stored clients.
                Assert.Contains("Label: Cantidad: 0", app.Pantalla);
            }
        }
    }
}
