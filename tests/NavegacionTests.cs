/*
 * Walks the back-button flows of a logged-in session. It checks the confirmations shown when
 * leaving a liquidation and when leaving the app. It also checks the label range of the invoice
 * summary, which appears only after choosing to reprint labels and hides again after printing or
 * leaving.
 */
using Xunit;

namespace ObveVik.Tests
{
    public class NavegacionTests : IClassFixture<ServicioWeb>
    {
        readonly ServicioWeb _servicio;
        public NavegacionTests(ServicioWeb servicio) { _servicio = servicio; }

        [Fact]
        public void RegresarPreguntaEnLaLiquidacionYEnElMenu()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                // Opening the first client starts a liquidation, and back from there asks before
                // discarding it.
                app.Hacer("tap LClientes", "item ClientesListView 0", "back");
                Assert.Contains("ALERT Advertencia: ¿Desea salir de la Liquidación?", app.Pantalla);
                Assert.Contains("== Liquidación (Liquidacion) ==", app.Pantalla);
                app.Hacer("answer Cancelar");
                Assert.Contains("== Liquidación (Liquidacion) ==", app.Pantalla);
                app.Hacer("back", "answer Aceptar");
                Assert.Contains("== Clientes (ClientesView) ==", app.Pantalla);
                // The first back leaves Clientes, and back on the Menu asks before closing the
                // app.
                app.Hacer("back", "back");
                Assert.Contains("ALERT Advertencia: ¿Desea salir de la App?", app.Pantalla);
                app.Hacer("answer Aceptar");
                Assert.Contains("== Login (Login) ==", app.Pantalla);
            }
        }

        [Fact]
        public void RegresarDelResumenOcultaElRangoDeEtiquetas()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                // The printer is configured first so that printed output lands in the device's
                // impresoras/ZEBRA-01.txt, which Impreso reads.
                Pasos.ConfigurarImpresora(app);
                Pasos.Liquidar(app);
                app.Hacer("pick picEtiquetas No", "tap Imprimir", "back", "tap LResumen", "item FacturasListView 0", "answer Reimprimir etiquetas");
                Assert.Contains("Entry entInicio: \"1\" (Desde)", app.Pantalla);
                Assert.Contains("Entry entFinal: \"2\" (Hasta)", app.Pantalla);
                // Printing labels 2 to 2 must add to the printer file, so its length is taken
                // beforehand.
                var impreso = app.Impreso().Length;
                app.Hacer("type entInicio 2", "tap Imprimir etiquetas");
                Assert.True(app.Impreso().Length > impreso);
                Assert.DoesNotContain("Entry entInicio", app.Pantalla);
                app.Hacer("item FacturasListView 0", "answer Reimprimir etiquetas", "back", "tap LResumen");
                Assert.DoesNotContain("Entry entInicio", app.Pantalla);
                app.Hacer("item FacturasListView 0", "answer Ver factura");
                Assert.Contains("== Factura (Factura) ==", app.Pantalla);
                Assert.DoesNotContain("Button: Imprimir", app.Pantalla);
            }
        }
    }
}
