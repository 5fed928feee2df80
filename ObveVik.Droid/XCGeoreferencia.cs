/*
 * Requests the coordinates, zone and normalized address for a destination. It overrides
 * OperarMetodo so the call can take arguments beyond the session. argumentos must hold a
 * UsuarioSesion, the destination ID and the address, in that order. On success the response
 * carries one GeoReferencia object, which ComunicadorBlu.Ejecutar returns without storing.
 */
using ObveVik.Droid.WSObveVikPagos;
using System;
using System.Diagnostics;
using System.Net;

namespace ObveVik.Droid
{
    public class XCGeoreferencia : XConector
    {
        public override Respuesta OperarMetodo(object[] argumentos)
        {
            Respuesta rta = new Respuesta { Codigo = -1, Error = "Error en operar metodo en XCGeoreferencia."};

            if (!string.IsNullOrEmpty(_url))
            {
                _servicioBlu.Url = _url;

                try
                {
                    _servicioBlu.EEncabezadoValue = ConstruirEncabezado((UsuarioSesion)argumentos[0]);

                    _servicioBlu.Timeout = 150000;

                    // Missing or wrongly typed arguments throw; the exception is caught below and
                    // its message goes into Error with Codigo -1.
                    String idDestino = (string)argumentos[1];
                    string direccion = (string)argumentos[2];

                    EUbicacion ubicacion = new EUbicacion();

                    EError respuesta = _servicioBlu.GetGeoreferenciacion(idDestino, direccion, ref ubicacion);
                    
                    if (respuesta.Codigo > 0)
                    {
                        // The service's own positive code is passed through rather than set to 1.
                        rta.Codigo = respuesta.Codigo;
                        
                        GeoReferencia g = new GeoReferencia();

                        g.LatitudDestino = ubicacion.Latitud;
                        g.LongitudDestino = ubicacion.Longitud;
                        g.Zona = ubicacion.Zona;
                        g.DireccionNormalizada = ubicacion.DireccionNormalizada;

                        rta.Datos = g;
                        rta.Mensaje = "Se descargo georeferenciacion.";
                        rta.Error = "";
                    }
                    else
                    {
                        rta = new Respuesta { Codigo = -1, Error = respuesta.Descripcion };
                    }
                }
                catch (WebException ex)
                {
                    rta.Error = ex.Message;
                    Debug.WriteLine("Error " + ex.Message);
                }
                catch (Exception ex)
                {
                    rta.Error = ex.Message;
                    Debug.WriteLine("Error " + ex.Message);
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
        /// Not reached for this connector, since the OperarMetodo above never calls it.
        /// </summary>
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            throw new NotSupportedException();
        }
    }
}
