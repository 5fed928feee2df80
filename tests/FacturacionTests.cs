using System.Text.RegularExpressions;
using Xunit;

namespace ObveVik.Tests
{
    public class FacturacionTests : IClassFixture<ServicioWeb>
    {
        readonly ServicioWeb _servicio;
        public FacturacionTests(ServicioWeb servicio) { _servicio = servicio; }

        [Fact]
        public void LiquidaImprimeEnviaResumeYCierraElDia()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                Pasos.ConfigurarImpresora(app);
                var factura = Pasos.Liquidar(app);
                Assert.Contains("== Factura (Factura) ==", factura);
                Assert.Contains("Factura No. FP1001", factura);
                Assert.Contains("Total: $ 151,920", factura);

                app.Hacer("pick picEtiquetas Si", "tap Imprimir");
                Assert.Contains("== Clientes (ClientesView) ==", app.Pantalla);
                Assert.Contains("Factura No. FP1001", app.Impreso());
                Assert.Matches("95001", app.Impreso());
                var registrada = Assert.Single(_servicio.Registrado("RegistrarFactura"));
                Assert.Contains("\"IdFactura\":\"FP1001\"", registrada);
                Assert.Contains("\"Guia\":\"95001\"", registrada);

                app.Hacer("back", "tap LResumen");
                Assert.Contains("[0] FP1001", app.Pantalla);
                Assert.Contains("Label: Contado: $151.920", app.Pantalla);
                Assert.Contains("Label: Contraentrega: $0", app.Pantalla);

                var impreso = app.Impreso().Length;
                app.Hacer("item FacturasListView 0", "answer Reimprimir factura");
                Assert.True(app.Impreso().Length > impreso);
                Assert.Contains("(copia)", app.Impreso());

                app.Hacer("back", "tap LCierre");
                Assert.Contains("Label: Transacciones Pendientes: 0", app.Pantalla);
                app.Hacer("tap Cerrar", "answer Aceptar");
                var cierre = Assert.Single(_servicio.Registrado("RegistrarCierre"));
                Assert.Contains("\"TotalPagosContado\":151920", cierre);
                app.Hacer("back", "tap LResumen");
                Assert.DoesNotContain("FP1001", app.Pantalla);
            }
        }
    }
}
