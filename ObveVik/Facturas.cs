/*
 * Row type for the SQLite invoices table. Each record holds the amounts, weights, discounts,
 * coordinates, and the client, sender, recipient and route data of one invoice or remission.
 * IdFactura is the primary key, so it must be unique per row.
 */
using System;
using SQLite;

namespace ObveVik
{
    public class Facturas
    {
        /// <summary>
        /// sqlite-net uses this key to find the row for updates and deletes made by object.
        /// </summary>
        [PrimaryKey]
        public string IdFactura { get; set; }
        public DateTime FechaHoraFactura { get; set; }
        /// <summary>
        /// This flag separates the two kinds of record: the Factura page loads remission content
        /// when it is true and invoice content otherwise.
        /// </summary>
        public bool FE { get; set; }
        /// <summary>
        /// Nullable columns hold NULL when no value was set, whereas ValorFlete is not nullable and
        /// defaults to 0.
        /// </summary>
        public int? Cantidad { get; set; }
        public int? ValorDeclarado { get; set; }
        public int ValorFlete { get; set; }
        public int? Manejo { get; set; }
        public int? Total { get; set; }
        public int? Kilos { get; set; }
        public decimal? KilosXvolumen { get; set; }
        public int? DescuentoFlete { get; set; }
        public int? DescuentoManejo { get; set; }
        /// <summary>
        /// The device position is stored as decimal, matching CoordenadaGPS, while the destination
        /// coordinates below are double.
        /// </summary>
        public decimal Latitud { get; set; }
        public decimal Longitud { get; set; }
        public double LatitudDestino { get; set; }
        public double LongitudDestino { get; set; }
        public bool ClienteEsporadico { get; set; }
        public bool Corretaje { get; set; }
        public bool IsSmallBox { get; set; }
        public string IdCliente { get; set; }
        public string NombreCliente { get; set; }
        public string TelefonoCliente { get; set; }
        public string CelularCliente { get; set; }
        public string EmailCliente { get; set; }
        public string DireccionCliente { get; set; }
        public string Identificacion { get; set; }
        public string IdentificacionCliente { get; set; }
        public string NombreDestino { get; set; }
        public string DireccionDestino { get; set; }
        public string TelefonoDestino { get; set; }
        public string CelularDestino { get; set; }
        public string EmailDestino { get; set; }
        public string IdentificacionDestino { get; set; }
        public string NombreRemitente { get; set; }
        public string DireccionRemitente { get; set; }
        public string TelefonoRemitente { get; set; }
        public string EmailRemitente { get; set; }
        public string IdentificacionRemitente { get; set; }
        public string IdOrigen { get; set; }
        public string IdDestino { get; set; }
        public string MunicipioOrigen { get; set; }
        public string DepartamentoOrigen { get; set; }
        public string MunicipioDestino { get; set; }
        public string Contenido { get; set; }
        public string TipoEmpaque { get; set; }
        public string Articulo { get; set; }
        public string FormaPago { get; set; }
        public string ModalidadPago { get; set; }
        public string Vendedor { get; set; }
        public string Obs { get; set; }
        public string Anexo { get; set; }
        public string NroGuia { get; set; }
        public string Zona { get; set; }
        public string CodigoBarras { get; set; }
        public string Resolucion { get; set; }
    }
}
