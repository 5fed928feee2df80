/*
 * Downloads invoicing resolutions and converts them to local ResolucionFactura records through
 * ComunicadorBlu.Cast. A non-positive service code becomes an error response with the service's
 * description.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCResolucionFactura : XConector    
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            EManejoFactura[] resoluciones = new EManejoFactura[] { };
            EError err = _servicioBlu.SolicitarResolucionesFacturacion(ref resoluciones);

            if (err.Codigo > 0)
            {
                rta = ComunicadorBlu.Instancia.Cast<ResolucionFactura, EManejoFactura>(resoluciones);
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }
        }
    }
}
