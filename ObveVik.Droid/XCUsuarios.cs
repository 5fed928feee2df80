/*
 * Authenticates a user against the web service held in the inherited _servicioBlu and copies the
 * returned profile into the caller's Usuarios object. Only OperarMetodo is supported;
 * ConsumirServicio always throws NotSupportedException.
 */
using System;
using System.Diagnostics;
using System.Net;
using Android.Content;
using Android.OS;
using Android.Widget;
using ObveVik.Droid.WSObveVikPagos;
using ObveVik.Droid;
using Java.Time;

namespace ObveVik.Droid
{
    public class XCUsuarios:XConector
    {
        /// <summary>
        /// Returns Codigo 1 with the filled Usuarios in Datos on success. An empty _url, a service
        /// code of 0 or less, or any exception gives Codigo -1 with an error text. a[0] must be
        /// castable to both Usuarios and UsuarioSesion, since it is used as each.
        /// </summary>
        public override Respuesta OperarMetodo(Object[] a)
        {
            Respuesta respuesta = new Respuesta() { Codigo = -1, Error = "Error en operar metodo." };
            if (!String.IsNullOrEmpty(_url))
            {
                _servicioBlu.Url = _url;

                try
                {
                               
                    Usuarios datos = (Usuarios)a[0];

                    _servicioBlu.EEncabezadoValue = ConstruirEncabezado((UsuarioSesion)a[0]);
                    _servicioBlu.Timeout = 150000;


                        
                    EUsuario usu = new EUsuario();
                    EError v = _servicioBlu.Autenticar(ref usu);
                    // Autenticar fills usu through ref, and a positive code means the user was
                    // accepted. Only then are the name, city code and roles copied, with the name
                    // built as first name, a space and surname.
                    if (v.Codigo > 0)
                    {
                        datos.Nombre = usu.Nombre +" "+usu.Apellido;
                        datos.IdCiudad = usu.CodCiudadSurcursal;  
                        datos.Roles = usu.Roles;
                        respuesta = new Respuesta() { Codigo = 1, Datos=datos, Mensaje=v.Descripcion };
                    }
                    else respuesta = new Respuesta() { Codigo = -1, Error = v.Descripcion };
                             
                    
                }
                catch(WebException e)
                {
                    respuesta.Error = e.Message;
                    Debug.WriteLine("Error " + e.Message);
                }
                catch (Exception e)
                {
                    respuesta.Error = e.Message;
                    Debug.WriteLine("Error " + e.Message);
                }
                finally
                {
                  
                }

            }
            else
            {
            }

            return respuesta;
        }

        protected override void ConsumirServicio(ref Respuesta rta)
        {
            throw new NotSupportedException();
        }
    }
}
