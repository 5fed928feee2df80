/*
 * Plain row classes for local SQLite storage through sqlite-net: [PrimaryKey] marks a table's key
 * and the other properties map to columns by name. Ten of the fourteen classes declare a key;
 * Tablas, Destinatarios, Paquetes and GeoReferencia do not. Nullable properties let a column hold
 * no value as distinct from zero or false.
 */
using System;
using SQLite;

namespace ObveVik
{
    public class Clientes
    {
        /// <summary>
        /// The key is text. With sqlite-net, a plain Insert of an IdCliente already stored fails on
        /// the unique constraint.
        /// </summary>
        [PrimaryKey]
        public string IdCliente { get; set; }
        public string RazonSocial { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string Celular { get; set; }
        public string Contacto { get; set; }
        public string IdCiudad { get; set; }
        public string Obs { get; set; }
        public string Identificacion { get; set; }
        /// <summary>
        /// Kept as text. RemitenteViewModel compares it with the string "4", so a value stored as
        /// "04" or " 4" does not match.
        /// </summary>
        public string IdTipoCredito { get; set; }
        public string Productos { get; set; }
        public int SmallBox { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Defaults to true only for a newly constructed object; when sqlite-net reads a row it
        /// sets the value from the column.
        /// </summary>
        public bool HabilitadoCartera { get; set; } = true;
        /// <summary>
        /// A nullable bool, so three states can be stored: true, false and no value.
        /// </summary>
        public bool? Creado { get; set; }
    }

    public class Ciudades
    {
        [PrimaryKey]
        public string IdCiudad { get; set; }
        /// <summary>
        /// RemitenteViewModel.Filtrar searches this case-insensitively, and a city with a null
        /// Nombre is left out of every filtered list.
        /// </summary>
        public string Nombre { get; set; }
        public string Departamento { get; set; }
    }

    public class Acuerdos
    {
        [PrimaryKey]
        public int IdAcuerdo { get; set; }
        public string IdCliente { get; set; }
        public string ListaPrecios { get; set; }
        /// <summary>
        /// Most tariff fields come in threes, a base value plus Nal and Reg variants. All are
        /// nullable, so a missing limit can be told apart from 0.
        /// </summary>
        public int? MinimoDespachoVal { get; set; }
        public int? MinimoDespachoValNal { get; set; }
        public int? MinimoDespachoValReg { get; set; }
        public int? MinimoDespachoKil { get; set; }
        public int? MinimoDespachoKilNal { get; set; }
        public int? MinimoDespachoKilReg { get; set; }
        public int? MinimoUnidadKil { get; set; }
        public int? MinimoUnidadKilNal { get; set; }
        public int? MinimoUnidadKilReg { get; set; }
        public int? MinimoPromedioKil { get; set; }
        public int? MinimoPromedioKilNal { get; set; }
        public int? MinimoPromedioKilReg { get; set; }
        public int? ValorPromUnidad { get; set; }
        public int? ValorPromUnidadNal { get; set; }
        public int? ValorPromUnidadReg { get; set; }
        public int? KiloHasta { get; set; }
        public int? KiloHastaNal { get; set; }
        public int? KiloHastaReg { get; set; }
        public int? ValorKiloHasta { get; set; }
        public int? ValorKiloHastaNal { get; set; }
        public int? ValorKiloHastaReg { get; set; }
        public int? KiloDesdeHasta { get; set; }
        public int? KiloDesdeHastaNal { get; set; }
        public int? KiloDesdeHastaReg { get; set; }
        public int? ValorKiloDesdeHasta { get; set; }
        public int? ValorKiloDesdeHastaNal { get; set; }
        public int? ValorKiloDesdeHastaReg { get; set; }
        public int? KiloDesde { get; set; }
        public int? KiloDesdeNal { get; set; }
        public int? KiloDesdeReg { get; set; }
        public int? ValorKiloDesde { get; set; }
        public int? ValorKiloDesdeNal { get; set; }
        public int? ValorKiloDesdeReg { get; set; }
        /// <summary>
        /// The three rates are decimal, while the limits, values, charges and factors around them
        /// are whole numbers.
        /// </summary>
        public decimal? TasaManejo { get; set; }
        public decimal? TasaManejoNal { get; set; }
        public decimal? TasaManejoReg { get; set; }
        public int? CargoMinUnidad { get; set; }
        public int? CargoMinUnidadNal { get; set; }
        public int? CargoMinUnidadReg { get; set; }
        public int? CargoMinDespacho { get; set; }
        public int? CargoMinDespachoNal { get; set; }
        public int? CargoMinDespachoReg { get; set; }
        public int? Factor { get; set; }
        public int? FactorNal { get; set; }
        public int? FactorReg { get; set; }
        public int? DescuentoF { get; set; }
        public int? DescuentoM { get; set; }
    }

    public class Descuentos
    {
        [PrimaryKey]
        public int IdDescuento { get; set; }
        public int? IdRuta { get; set; }
        public int? IdAcuerdo { get; set; }
        public string TipoRuta { get; set; }
        public decimal? Descuento { get; set; }
    }

    public class OrigenDestino
    {
        [PrimaryKey]
        public int IdRuta { get; set; }
        public string IdOrigen { get; set; }
        public string IdDestino { get; set; }
        public int? TarifaActiva { get; set; }
        public int? TarifaAntigua { get; set; }
        public string TipoRuta { get; set; }
        public string CiudadDestino { get; set; }
        public string Restriccion { get; set; }
    }

    public class ResolucionFactura
    {
        [PrimaryKey]
        public int IndiceResolucion { get; set; }
        public string Prefijo { get; set; }
        public int NumeroFacturaProxima { get; set; }
        public int LimiteNumeroFactura { get; set; }
        public string Resolucion { get; set; }
        public string Terminal { get; set; }
        public bool Activo { get; set; }
    }

    public class NumerosGuia
    {
        [PrimaryKey]
        public int Indice { get; set; }
        public int NumeroGuiaProxima { get; set; }
        public int LimiteNumeroGuia { get; set; }
        public string PrefijoGuia { get; set; }
        public string Terminal { get; set; }
        public bool Activo { get; set; }
    }

    public class Tablas
    {
        /// <summary>
        /// No [PrimaryKey]. sqlite-net's Update and Delete of an object locate the row by its key,
        /// so for this type they fail with NotSupportedException.
        /// </summary>
        public int IndiceTabla { get; set; }
        public string IdPropio { get; set; }
        public string Descripcion { get; set; }
        public string Campo1 { get; set; }
        public string Campo2 { get; set; }
        public string Campo3 { get; set; }
        public string Campo4 { get; set; }
    }

    public class Destinatarios
    {
        /// <summary>
        /// Also keyless, so nothing stops the same recipient from being stored twice.
        /// </summary>
        public string IdCliente { get; set; }
        public string IdCiudad { get; set; }
        public string Nombre { get; set; }
        public string Direccion { get; set; }
        public string Celular { get; set; }
        public string Telefono { get; set; }
    }

    public class Paquetes
    {
        public string IdPaquete { get; set; }
        /// <summary>
        /// Weight and volume weight are decimals, while the three dimensions are whole numbers. All
        /// are nullable, so an unmeasured side stays null rather than 0.
        /// </summary>
        public decimal? Peso { get; set; }
        public int? Alto { get; set; }
        public int? Ancho { get; set; }
        public int? Largo { get; set; }
        public int? ValorDeclarado { get; set; }
        public string DiceContener { get; set; }
        /// <summary>
        /// Shown in the last of PaqueteCell's six columns, after the dimensions and weight.
        /// </summary>
        public decimal? KilosVolumen { get; set; }
    }

    public class GestionPedido
    {
        /// <summary>
        /// The table holds only ids, so a row's presence is its whole content, and inserting the
        /// same IdPedido twice fails on the key.
        /// </summary>
        [PrimaryKey]
        public string IdPedido { get; set; }
    }

    public class AlmacenTransacciones
    {
        [PrimaryKey]
        public string IdAlmacenamiento { get; set; }
        public string Objeto { get; set; }
        /// <summary>
        /// Tipo and Mensaje carry the names that PendientesCell binds to.
        /// </summary>
        public string Tipo { get; set; }
        public int Destino { get; set; }
        public string Mensaje { get; set; }
        /// <summary>
        /// sqlite-net stores a bool column as an integer, 0 or 1.
        /// </summary>
        public bool Enviado { get; set; }
    }

    public class Parametros
    {
        [PrimaryKey]
        public string IdParametro { get; set; }
        /// <summary>
        /// A key-value table in which each IdParametro keeps one text Dato, so numbers or flags
        /// must be parsed by whoever reads them.
        /// </summary>
        public string Dato { get; set; }
    }

    public class GeoReferencia
    {
        /// <summary>
        /// The coordinates are non-nullable doubles, so an unset position reads as 0.
        /// </summary>
        public double LatitudDestino { get; set; }
        public double LongitudDestino { get; set; }
        public string Zona { get; set; }
        public string DireccionNormalizada { get; set; }
    }
}
