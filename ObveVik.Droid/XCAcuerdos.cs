/*
 * Downloads agreements from the web service and converts them to local Acuerdos through
 * ComunicadorBlu.Cast. A service code of zero or less becomes an error response carrying the
 * service's description.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCAcuerdos : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            EAcuerdo[] acuerdos = new EAcuerdo[] { };
            EError err = _servicioBlu.SolicitarAcuerdos(ref acuerdos);

            if (err.Codigo > 0)
            {
                rta = ComunicadorBlu.Instancia.Cast<Acuerdos, EAcuerdo>(acuerdos);
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }
        }
    }
}
