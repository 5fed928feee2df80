/*
 * Downloads cities and converts them to local Ciudades through ComunicadorBlu.Cast. A non-positive
 * service code becomes an error response with the service's description.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCCiudades : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            ECiudades[] ciudades = new ECiudades[] { };
            EError err = _servicioBlu.SolicitarCiudades(ref ciudades);

            if (err.Codigo > 0)
            {
                // Unlike connectors that pass an empty array on to Cast, this one treats an empty
                // city list as a failure.
                if (ciudades.Length > 0)
                {
                    rta = ComunicadorBlu.Instancia.Cast<Ciudades, ECiudades>(ciudades);
                }
                else
                {
                    rta = new Respuesta { Codigo = -1, Error = "Consulta de ciudades no trajo datos." };
                }
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }
        }
    }
}
