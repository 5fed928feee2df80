/*
 * Downloads discounts and converts them to local Descuentos through ComunicadorBlu.Cast. A
 * non-positive service code becomes an error response with the service's description.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCDescuentos : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            EDescuentos[] descuentos = new EDescuentos[] { };
            EError err = _servicioBlu.SolicitarDescuentos(ref descuentos);

            if (err.Codigo > 0)
            {
                rta = ComunicadorBlu.Instancia.Cast<Descuentos, EDescuentos>(descuentos);
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }
        }
    }
}
