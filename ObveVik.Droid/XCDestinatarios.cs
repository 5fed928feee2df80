/*
 * Downloads recipients and converts them to local Destinatarios through ComunicadorBlu.Cast. A
 * non-positive service code becomes an error response carrying the service's description.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCDestinatarios : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            EDestinatario[] destinatarios = new EDestinatario[] { };
            EError err = _servicioBlu.SolicitarDestinatarios(ref destinatarios);

            if (err.Codigo > 0)
            {
                rta = ComunicadorBlu.Instancia.Cast<Destinatarios, EDestinatario>(destinatarios);
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }
        }
    }
}
