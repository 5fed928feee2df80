/*
 * Model-level tests of invoice and waybill numbering and of printer output, run on the in-process
 * app shared by the Modelo collection. Numeracion clears stored invoices and writes one active
 * resolution and one waybill range. Consolidar builds a full liquidation for client 1001 to
 * destination 05001 and then consolidates it, so each test starts from known counters.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ObveVik.Tests
{
    /// <summary>Numeración de facturas y guías y texto que llega a la impresora.</summary>
    [Collection("Modelo")]
    public class FacturacionReglasTests
    {
        readonly AppEnProceso _app;
        public FacturacionReglasTests(AppEnProceso app) { _app = app; }

        MainModelo M => _app.Modelo;

        void Numeracion(int factura, int limiteFactura, int guia)
        {
            // The app is shared across the collection, so stored invoices are cleared first;
            // otherwise a new numbering would meet invoices left by earlier tests.
            M.MPC.Limpiar<Facturas>();
            M.MPC.Guardar(new ResolucionFactura { IndiceResolucion = 1, Prefijo = "FP", NumeroFacturaProxima = factura, LimiteNumeroFactura = limiteFactura, Resolucion = "R-1", Activo = true });
            M.MPC.Guardar(new NumerosGuia { Indice = 1, NumeroGuiaProxima = guia, LimiteNumeroGuia = 5999, PrefijoGuia = "9", Activo = true });
        }

        Respuesta Consolidar()
        {
            _app.NuevaLiquidacion("1001");
            _app.Destino("05001");
            _app.Paquetes(2, 30, 40, 50, 12);
            M.Liquidador.DiceContener = "CALZADO";
            M.Liquidador.TipoEmpaque = "CAJA";
            M.Liquidador.FormadePago = "Contado";
            M.Liquidador.NombreDestino = "Almacén Sur";
            M.Liquidador.DireccionDestino = "Cr 43A # 1-50";
            M.Liquidador.CelularDestino = "3100000001";
            M.Liquidador.EmailDestino = "destino@correo.example";
            M.Liquidador.IdentificacionDestino = "71234567";
            M.Liquidador.Obs = "ENTREGAR-EN-PORTERIA-DEL-EDIFICIO-CENTRAL-TORRE-NORTE";
            return M.ModeloFac.ConsolidarFactura();
        }

        [Fact]
        public void NoFacturaFueraDeLaResolucionNiRepiteNumero()
        {
            // Next number 2000 is above the limit 1999, so no resolution counts as current.
            Numeracion(2000, 1999, 42);
            Assert.Equal("No hay resoluciones vigentes para esta terminal. No es posible facturar.", Consolidar().Error);

            Numeracion(1600, 1999, 50);
            // With 1600 as the next number and FP1600 already stored, consolidating returns a
            // negative code instead of reusing the number.
            M.MPC.Guardar(new Facturas { IdFactura = "FP1600", FormaPago = "Contado", Total = 1 });
            Assert.True(Consolidar().Codigo < 0);
        }

        [Fact]
        public void LaImpresoraRecibeLaFacturaYUnaEtiquetaPorPaquete()
        {
            var archivo = Path.Combine(_app.Dispositivo, "impresoras", "ZEBRA-01.txt");
            M.Impresor.ConfigurarImpresora("ZEBRA-01", true);
            Numeracion(1800, 1999, 70);
            Consolidar();
            // The printer file may already hold output from earlier tests, so only text appended
            // after this length is checked.
            var antes = File.Exists(archivo) ? File.ReadAllText(archivo).Length : 0;
            Assert.Equal(1, M.ModeloFac.ImprimirFactura(true).Codigo);
            Assert.Equal(1801, M.MPC.Cargar<ResolucionFactura>()[0].NumeroFacturaProxima);
            // Printing advances both counters by one: invoice 1800 becomes 1801 and waybill 70
            // becomes 71.
            Assert.Equal(71, M.MPC.Cargar<NumerosGuia>()[0].NumeroGuiaProxima);
            var impreso = File.ReadAllText(archivo).Substring(antes);
            Assert.Contains("Factura No. FP1800", impreso);
            Assert.Contains("Total:                          $ 151.920", impreso);
            // The first OBS line is 40 characters including the "OBS:" prefix; the rest of the
            // word continues on the next line after a leading space.
            Assert.Contains("OBS:ENTREGAR-EN-PORTERIA-DEL-EDIFICIO-CE\r\n", impreso);   // una palabra larga se corta sin perder letras
            Assert.Contains(" NTRAL-TORRE-NORTE\r\n", impreso);
            Assert.Contains("VB 128 3 20 132 40 871 4157717005001MED-0290070001", impreso);   // una etiqueta por paquete,
            // The two labels differ only in the trailing 0001 and 0002, one for each of the two
            // packages consolidated.
            Assert.Contains("VB 128 3 20 132 40 871 4157717005001MED-0290070002", impreso);   // con su código de barras
        }
    }
}
