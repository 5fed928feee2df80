/*
 * Dispatches work between the shared app and the web-service connector classes on Android.
 * Ejecutar looks up the XConector subclass that downloads a given local entity type and runs it.
 * On success it passes the cast result to the persistence layer set through SetPersistencia.
 * Enviar maps a local Clientes, Facturas or ObjetoCierre into its service counterpart and posts it
 * through XConector.Enviar. The connector subclasses call back into Cast through the static
 * Instancia to copy service objects into local ones by property name. The type map and the
 * persistence target are static, so SetPersistencia must run before any Ejecutar call that
 * succeeds with data to store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObveVik.Droid.WSObveVikPagos;
using ObveVik;

[assembly: Xamarin.Forms.Dependency(typeof(ObveVik.Droid.ComunicadorBlu))]

namespace ObveVik.Droid
{
    //Comunicador de ObveVik.
    public class ComunicadorBlu : IConector
    {
        /// <summary>
        /// Maps each local entity type to the XConector subclass that fetches it. CrearDiccionario
        /// fills it on the first Ejecutar call, and every instance shares it.
        /// </summary>
        static Dictionary<Type, Type> MetodoXTipo = new Dictionary<Type, Type>();

        /// <summary>
        /// Static persistence target, so the last SetPersistencia call on any instance is the one
        /// used. Ejecutar uses it only when a download succeeds with data to store.
        /// </summary>
        static IPersistencia _persistencia;

        /* Preserve dependency */        
        public ComunicadorBlu() 
        {
            Xamarin.Forms.DependencyService.Register<ObveVik.Droid.ComunicadorBlu>();
        }

        /// <summary>
        /// Shared instance that the XC* connectors use to reach Cast without going through
        /// DependencyService.
        /// </summary>
        public static readonly ObveVik.Droid.ComunicadorBlu Instancia = new ObveVik.Droid.ComunicadorBlu();

        public bool EstaConectado()
        {
            return XConector.EstaConectado();
        }

        public void SetPersistencia(IPersistencia p)
        {
            _persistencia = p;
        }

        /// <summary>
        /// argumentos goes unchanged to XConector.OperarMetodo, whose first element must be a
        /// UsuarioSesion. T must be a key of MetodoXTipo; an unmapped type throws
        /// KeyNotFoundException at the lookup below.
        /// </summary>
        public Respuesta Ejecutar<T>(object[] argumentos) where T : new()
        {
            // Fills the map on first use; later calls find it non-empty and skip this step.
            if (MetodoXTipo.Count == 0)
            {
                CrearDiccionario();
            }

            Type t = typeof(T);
            Type Tipo = MetodoXTipo[t];

            // Each call creates a fresh connector through its parameterless constructor. The
            // connectors keep their service proxy and URL in static state on XConector.
            System.Reflection.ConstructorInfo cTabla = Tipo.GetConstructor(new Type[] { });
            XConector Comunicador = (XConector)cTabla.Invoke(new object[] { });
            Respuesta rta = Comunicador.OperarMetodo(argumentos);

            // Codigo > 0 marks success. Any other code returns the connector's response unchanged,
            // error text included.
            if (rta.Codigo > 0)
            {
                Respuesta ret = new Respuesta { Codigo = -1, Error = "No existe conversión para el tipo " + t.Name + "." };

                if (t == typeof(Usuarios))
                {
                    // Usuarios data arrives as a single object, not an array. A copy is stored,
                    // and the downloaded object and its message are put on the result returned to
                    // the caller.
                    ret = _persistencia.InsertarX<Usuarios>(((Usuarios)rta.Datos).Copia());
                    ret.Datos = rta.Datos;
                    ret.Mensaje = rta.Mensaje;
                }
                else if (t == typeof(Clientes))
                {
                    // Drops the two client IDs listed here before storing. rta.Datos is Clientes[]
                    // because Cast builds it with List<T>.ToArray.
                    var clientes = ((Clientes[])rta.Datos).Where(x => x.IdCliente != "2739" & x.IdCliente != "2740").ToList();

                    // Appends a fixed entry named "Cliente Esporadico" so that it is stored along
                    // with the downloaded clients.
                    clientes.Add(new Clientes { IdCliente = "111000111", RazonSocial = "Cliente Esporadico" });

                    var lstClientes = clientes.ToArray();                    

                    // InsertarBloque's result replaces the download response, so the download
                    // message is not passed on.
                    ret = _persistencia.InsertarBloque<T>(lstClientes, 50);
                }
                else if (t == typeof(GeoReferencia))
                {
                    // Georeference results are not stored; the single GeoReferencia object is
                    // handed back with code 1.
                    ret.Codigo = 1;
                    ret.Datos = rta.Datos;
                    ret.Error = "";
                }
                else
                {
                    // The T[] from Cast is read as object[], which array covariance allows for
                    // reference types. Null or empty data still counts as success: an empty
                    // download from Cast has Codigo 1 and no Datos, so it arrives here and returns
                    // Codigo 1 with Mensaje " Sin Acuerdos" for T = Acuerdos.
                    if (rta.Datos != null && ((Object[])rta.Datos).Count() > 0)
                    {
                        ret = _persistencia.InsertarBloque<T>((Object[])rta.Datos, 50);
                    }
                    else
                    {
                        ret.Codigo = 1;
                        ret.Mensaje = " Sin " + typeof(T).Name;
                    }
                }

                return ret;
            }
            else
                return rta;
        }

        /// <summary>
        /// Handles only Clientes, Facturas and ObjetoCierre; any other type returns the new
        /// Respuesta created below without contacting the service. A null argumento throws at
        /// GetType.
        /// </summary>
        public Respuesta Enviar(UsuarioSesion u, object argumento)
        {
            Respuesta ret = new Respuesta();

            Type argumentoT = argumento.GetType();

            if (argumentoT == typeof(Clientes))
            {
                Clientes c = (Clientes)argumento;
                // Only the fields listed here are copied, and the client ID is not among them. The
                // single client is then wrapped in an array for the service call.
                EClientes c1 = new EClientes();

                c1.Celular = c.Celular;
                c1.Contacto = c.Contacto;
                c1.Direccion = c.Direccion;
                c1.IdCiudad = c.IdCiudad;
                c1.Identificacion = c.Identificacion;
                c1.Obs = c.Obs;
                c1.RazonSocial = c.RazonSocial;
                c1.Telefono = c.Telefono;

                EClientes[] clientes = new EClientes[] { c1 };
                ret = XConector.Enviar<EClientes>(u, clientes);
            }
            else if (argumentoT == typeof(Facturas))
            {
                Facturas f = (Facturas)argumento;
                EFacturas f1 = new EFacturas();

                f1.Anexo = f.Anexo;
                f1.Articulo = f.Articulo;
                f1.Cantidad = f.Cantidad;
                f1.CelularDestino = f.CelularDestino;
                f1.Contenido = f.Contenido;
                f1.DescuentoFlete = f.DescuentoFlete;
                f1.DescuentoManejo = f.DescuentoManejo;
                f1.DireccionCliente = f.DireccionCliente;
                f1.DireccionDestino = f.DireccionDestino;
                f1.FechaHoraFactura = f.FechaHoraFactura;
                f1.FormaPago = f.FormaPago;
                // The service takes a decimal account ID; Convert.ToDecimal throws if the value is
                // not numeric.
                f1.IdCuentaCliente = Convert.ToDecimal(f.IdCliente);
                f1.IdDestino = f.IdDestino;
                f1.Identificacion = f.Identificacion;
                f1.IdFactura = f.IdFactura;
                f1.IdOrigen = f.IdOrigen;
                // .Value throws InvalidOperationException when Kilos or KilosXvolumen has no
                // value. The int cast drops the fraction of KilosXvolumen, so 12.7 becomes 12.
                f1.Kilos = f.Kilos.Value;
                f1.KilosXvolumen = (int)f.KilosXvolumen.Value;
                f1.Manejo = f.Manejo;
                f1.NombreCliente = f.NombreCliente;
                f1.TelefonoCliente = f.TelefonoCliente;
                f1.NombreDestino = f.NombreDestino;
                f1.Obs = f.Obs;
                f1.TelefonoDestino = f.TelefonoDestino;
                f1.TipoEmpaque = f.TipoEmpaque;
                f1.Total = f.Total;
                f1.ValorDeclarado = f.ValorDeclarado;
                f1.ValorFlete = f.ValorFlete;
                f1.Vendedor = f.Vendedor;
                f1.IsClieteEsporadico = f.ClienteEsporadico;
                f1.Latitud = f.Latitud;
                f1.Longitud = f.Longitud;
                f1.Guia = f.NroGuia;
                f1.Zona = f.Zona;                    
                f1.CodigoBarra = f.CodigoBarras;
                f1.EmailDestino = f.EmailDestino;
                f1.EmailCliente = f.EmailCliente;
                f1.IdentificacionDestino = f.IdentificacionDestino;
                f1.IsfacturaElectronica = f.FE;
                f1.TelefonoRemitente = f.TelefonoRemitente;
                f1.CorreoRemitente = f.EmailRemitente;
                f1.DireccionRemitente = f.DireccionRemitente;
                f1.DocumentoRemitente = f.IdentificacionRemitente;
                f1.NombreRemitente = f.NombreRemitente;


                // Invoices are sent one at a time, where clients go as an array.
                ret = XConector.Enviar<EFacturas>(u, f1);
            }
            else if (argumentoT == typeof(ObjetoCierre))
            {
                ObjetoCierre objCierre = (ObjetoCierre)argumento;

                ECierre objCierreE = new ECierre();
                objCierreE.CantidadFacturasElaboradas = objCierre.CantidadFacturasElaboradas;
                objCierreE.TotalPagosContado = objCierre.TotalPagosContado;
                objCierreE.TotalPagosContraEntrega = objCierre.TotalPagosContraEntrega;
                // The invoice collection is passed through as is, not mapped field by field like
                // the other values.
                objCierreE.Facturas = objCierre.LasFacturas;

                ret = XConector.Enviar<ECierre>(u, objCierreE);
            }

            return ret;
        }
            
        /// <summary>
        /// Copies each M into a new T by property name. Property names come from the runtime type
        /// of the first element, while values are read through M's properties, so all elements are
        /// assumed to share one type. An element that throws is counted and dropped, and the loop
        /// moves on to the rest.
        /// </summary>
        public Respuesta Cast<T, M>(M[] objetos)
        {
            Respuesta rta = new Respuesta { Codigo = -1, Error = "Error en Cast." };
            // A null objetos throws here, before any result is built.
            int CantidadObjetos = objetos.Count();
            int ErrorEnRegistros = 0;

            if (CantidadObjetos > 0)
            {
                Type clase = typeof(T);
                Type tipo = typeof(M);

                Type TipoLocal = typeof(T);
                Type TipoRemoto = objetos[0].GetType();
                var info = TipoRemoto.GetRuntimeProperties();

                var propInfo = info as System.Reflection.PropertyInfo[];

                // T needs a public parameterless constructor. Without one, cTabla is null and
                // every element fails inside the try, which counts it as an error.
                System.Reflection.ConstructorInfo cTabla = clase.GetConstructor(new Type[] { });

                List<T> _lstObjetosEnviar = new List<T>();

                for (int i = 0; i < CantidadObjetos; i++)
                {
                    try
                    {
                        T local = (T)cTabla.Invoke(new object[] { });

                        for (int p = 0; p < propInfo.Count(); p++)
                        {
                            System.Reflection.PropertyInfo P2 = tipo.GetProperty(propInfo[p].Name);
                            System.Reflection.PropertyInfo P1 = clase.GetProperty(P2.Name);

                            if (P1 != null)
                            {
                                // Properties of the same type are copied only when the value is
                                // non-null, so T keeps its own default for null fields.
                                if (P2.PropertyType == P1.PropertyType)
                                {
                                    var valorPropiedad = P2.GetValue(objetos[i]);

                                    if (valorPropiedad != null)
                                    {
                                        P1.SetValue(local, valorPropiedad, null);
                                    }
                                }
                                else if (P2.PropertyType == typeof(string[]))
                                {
                                    string[] valoresArray = (string[])P2.GetValue(objetos[i], null);

                                    if (valoresArray != null)
                                    {
                                        string valorPropiedad1 = string.Empty;

                                        foreach (string valor in valoresArray)
                                        {
                                            // Puts a "|" before every element, so {"a","b"}
                                            // becomes "|a|b". The target property must be a
                                            // string, or SetValue throws and the element is
                                            // dropped.
                                            valorPropiedad1 = valorPropiedad1 + "|" + valor;
                                        }

                                        P1.SetValue(local, valorPropiedad1, null);
                                    }

                                }
                            }
                            else
                            {
                                // A property missing on T is only logged; the rest of the element
                                // is still copied.
                                System.Diagnostics.Debug.WriteLine(("No existe el campo [" + P2.Name + "] en la tabla [" + clase.Name + "]."));
                            }
                        }
                        // Reached only when every property was handled; a throw anywhere in the
                        // element discards the partly filled object.
                        _lstObjetosEnviar.Add(local);
                    }
                    catch (Exception ex)
                    {
                        ErrorEnRegistros += 1;
                        System.Diagnostics.Debug.WriteLine(("Error " + ex.Message));
                    }
                }

                // If every element failed, rta keeps Codigo -1 and "Error en Cast.", and the error
                // count is not reported.
                if (_lstObjetosEnviar.Count > 0)
                {
                    rta.Codigo = 1;
                    rta.Datos = _lstObjetosEnviar.ToArray();
                    rta.Mensaje = string.Format("-> Fueron insertados {0} registros de {1}.", _lstObjetosEnviar.Count, TipoLocal.Name);
                    rta.Error = "";

                    if (ErrorEnRegistros > 0)
                    {
                        // Appended with no space, as in "-> Fueron insertados 5 registros de
                        // Tablas.Se presentaron 2 errores en cast."
                        rta.Mensaje = rta.Mensaje + string.Format("Se presentaron {0} errores en cast.", ErrorEnRegistros);
                    }
                }
            }
            else
            {
                // An empty download counts as success with no Datos, which Ejecutar turns into a "
                // Sin <type>" message.
                rta.Codigo = 1;
                rta.Mensaje = "Servicio no trajó " + typeof(T).Name;
            }

            return rta;
        }

        /// <summary>
        /// A new downloadable entity needs its pair added here. Dictionary.Add throws if a type is
        /// listed twice.
        /// </summary>
        void CrearDiccionario()
        {
            MetodoXTipo.Add(typeof(Usuarios), typeof(XCUsuarios));
            MetodoXTipo.Add(typeof(Clientes), typeof(XCClientes));
            MetodoXTipo.Add(typeof(Ciudades), typeof(XCCiudades));
            MetodoXTipo.Add(typeof(Tablas), typeof(XCTablas));
            MetodoXTipo.Add(typeof(Descuentos), typeof(XCDescuentos));
            MetodoXTipo.Add(typeof(OrigenDestino), typeof(XCOrigenDestino));
            MetodoXTipo.Add(typeof(ResolucionFactura), typeof(XCResolucionFactura));
            MetodoXTipo.Add(typeof(Acuerdos), typeof(XCAcuerdos));
            MetodoXTipo.Add(typeof(Destinatarios), typeof(XCDestinatarios));
            MetodoXTipo.Add(typeof(NumerosGuia), typeof(XCNumerosGuia));
            MetodoXTipo.Add(typeof(GeoReferencia), typeof(XCGeoreferencia));
        }

        /// <summary>
        /// Changes the static URL for every connector; XConector copies it onto the shared proxy
        /// before each call.
        /// </summary>
        public void SetUrlServicio(string url)
        {
            XConector.SetUrl(url);
        }
    }
}
