// Stand-in for the WebServiceMovilFP.asmx operations: each call is checked against its users, the Solicitar*
// operations answer from the data file, GetGeoreferenciacion computes the location, and the Registrar* operations
// check and record what they receive (registros/<operación>.jsonl); a registered invoice uses up its number and guía.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using ObveVik.Droid.WSObveVikPagos;

namespace WebServiceMovilFP
{
    sealed class Servicio
    {
        readonly Datos _datos;
        readonly string _registros;
        readonly List<EFacturas> _facturas = new List<EFacturas>();

        public Servicio(Datos datos, string registros)
        {
            _datos = datos;
            _registros = registros;
            Directory.CreateDirectory(registros);
        }

        static EError Bien(string descripcion) => new EError { Codigo = 1, Descripcion = descripcion };
        static EError Mal(string descripcion) => new EError { Codigo = -1, Descripcion = descripcion };

        public void Ejecutar(Llamada l)
        {
            var e = l.Encabezado;
            var usuario = e == null ? null : _datos.Usuarios.FirstOrDefault(u => u.Login == e.Usuario && u.Clave == e.Clave);
            if (usuario == null)
            {
                l.Error = Mal("Usuario o clave incorrectos.");
                return;
            }
            var terminal = e.Terminal;
            switch (l.Nombre)
            {
                case "Autenticar":
                    l.Responder("usuario", new EUsuario
                    {
                        Nombre = usuario.Nombre, Apellido = usuario.Apellido, Email = usuario.Email, Roles = usuario.Roles,
                        Identifiacion = usuario.Identificacion, CodCiudadSurcursal = usuario.CodCiudadSurcursal
                    });
                    l.Error = Bien("Bienvenido " + usuario.Nombre + ".");
                    break;
                case "SolicitarAcuerdos": Lista(l, "acuerdos", _datos.Acuerdos); break;
                case "SolicitarCiudades": Lista(l, "ciudades", _datos.Ciudades); break;
                case "SolicitarClientes": Lista(l, "clientes", _datos.Clientes); break;
                case "SolicitarDescuentos": Lista(l, "descuentos", _datos.Descuentos); break;
                case "SolicitarDestinatarios": Lista(l, "destinatarios", _datos.Destinatarios); break;
                case "SolicitarTablas": Lista(l, "tablas", _datos.Tablas); break;
                case "SolicitarTarifasRuta": Lista(l, "tarifas", _datos.Rutas); break;
                case "SolicitarResolucionesFacturacion":
                    var resoluciones = _datos.Resoluciones.Where(r => r.Terminal == terminal && r.Activo).ToList();
                    if (resoluciones.Count == 0) l.Error = Mal("La terminal " + terminal + " no tiene resolución de facturación.");
                    else Lista(l, "resoluciones", resoluciones);
                    break;
                case "SolicitarConsecutivosGuia":
                    var guia = _datos.Guias.FirstOrDefault(g => g.Terminal == terminal && g.Activo);
                    if (guia == null) l.Error = Mal("La terminal " + terminal + " no tiene rango de guías.");
                    else { l.Responder("guia", guia); l.Error = Bien("Rango de guías de la terminal " + terminal + "."); }
                    break;
                case "GetGeoreferenciacion":
                    Georreferenciar(l, l.Parametro<string>("idDestino"), l.Parametro<string>("direccion"));
                    break;
                case "RegistrarCliente":
                    RegistrarClientes(l, l.Parametro<EClientes[]>("clientes") ?? new EClientes[0]);
                    break;
                case "RegistrarFactura":
                    RegistrarFactura(l, l.Parametro<EFacturas>("factura"), terminal);
                    break;
                case "RegistrarCierre":
                    RegistrarCierre(l, l.Parametro<ECierre>("cierre"), usuario.Login);
                    break;
            }
        }

        static void Lista<T>(Llamada l, string nombre, List<T> datos)
        {
            l.Responder(nombre, datos.ToArray());
            l.Error = Bien(datos.Count + " registros.");
        }

        void Registrar(string operacion, object dato) =>
            File.AppendAllText(Path.Combine(_registros, operacion + ".jsonl"), JsonConvert.SerializeObject(dato) + Environment.NewLine);

        void Georreferenciar(Llamada l, string idDestino, string direccion)
        {
            var zona = _datos.Zonas.FirstOrDefault(z => z.IdCiudad == idDestino);
            if (zona == null || string.IsNullOrWhiteSpace(direccion))
            {
                l.Error = Mal("No se puede georreferenciar la dirección en el destino " + idDestino + ".");
                return;
            }
            var normalizada = Normalizar(direccion);
            int semilla = normalizada.Aggregate(17, (h, c) => unchecked(h * 31 + c)) & 0x7FFFFFFF;
            l.Responder("ubicacion", new EUbicacion
            {
                DireccionNormalizada = normalizada,
                Latitud = Math.Round(zona.Latitud + (semilla % 2001 - 1000) / 50000.0, 6),
                Longitud = Math.Round(zona.Longitud + (semilla / 2001 % 2001 - 1000) / 50000.0, 6),
                Zona = zona.Zona,
                Barrio = string.Empty
            });
            l.Error = Bien("Dirección georreferenciada.");
        }

        static readonly Dictionary<string, string> _abreviaturas = new Dictionary<string, string>
        {
            { "CALLE", "CL" }, { "CLL", "CL" }, { "CL", "CL" }, { "CARRERA", "KR" }, { "CRA", "KR" }, { "CR", "KR" }, { "KR", "KR" },
            { "AVENIDA", "AV" }, { "AV", "AV" }, { "TRANSVERSAL", "TV" }, { "TR", "TV" }, { "DIAGONAL", "DG" },
            { "NUMERO", "#" }, { "NO", "#" }, { "#", "#" }, { "APARTAMENTO", "AP" }, { "APTO", "AP" }, { "INTERIOR", "IN" }, { "INT", "IN" }
        };

        /// <summary>La dirección en mayúsculas, con las abreviaturas de la nomenclatura y sin espacios de más.</summary>
        internal static string Normalizar(string direccion)
        {
            var palabras = Regex.Replace(direccion.ToUpperInvariant().Replace(".", " "), @"\s*([#-])\s*", " $1 ")
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => _abreviaturas.TryGetValue(p, out var a) ? a : p);
            return string.Join(" ", palabras);
        }

        void RegistrarClientes(Llamada l, EClientes[] clientes)
        {
            foreach (var c in clientes)
            {
                if (string.IsNullOrWhiteSpace(c.Identificacion) || string.IsNullOrWhiteSpace(c.RazonSocial) || string.IsNullOrWhiteSpace(c.Direccion))
                { l.Error = Mal("El cliente debe tener identificación, razón social y dirección."); return; }
                if (!_datos.Ciudades.Any(x => x.IdCiudad == c.IdCiudad || x.IdCiudad == "0" + c.IdCiudad))
                { l.Error = Mal("La ciudad " + c.IdCiudad + " no existe."); return; }
                if (_datos.Clientes.Any(x => x.Identificacion == c.Identificacion))
                { l.Error = Mal("Ya existe un cliente con identificación " + c.Identificacion + "."); return; }
            }
            foreach (var c in clientes)
            {
                c.IdCliente = (_datos.Clientes.Select(x => long.TryParse(x.IdCliente, out var n) ? n : 0).Concat(new long[] { 10000 }).Max() + 1).ToString();
                c.HabilitadoCartera = true;
                _datos.Clientes.Add(c);
                Registrar("RegistrarCliente", c);
            }
            l.Error = Bien("Cliente registrado.");
        }

        void RegistrarFactura(Llamada l, EFacturas f, string terminal)
        {
            var guia = _datos.Guias.FirstOrDefault(g => g.Terminal == terminal);
            int numero = 0;
            if (f == null || string.IsNullOrWhiteSpace(f.IdFactura)) l.Error = Mal("La factura no tiene número.");
            else if (_facturas.Any(x => x.IdFactura == f.IdFactura)) l.Error = Mal("La factura " + f.IdFactura + " ya fue registrada.");
            else if (!_datos.Rutas.Any(r => r.IdOrigen == f.IdOrigen && r.IdDestino == f.IdDestino)) l.Error = Mal("No existe ruta " + f.IdOrigen + " - " + f.IdDestino + ".");
            else if (f.Total != f.ValorFlete.GetValueOrDefault() + f.Manejo.GetValueOrDefault()) l.Error = Mal("El total no es la suma de flete y manejo.");
            else if (guia == null || !(f.Guia ?? "").StartsWith(guia.PrefijoGuia ?? "") || !int.TryParse(f.Guia.Substring((guia.PrefijoGuia ?? "").Length), out numero) || numero > guia.LimiteNumeroGuia)
                l.Error = Mal("La guía " + f.Guia + " no pertenece al rango de la terminal.");
            else
            {
                _facturas.Add(f);
                int factura = 0;
                var resolucion = _datos.Resoluciones.FirstOrDefault(r => r.Terminal == terminal && f.IdFactura.StartsWith(r.Prefijo ?? "")
                    && int.TryParse(f.IdFactura.Substring((r.Prefijo ?? "").Length), out factura));
                if (resolucion != null) resolucion.NumeroFacturaProxima = Math.Max(resolucion.NumeroFacturaProxima, factura + 1);
                guia.NumeroGuiaProxima = Math.Max(guia.NumeroGuiaProxima, numero + 1);
                Registrar("RegistrarFactura", f);
                l.Error = new EError { Codigo = 1, Descripcion = "Factura " + f.IdFactura + " registrada.", FacturaId = _facturas.Count };
            }
        }

        void RegistrarCierre(Llamada l, ECierre c, string login)
        {
            var facturas = (c?.Facturas ?? new string[0]).Select(id => _facturas.FirstOrDefault(f => f.IdFactura == id)).ToList();
            if (c == null || c.CantidadFacturasElaboradas != facturas.Count || facturas.Any(f => f == null))
                l.Error = Mal("El cierre incluye facturas no registradas.");
            else if (c.TotalPagosContado != facturas.Where(f => f.FormaPago == "Contado").Sum(f => f.Total ?? 0)
                     || c.TotalPagosContraEntrega != facturas.Where(f => f.FormaPago != "Contado").Sum(f => f.Total ?? 0))
                l.Error = Mal("Los totales del cierre no cuadran con las facturas registradas.");
            else
            {
                Registrar("RegistrarCierre", new { Usuario = login, Cierre = c });
                l.Error = Bien("Cierre registrado.");
            }
        }
    }
}
