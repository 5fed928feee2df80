/*
 * Single access point for local persistence and for server communication. It wraps an
 * IPersistencia singleton and a platform IConector, and a GestorAlmacen built from both sends the
 * queued transactions. Plain calls such as Guardar, Cargar and BuscarAtributos go straight to the
 * local store. GuardarEnviar saves locally first, then sends the object after flushing any queued
 * transactions, or, when offline, queues it as JSON in AlmacenTransacciones for a later
 * EnviarPendientes. The service address comes from stored parameters: a stored DirUrl wins,
 * otherwise the Servicio parameter chooses between the test and production routes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Diagnostics;

namespace ObveVik
{
    public class ModuloPersistenciaComunicaciones
    {
        IPersistencia _persistencia;
        IConector _conector;

        private static string RutaProduccion = "https://produccion.example/ServicioFletes/services/webservicemovilFP.asmx";

        private static string RutaTest = "http://pruebas.example/ServicioPre/services/webservicemovilFP.asmx";

        /// <summary>
        /// Static, so ConfigurarRutaServicio changes it for every instance.
        /// </summary>
        private static string RutaInicial = "https://produccion.example/ServicioFletes/services/webservicemovilFP.asmx";

        GestorAlmacen _Gestor;

        public ModuloPersistenciaComunicaciones()
        {
            _persistencia = ConectorBD.Instancia;
            _conector = DependencyService.Get<IConector>();
            // The connector receives the same persistence object that the GestorAlmacen is then
            // built with, so all three share one persistence object.
            _conector.SetPersistencia(_persistencia);
            _Gestor = new GestorAlmacen( _conector, _persistencia);
        }

        public bool EstaConectado()
        {
            return _conector.EstaConectado();
        }

        public Respuesta Guardar<T>(T objeto) where T : new()
        {
            
            return _persistencia.InsertarX<T>(objeto);
        }

        public Respuesta Actualizar<T>(T objeto) where T : new()
        {
            return _persistencia.Actualizar<T>(objeto);
        }

        internal List<T> BuscarAtributos<T>(object[,] atributo) where T : new()
        {
            return _persistencia.BuscarAtributos<T>(atributo);
        }

        public Respuesta Autenticar<T>(T objeto) where T : new()
        {
            Debug.WriteLine("Autenticando");
            // Según convenga...
            if (_conector.EstaConectado())
            {
                // Online, the server decides the outcome and the local Usuarios table is not
                // consulted.
                return _conector.Ejecutar<T>(new object[] { objeto });
            }
            else
            {
               // Offline authentication requires the object to be a UsuarioSesion and matches a
               // local Usuarios row on both Login and Password; the first match supplies the city,
               // name and roles for the session.
               UsuarioSesion us = objeto as UsuarioSesion;
               List<Usuarios> usuario = _persistencia.BuscarAtributos<Usuarios>(new object[,] { { "Login", us.Login}, { "Password",us.Password} });
               
                if(usuario != null && usuario.Count > 0)
                {
                    us.IdCiudad = usuario[0].IdCiudad;
                    us.Nombre = usuario[0].Nombre;
                    us.Roles = usuario[0].Roles;
                    return new Respuesta() { Codigo = 1, Datos = us};
                }
                else
                {
                    return new Respuesta() { Codigo = -1, Error = "Sin Conexión. No existe el usuario en BD." };
                }
            }
        }

        public Respuesta Sincronizar<T>() where T : new()
        {
            Usuarios us = App.ModeloBlu.Acceso.Usuario;
            // Sends the current session user; no connectivity check is made here.
            return _conector.Ejecutar<T>(new object[] { us });
        }

        public int CuantosHay<T>() where T : new()
        {
            return _persistencia.CuantosHay<T>();
        }

        public List<T> Cargar<T>() where T : new()
        {
            return _persistencia.Cargar<T>();
        }

        /// <summary>
        /// Guarda el objeto en BD local y además lo envía al servidor, siempre y cuando
        /// exista conectividad.  Si no hay conectividad, lo almacena para enviarlo posteriormente
        /// cuando exista conectividad.  La operación es asíncrona. (correr en otro hilo).
        /// </summary>
        /// <typeparam name="T"> Clase donde está almacenado el objeto a guardar-enviar.</typeparam>
        /// <param name="objeto"> Instancia del objeto a guardar-enviar </param>
        /// <returns> Objeto de respuesta</returns>
        public Respuesta GuardarEnviar<T>(T objeto)
        {
            Respuesta res = new Respuesta() { Codigo = -1, Error = "No se pudo efectuar la operación de Guardar y Enviar. " };

            try
            {
                // The local insert happens first; the later steps run only if it returned a
                // positive Codigo, otherwise the insert failure is returned.
                res = _persistencia.InsertarX<T>(objeto);
            }
            catch (Exception ex)
            {
                res.Error = "no se pudo guardar " + typeof(T).Name + ".  :" + ex.Message;
                System.Diagnostics.Debug.WriteLine(res.Error);
            }

            if (res.Codigo > 0)
            {
                if (_conector.EstaConectado())
                {
                    // Queued transactions are sent before this object.
                    if (HayObjetosEnCola()) _Gestor.EnviarLosAlmacenados();
                    // The send result replaces the insert result, so the caller sees the server
                    // outcome.
                    res = _conector.Enviar(App.ModeloBlu.Acceso.Usuario, objeto);

                    // A failed send removes the row just inserted for Facturas and Clientes, by
                    // IdFactura or IdCliente; other types stay saved locally and are not queued.
                    if (res.Codigo < 0 && objeto is Facturas)
                    {
                        Facturas f = objeto as Facturas;
                        // Rollback
                        _persistencia.BorrarX<Facturas>(f.IdFactura);
                    }
                    else if (res.Codigo < 0 && objeto is Clientes)
                    {
                        _persistencia.BorrarX<Clientes>((objeto as Clientes).IdCliente);
                    }
                }
                else
                {
                    // Offline, the object stays saved locally, a queued copy is added, and the
                    // queue insert result is returned.
                    res = Encolar<T>(objeto);
                }
            }
            return res;
        }

        private bool HayObjetosEnCola()
        {
            return _persistencia.CuantosHay<AlmacenTransacciones>() > 0;
        }

        /// <summary>
        /// Para guardar un objeto serializado en la BD local, y además encolaro para ser
        /// enviado al servidor cuando exista conectividad.
        /// </summary>
        /// <typeparam name="T">Tipo de objeto (Facturas, Clientes, Tablas, Paquetes, ObjetoCierre, etc)</typeparam>
        /// <param name="objeto">Instancia del objeto a almecenar</param>
        /// <returns>Objeto de respuesta.</returns>
        internal Respuesta Encolar<T>(object objeto)
        {
            // T only supplies the full type name stored in Tipo; the object is serialized with
            // Newtonsoft.Json exactly as passed.
            Type tipo = typeof(T);
            Respuesta res = new Respuesta() { Codigo = -1, Error = "No se pudo efectuar la operación de Encolar. " };
            try
            {
                AlmacenTransacciones transaccion = new AlmacenTransacciones();
                // Each entry starts unsent, with a newly generated storage id.
                transaccion.Enviado = false;
                transaccion.IdAlmacenamiento = Generador.GenIdAlmacenamiento();
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(objeto);
                transaccion.Objeto = json;
                transaccion.Tipo = tipo.FullName; // Facturas, Clientes, Paquetes, ObjetoCierre, Tablas, 
                res = _persistencia.InsertarX<AlmacenTransacciones>(transaccion);
            }
            catch (Exception ex)
            {
                res.Error += ex.Message;
                Debug.WriteLine("<Error> Encolar " + ex.Message);
            }
            return res;
        }

        internal Respuesta Enviar<T>(object objeto)
        {
            return _conector.Enviar(App.ModeloBlu.Acceso.Usuario, objeto);
        }

        internal bool Limpiar<T>() where T:new()
        {
            return _persistencia.LimpiarX<T>();
        }

        internal Respuesta EnviarPendientes()
        {
            if(!_conector.EstaConectado())
            {
                return new Respuesta() { Codigo = -1, Error = "No hay conexión" };
            }
            else
            {
                _Gestor.EnviarLosAlmacenados();
                return new Respuesta() { Codigo = 1 };
            }
        }

        internal void Eliminar<T>(T objeto) where T : new()
        {
            // Uses the first property marked with the SQLite PrimaryKey attribute; a type without
            // one makes First throw InvalidOperationException. The key value is passed as text, or
            // as null when the value is null.
            var llave = typeof(T).GetProperties().First(p => p.GetCustomAttributes(typeof(SQLite.PrimaryKeyAttribute), true).Length > 0);
            _persistencia.BorrarX<T>(llave.GetValue(objeto)?.ToString());
        }

        /// <summary>
        /// Busca los registros que tienen los mismos valores del ejemplo en sus propiedades no nulas.
        /// </summary>
        internal List<T> Buscar<T>(T ejemplo) where T : new()
        {
            // Every property with a non-null value becomes a name/value condition. Non-nullable
            // value types are never null, so they always take part, for example an int left at 0.
            // An example with only IdParametro set to "DirUrl" gives the single pair
            // {"IdParametro", "DirUrl"}.
            var valores = typeof(T).GetProperties().Where(p => p.GetValue(ejemplo) != null).ToList();
            var atributos = new object[valores.Count, 2];
            for (int i = 0; i < valores.Count; i++)
            {
                atributos[i, 0] = valores[i].Name;
                atributos[i, 1] = valores[i].GetValue(ejemplo);
            }
            return _persistencia.BuscarAtributos<T>(atributos);
        }

        internal Respuesta ConsultarGeoReferencia(object[] objeto)
        {
            Debug.WriteLine("Consultando GeoReferencia");
            // Según convenga...
            if (_conector.EstaConectado())
            {
                // A server reply without Datos is replaced by the same fallback used offline.
                var res = _conector.Ejecutar<GeoReferencia>(objeto);
                if(res.Datos != null)
                    return res;
                else
                {
                    // Fallback location: zero coordinates, zone "99" and the input address from
                    // objeto[1], which must be a string. Codigo is 1, so callers cannot tell it
                    // from a real result by Codigo alone.
                    return new Respuesta()
                    {
                        Codigo = 1,
                        Datos = new GeoReferencia()
                        {
                            LatitudDestino = 0.0d,
                            LongitudDestino = 0.0d,
                            Zona = "99",
                            DireccionNormalizada = (string)objeto[1]
                        }
                    };
                }
            }
            else
            {
                return new Respuesta()
                {
                    Codigo = 1,
                    Datos = new GeoReferencia()
                    {
                        LatitudDestino = 0.0d,
                        LongitudDestino = 0.0d,
                        Zona = "99",
                        DireccionNormalizada = (string)objeto[1]
                    }
                };
            }
        }

        internal string GetUrl()
        {
            var res = BuscarAtributos<Parametros>(new object[,] { { "IdParametro", "DirUrl" } });
            if (res.Count > 0)
            {
                // Reading a stored DirUrl also pushes it into the connector.
                _conector.SetUrlServicio(res.First().Dato);
            }
            return res.Count > 0 ? res.First().Dato : string.Empty;
        }

        /// <summary>
        /// Coloca en persistencia la URL y además la reasigna en el conector.
        /// </summary>
        /// <param name="url">Url a configurar</param>
        /// <returns>
        /// Objeto de respuesta.
        /// </returns>
        public Respuesta ConfigurarUrl(string url)
        {
            Respuesta res = new Respuesta() { Codigo = -1, Error = "No fue posible la configuración." };
            // The connector switches to the new URL before saving, so the new URL is in use even
            // if saving fails.
            _conector.SetUrlServicio(url);
            Parametros para = new Parametros() { IdParametro = "DirUrl" };
            para.Dato = url;
            res = Guardar(para);
            if(res.Codigo > 0)
            {
                res.Error = string.Empty;
                res.Mensaje = "Se ha configurado la URL Correctamente";
            }
            return res;
        }

        /// <summary>
        /// Asigna la ruta del servicio de producción.
        /// </summary>
        /// <returns></returns>
        internal string GetRutaServicio()
        {
            string ruta = GetUrl();
            if (string.IsNullOrEmpty(ruta))
            {
                var servicio = BuscarAtributos<Parametros>(new object[,] { { "IdParametro", "Servicio" } });
                // Only a stored Servicio equal to the number of RutaServicio.Pruebas selects the
                // test route; a missing row or any other value selects production. A stored DirUrl
                // skips this choice entirely.
                ruta = servicio.Count > 0 && servicio[0].Dato == ((int)RutaServicio.Pruebas).ToString() ? RutaTest : RutaProduccion;
                _conector.SetUrlServicio(ruta);
            }
            return ruta;
        }

        public Respuesta ConfigurarRutaServicio(RutaServicio rs = RutaServicio.Produccion)
        {
            Respuesta res = new Respuesta() { Codigo = -1, Error = "Se ha configurado la ruta del servicio, pero no se ha podido guardar la configuración" };
            Parametros para = new Parametros() { IdParametro = "Servicio" };
            // Updates the static start route and the connector at once. The choice is then stored
            // as the enum's number in the Servicio parameter, which GetRutaServicio reads back
            // when no DirUrl is stored.
            RutaInicial = rs == RutaServicio.Produccion ? RutaProduccion : RutaTest;
            _conector.SetUrlServicio(RutaInicial);
            para.Dato = (int)rs + string.Empty;
            // Saves through the App.ModeloBlu instance rather than through this one.
            res = App.ModeloBlu?.MPC.Guardar(para);
            if (res.Codigo > 0)
            {
                res.Error = string.Empty;
                res.Mensaje = "Se ha configurado el servicio Correctamente";
            }
            return res;
        }

        public Respuesta LimpiarBD()
        {
            Respuesta res = new Respuesta() { Codigo = -1, Error = "No fue posible borrar la BD." };
            // The default response is replaced by whatever BorrarTodo returns.
            res = _persistencia.BorrarTodo();
            return res;
        }
    }
}
