// Stand-in for the WebServiceMovilFP.asmx data: one plain JSON file (datos.json) with the service's users and tables.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using ObveVik.Droid.WSObveVikPagos;

namespace WebServiceMovilFP
{
    sealed class Usuario
    {
        public string Login { get; set; }
        public string Clave { get; set; }
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string Email { get; set; }
        public string Identificacion { get; set; }
        public string Roles { get; set; }
        public string CodCiudadSurcursal { get; set; }
    }

    sealed class ZonaCiudad
    {
        public string IdCiudad { get; set; }
        public string Zona { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }
    }

    sealed class Datos
    {
        public List<Usuario> Usuarios { get; set; } = new List<Usuario>();
        public List<ECiudades> Ciudades { get; set; } = new List<ECiudades>();
        public List<EClientes> Clientes { get; set; } = new List<EClientes>();
        public List<EAcuerdo> Acuerdos { get; set; } = new List<EAcuerdo>();
        public List<EDescuentos> Descuentos { get; set; } = new List<EDescuentos>();
        public List<ETarifasRutas> Rutas { get; set; } = new List<ETarifasRutas>();
        public List<ETablas> Tablas { get; set; } = new List<ETablas>();
        public List<EManejoFactura> Resoluciones { get; set; } = new List<EManejoFactura>();
        public List<EManejoGuia> Guias { get; set; } = new List<EManejoGuia>();
        public List<EDestinatario> Destinatarios { get; set; } = new List<EDestinatario>();
        public List<ZonaCiudad> Zonas { get; set; } = new List<ZonaCiudad>();

        public static Datos Cargar(string ruta) => JsonConvert.DeserializeObject<Datos>(File.ReadAllText(ruta));
    }
}
