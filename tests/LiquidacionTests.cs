/*
 * Checks quoting and package rules through the AppEnProceso fixture shared by the "Modelo"
 * collection, whose Modelo holds the liquidation and package models. Each test opens a new
 * liquidation for a client, then sets the destination, then adds packages, in that order. It then
 * reads the results off Liquidador or LosPaquetes.
 */
using Xunit;

namespace ObveVik.Tests
{
    /// <summary>Las reglas de ModeloLiquidacion con las tarifas y acuerdos de los datos del servicio.</summary>
    [Collection("Modelo")]
    public class LiquidacionTests
    {
        /// <summary>
        /// Every test of the collection gets this same instance, so each test starts with
        /// NuevaLiquidacion to drop the previous test's client, destination and packages.
        /// </summary>
        readonly AppEnProceso _app;
        public LiquidacionTests(AppEnProceso app) { _app = app; }

        ModeloLiquidacion Liquidador => _app.Modelo.Liquidador;

        [Theory]
        // Acuerdo con descuento por rango de kilos (48 kg: 20 %), manejo por unidad.
        [InlineData("1001", "11001", "Urbana", 96000, 4000)]     // 48 kg x 2.500 x 0,8
        [InlineData("1001", "25754", "Regional", 122880, 5000)]  // 48 kg x 3.200 x 0,8
        // Acuerdo con lista "Tarifa2" (tarifa antigua) y descuento por ruta (10 %) o por tipo de ruta (5 %).
        [InlineData("1004", "05001", "Nacional", 151200, 6000)]  // 48 kg x 3.500 x 0,9
        [InlineData("1004", "11001", "Urbana", 104880, 4000)]    // 48 kg x 2.300 x 0,95
        public void FleteYManejoPorTipoDeRuta(string cliente, string destino, string tipoRuta, int flete, int manejo)
        {
            _app.NuevaLiquidacion(cliente);
            // Codigo 1 means the destination was accepted; a failed destination returns a negative
            // Codigo, as SinRutaNoHayDestino shows.
            Assert.Equal(1, _app.Destino(destino).Codigo);
            // Two boxes of 30 x 40 x 50 cm and 12 kg each weigh 24 kg each by volume, so 48 kg are
            // billed. For client 1001 to 11001 that is 48 x 2,500 = 120,000, less 20 % = 96,000.
            _app.Paquetes(2, 30, 40, 50, 12);
            Assert.Equal(tipoRuta, Liquidador.TipoRuta);
            Assert.Equal(flete, Liquidador.ValorFlete);
            Assert.Equal(manejo, Liquidador.ValorManejo);
            Assert.Equal(flete + manejo, Liquidador.TotalDespacho);
        }

        [Fact]
        public void UnEnvioLivianoPagaLosMinimosDeFleteYManejo()
        {
            _app.NuevaLiquidacion("1001");
            _app.Destino("05001");
            _app.Paquetes(1, 10, 10, 10, 1);
            Assert.Equal(12000, Liquidador.ValorFlete);   // mínimo por despacho nacional
            Assert.Equal(4000, Liquidador.ValorManejo);   // cargo mínimo por despacho nacional
        }

        [Fact]
        public void AlClienteEsporadicoLeAplicanLosDescuentosElegidos()
        {
            _app.NuevaLiquidacion("111000111");
            Assert.True(Liquidador.EsClienteEsporadico);
            _app.Destino("05001");
            // The sixth argument is the declared value, and handling at 1 % of 1,000,000 gives
            // 10,000.
            _app.Paquetes(2, 30, 40, 50, 12, 1000000);
            Assert.Equal(182400, Liquidador.ValorFlete);  // 48 kg x 3.800, tarifa plena
            Assert.Equal(10000, Liquidador.ValorManejo);  // 1 % del valor declarado
            // Setting a discount changes the values read next: 182,400 less 10 % is 164,160, and
            // the handling value 0.8 takes handling from 10,000 to 8,000.
            Liquidador.SetDescuentoFlete(10);
            Liquidador.SetDescuentoManejo(0.8m);
            Assert.Equal(164160, Liquidador.ValorFlete);
            Assert.Equal(8000, Liquidador.ValorManejo);
        }

        [Fact]
        public void LaReexpedicionCobraPorPesoYObligaPagoDeContado()
        {
            _app.NuevaLiquidacion("1001");
            _app.Destino("91001");
            // Destination 91001 carries reexpedición, which bills 48 kg x 5,000 = 240,000 and
            // forces cash payment.
            _app.Paquetes(2, 30, 40, 50, 12);
            Assert.True(Liquidador.TieneReexpedicion);
            Assert.Equal(240000, Liquidador.ValorFlete);  // 48 kg x 5.000
            Assert.Equal(4000, Liquidador.ValorManejo);
            Assert.Equal("Contado", Liquidador.FormadePago);
        }

        [Fact]
        public void SinRutaNoHayDestino()
        {
            _app.NuevaLiquidacion("1001");
            // SetDestino is called directly with a destination that has no route, so the error
            // comes back and no destination id is stored.
            var r = Liquidador.SetDestino(new OrigenDestino { IdDestino = "99999", CiudadDestino = "NINGUNA-NINGUNO" });
            Assert.True(r.Codigo < 0);
            Assert.Equal("No existe ruta para este trayecto.", r.Error);
            Assert.Equal(string.Empty, Liquidador.GetIdCiudadDestino());
        }
    }

    /// <summary>Las reglas de ModeloPaquetes.</summary>
    [Collection("Modelo")]
    public class PaquetesTests
    {
        readonly AppEnProceso _app;
        public PaquetesTests(AppEnProceso app) { _app = app; }

        [Fact]
        public void PesoVolumetricoConElFactorDelAcuerdo()
        {
            _app.NuevaLiquidacion("1001");
            _app.Destino("05001");
            // 30 x 40 x 50 cm is 0.06 m3, and times 400 that gives 24 kg; 1 x 1 x 1 cm gives
            // 0.0004 kg, which comes back as 0.
            Assert.Equal(24, _app.Modelo.LosPaquetes.CalculoKgVol(30, 40, 50));   // 0,06 m3 x 400
            Assert.Equal(0, _app.Modelo.LosPaquetes.CalculoKgVol(1, 1, 1));
            _app.Paquetes(2, 30, 40, 50, 12);
            Assert.Equal(48, _app.Modelo.LosPaquetes.GetValorPesoVolumen());
        }

        [Fact]
        public void RechazaPaquetesSinPesoODemasiadoPesados()
        {
            _app.NuevaLiquidacion("1001");
            _app.Destino("05001");
            Assert.Equal("Falta ingresar el peso o calcular los Kg por volumen.", _app.Paquetes(1, 0, 0, 0, 0).Error);
            // Two packages of 40,000 kg make 80,000 kg, which is refused as too heavy; neither
            // refused call leaves a package behind.
            Assert.Equal("Revise los paquetes ingresados porque el peso calculado es muy elevado.", _app.Paquetes(2, 0, 0, 0, 40000).Error);
            Assert.False(_app.Modelo.LosPaquetes.HayPaquetes());
        }

        [Fact]
        public void UnClienteSmallBoxLlevaUnSoloPaquete()
        {
            _app.NuevaLiquidacion("1003");
            _app.Destino("05001");
            // For client 1003 the message names a weight range beginning at 6 kg, and a 12 kg
            // package is refused.
            Assert.StartsWith("Para esta cuenta se maneja un rango entre 6kg", _app.Paquetes(1, 10, 10, 10, 12).Error);
            Assert.Equal(0, _app.Modelo.LosPaquetes.PesoTotal);   // lo rechazado no queda en los totales
            _app.NuevaLiquidacion("1003");
            _app.Destino("05001");
            // Three boxes of 2 kg come out as a single package of 6 kg in total.
            _app.Paquetes(3, 10, 10, 10, 2);
            Assert.Single(_app.Modelo.LosPaquetes.PaquetesRecogidos);
            Assert.Equal(6, _app.Modelo.LosPaquetes.PesoTotal);   // el peso mínimo por guía
        }
    }
}
