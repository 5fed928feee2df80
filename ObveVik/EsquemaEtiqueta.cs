/*
 * Carries the values for one shipment label; ConstruirEtiquetaTSC and ConstruirEtiquetaDataMax
 * read them, and ImprimirRangoEtiquetas rewrites Indice for each label it prints.
 */
namespace ObveVik
{
    public class EsquemaEtiqueta
    {
        public string CiudadOrigen { get; set; }
        public string NumeroEnvio { get; set; }
        public string HubDestino { get; set; }
        public string Fecha { get; set; }
        public string Numerofactura { get; set; }
        public string NombreCliente { get; set; }
        public string NombreDestinatario { get; set; }
        public string DireccionDestino { get; set; }
        /// <summary>
        /// Must contain a hyphen by the time a label is built, because the label prints the text
        /// before and after the first one.
        /// </summary>
        public string CiudadDestino { get; set; }
        public int Unidades { get; set; }
        public string TelefonoDestino { get; set; }
        public string Zona { get; set; }
        public string BaseCodigoBarras { get; set; }
        public bool IsSmallBox { get; set; }
        public int Indice { get; set; }
        public EsquemaEtiqueta() { }
    }
}
