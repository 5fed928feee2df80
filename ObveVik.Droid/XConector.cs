/*
 * Base for the web-service connectors. It holds one static service proxy and URL shared by every
 * subclass, checks whether the service is reachable, and posts clients, invoices and closings.
 * OperarMetodo sets the URL, a header built from the session in argumentos[0] and a timeout on the
 * proxy, then lets the subclass's ConsumirServicio fill the response. Because the proxy is shared,
 * each call sets these values again before using it.
 */
using ObveVik.Droid.WSObveVikPagos;
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;

namespace ObveVik.Droid
{
    public abstract class XConector : IDisposable
    {
        protected static string _url = "https://movil.example/Servicios/WebServiceMovilFP.asmx";
        protected static string _serial = "000000000000000";
        protected static string _version = "1.2.2";
        protected static string _usuario = "usuario.demo";
        protected static string _login = "<LOGIN_PLACEHOLDER>";

        /// <summary>
        /// Single proxy shared by all connectors and the static methods; Dispose on any instance
        /// disposes it for all of them.
        /// </summary>
        protected static WebServiceMovilFP _servicioBlu = new WebServiceMovilFP(); 

        /// <summary>
        /// Sends a plain GET to the service URL with a 10-second timeout. Only a 200 status counts
        /// as connected, and any exception is logged and yields false.
        /// </summary>
        public static bool EstaConectado()
        {
            bool isConected = false;

            try
            {
                _servicioBlu.Url = _url;

                HttpWebRequest myRequest = (HttpWebRequest)HttpWebRequest.Create(_servicioBlu.Url);

                myRequest.Timeout = 10000;
                HttpWebResponse objResponse = (HttpWebResponse)myRequest.GetResponse();

                if (objResponse.StatusCode == HttpStatusCode.OK)
                    isConected = true;

                objResponse.Close();
            }
            catch (WebException wex)
            {
                Debug.WriteLine("<Error> No hay conexión " + wex.Message);
                // A WebException for an HTTP error status carries a response, which is closed here
                // to release the connection.
                wex.Response?.Close();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("<Error> No hay conexión " + ex.Message);
            }
            finally
            {
                
            }

            return isConected;
        }

        protected abstract void ConsumirServicio(ref Respuesta rta);

        /// <summary>
        /// argumentos[0] must be a UsuarioSesion. Any exception, including a failed cast there,
        /// leaves Codigo -1 with the exception's message as Error. An empty URL skips the call and
        /// returns the default error.
        /// </summary>
        public virtual Respuesta OperarMetodo(object[] argumentos)
        {
            Respuesta rta = new Respuesta { Codigo = -1, Error = "Error al operar método del servicio." };

            if (!string.IsNullOrEmpty(_url))
            {
                _servicioBlu.Url = _url;

                try
                {
                    _servicioBlu.EEncabezadoValue = ConstruirEncabezado((UsuarioSesion)argumentos[0]);

                    // 150000 ms, or 150 seconds, per service call.
                    _servicioBlu.Timeout = 150000;

                    ConsumirServicio(ref rta);                    
                }
                catch (WebException ex)
                {
                    rta.Error = ex.Message;
                }
                catch (Exception ex)
                {
                    rta.Error = ex.Message;
                }
                finally
                {
                    
                }
            }
            else
            {
            }

            return rta;
        }

        /// <summary>
        /// Every service call carries the session's login, password, device serial and app version
        /// in this header.
        /// </summary>
        protected static EEncabezado ConstruirEncabezado(UsuarioSesion u)
        {
            EEncabezado e = new EEncabezado
            {
                Usuario = u.Login,
                Clave = u.Password,
                Terminal = u.Serial,
                Version = u.VersionApp
            };

            return e;
        }

        /// <summary>
        /// Takes effect on the next call, since every call copies _url onto the proxy.
        /// </summary>
        public static void SetUrl(string url)
        {
            _url = url;
        }

        public void Dispose()
        {
            if (_servicioBlu != null)
            {
                _servicioBlu.Dispose();
            }
        }

        /// <summary>
        /// T picks the service method and how objetos is cast: EClientes[] for clients, a single
        /// EFacturas or ECierre otherwise. Any other T returns Codigo -1 with "Error al enviar.". A
        /// positive service code comes back as Codigo, with the service description as Mensaje.
        /// Unlike OperarMetodo, this method lets exceptions reach the caller.
        /// </summary>
        internal static Respuesta Enviar<T>(UsuarioSesion u, object objetos)
        {
            Respuesta rta = new Respuesta { Codigo = -1, Error = "Error al enviar." };
            _servicioBlu.EEncabezadoValue = ConstruirEncabezado(u);

            _servicioBlu.Timeout = 150000;
            _servicioBlu.Url = _url;
            EError Err;

            Type t1 = typeof(T);

            if (t1 == typeof(EClientes))
            {
                EClientes[] clientes = (EClientes[])objetos;
                Err = _servicioBlu.RegistrarCliente(clientes);
                if (Err.Codigo > 0)
                {
                    rta.Codigo = Err.Codigo;
                    rta.Mensaje = Err.Descripcion;
                    rta.Error = "";
                }
                else
                {
                    rta.Error = Err.Descripcion;
                }
            }
            else if (t1 == typeof(EFacturas))
            {
                EFacturas factura = (EFacturas)objetos;
                Err = _servicioBlu.RegistrarFactura(factura);
                if (Err.Codigo > 0)
                {
                    rta.Codigo = Err.Codigo;
                    rta.Mensaje = Err.Descripcion;
                    rta.Error = "";
                }
                else
                {
                    rta.Error = Err.Descripcion;
                }
            }
            else if (t1 == typeof(ECierre))
            {
                ECierre cierre = (ECierre)objetos;
                Err = _servicioBlu.RegistrarCierre(cierre);
                if (Err.Codigo > 0)
                {
                    rta.Codigo = Err.Codigo;
                    rta.Mensaje = Err.Descripcion;
                    rta.Error = "";
                }
                else
                {
                    rta.Error = Err.Descripcion;
                }
            }

            return rta;
        }
    }
}
