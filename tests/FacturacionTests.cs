/*
 * End-to-end UI tests of liquidation, invoicing, printing, summary and daily close, run through
 * Sesion against the class's ServicioWeb fixture. The first test chains three sessions: one
 * configures the printer on a fixed device, a second on the same device invoices, reprints and
 * closes, and a third on another phone checks the numbering that follows. Registrations from both
 * tests add up in the shared fixture, so invoices are matched by content while the close is
 * counted with Assert.Single.
 */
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
            // The device id is kept so the next Sesion reopens the same stored state.
            var dispositivo = Sesion.Terminal();
            using (var app = Sesion.Ingresada(_servicio, dispositivo: dispositivo))
                app.Hacer("tap LTools", "pick picImpresoras ZEBRA-01", "check chkTSC", "tap Configurar impresora");
            // La impresora configurada se recuerda al arrancar de nuevo.
            using (var app = new Sesion(dispositivo))
            {
                app.Hacer("type txtUsuario operador", "type txtClave 1234", "tap Ingresar", "tap LTools");
                Assert.Contains("Label: Impresora: ZEBRA-01", app.Pantalla);
                Assert.Contains("CheckBox chkTSC: [x]", app.Pantalla);
                app.Hacer("back");
                var factura = Pasos.Liquidar(app);
                Assert.Contains("== Factura (Factura) ==", factura);
                Assert.Contains("Factura No. FP1001", factura);
                // The same amount appears as "151,920" here, "$151.920" in the summary and 151920
                // in the close payload, so each place has its own format.
                Assert.Contains("Total: $ 151,920", factura);

                app.Hacer("pick picEtiquetas Si", "tap Imprimir");
                Assert.Contains("== Clientes (ClientesView) ==", app.Pantalla);
                Assert.Contains("Factura No. FP1001", app.Impreso());
                Assert.Matches("95001", app.Impreso());
                Assert.Contains("FEED 40", app.Impreso());
                // The service's record of the invoice carries both the invoice number and the
                // waybill printed above.
                Assert.Contains(_servicio.Registrado("RegistrarFactura"), r => r.Contains("\"IdFactura\":\"FP1001\"") && r.Contains("\"Guia\":\"95001\""));

                app.Hacer("back", "tap LResumen");
                Assert.Contains("[0] FP1001", app.Pantalla);
                Assert.Contains("Label: Contado: $151.920", app.Pantalla);
                Assert.Contains("Label: Contraentrega: $0", app.Pantalla);

                var impreso = app.Impreso().Length;
                app.Hacer("item FacturasListView 0", "answer Reimprimir factura");
                Assert.True(app.Impreso().Length > impreso);
                // Reprinting from the summary appends to the printer output, marked as a copy.
                Assert.Contains("(copia)", app.Impreso());

                app.Hacer("back", "tap LCierre");
                Assert.Contains("Label: Transacciones Pendientes: 0", app.Pantalla);
                app.Hacer("tap Cerrar", "answer Aceptar");
                var cierre = Assert.Single(_servicio.Registrado("RegistrarCierre"));
                // Closing sends exactly one close, carrying the cash total of the single invoice.
                Assert.Contains("\"TotalPagosContado\":151920", cierre);
                // Sin facturas no hay cierre (los mensajes se ven desde que se envían los pendientes).
                app.Hacer("tap Enviar pendientes", "tap Cerrar", "answer Aceptar");
                Assert.Contains("Label: No es posible realizar el cierre. No tiene facturas gestionadas.", app.Pantalla);
                // The rejected second close sends nothing, so the count stays at one.
                Assert.Single(_servicio.Registrado("RegistrarCierre"));
                app.Hacer("back", "tap LResumen");
                // After the close, the summary no longer lists the closed invoice.
                Assert.DoesNotContain("FP1001", app.Pantalla);
            }
            // Otro teléfono de la misma terminal descarga la numeración que sigue a la factura registrada.
            using (var app = Sesion.Ingresada(_servicio))
            {
                Assert.Contains("Factura No. FP1002", Pasos.Liquidar(app));
                app.Hacer("pick picEtiquetas No", "tap Imprimir");
                // Without labels the invoice is still registered, with the next invoice and
                // waybill numbers.
                Assert.Contains(_servicio.Registrado("RegistrarFactura"), r => r.Contains("\"IdFactura\":\"FP1002\"") && r.Contains("\"Guia\":\"95002\""));
            }
        }

        [Fact]
        public void RemisionDeUnClienteConCorretajeLlevaElRemitente()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                app.Hacer("tap LClientes", "type barraBusqueda Pacífico", "item ClientesListView 0");
                // For this client the liquidation shows sender fields.
                Assert.Contains("Entry entNombreRemitente", app.Pantalla);
                // The Cr and # taps add street-type text to the address being typed; the payload
                // below shows "Cl 1" followed by " # ".
                app.Hacer("check CheckFE", "type entNombreRemitente Pedro Gómez", "type entCedulaRemitente 79111222",
                    "type dirRem Cl 80", "tap Cr", "type entTelefonoRemitente 3001234567", "type entEmailRemitente pedro@correo.example",
                    "tab Paquetes", "pick sugerenciaContenido MERCANCIA", "pick TipodeUnidad SOBRE", "type entValorDeclarado 50000",
                    "type entPeso 3", "type entCant 1", "tap +",
                    "tab Destino", "type barraBusquedaCiudades CALI", "item CiudadesListView 0", "type entDestinatario Marta Díaz",
                    "type entNit 52333444", "type txtDireccion Cl 1", "tap #", "type txtCelular 3150000000", "type txtEmail marta@correo.example",
                    "tab Costos", "pick picFormaPago Contraentrega", "tap Liquidar");
                Assert.Contains("== Factura (Factura) ==", app.Pantalla);
                // This client gets a Remision title instead of an invoice title.
                Assert.Contains("Label: Remision", app.Pantalla);
                app.Hacer("pick picEtiquetas No", "tap Imprimir");
                var remision = _servicio.Registrado("RegistrarFactura");
                // The electronic-invoice check, the sender name, the destination address as built
                // by the taps and the payment form all reach the service.
                Assert.Contains(remision, r => r.Contains("\"NombreRemitente\":\"Pedro Gómez\"") && r.Contains("\"IsfacturaElectronica\":true")
                    && r.Contains("\"DireccionDestino\":\"Cl 1 # \"") && r.Contains("\"FormaPago\":\"Contraentrega\""));
                app.Hacer("back", "tap LResumen");
                // The summary now counts this document under Contraentrega.
                Assert.Contains("Label: Contraentrega: $16.000", app.Pantalla);
            }
        }
    }
}
