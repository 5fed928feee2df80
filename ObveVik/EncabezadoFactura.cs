/*
 * Holds eight settable string properties and nothing else, with no validation or defaults, so each
 * one stays null until a caller assigns it.
 */
namespace ObveVik
{
    public class EncabezadoFactura
    {
        public string RazonSocial { get; set; }
        public string Nit { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string Fecha { get; set; }
        public string Descripcion { get; set; }
        public string Regimen { get; set; }
        public string DetalleRegimen { get; set; }
        public EncabezadoFactura() { }
    }
}
