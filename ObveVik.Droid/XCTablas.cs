/*
 * Downloads tables and converts them to local Tablas through ComunicadorBlu.Cast. A non-positive
 * service code becomes an error response with the description.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCTablas : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            ETablas[] tablas = new ETablas[] { };
            EError err = _servicioBlu.SolicitarTablas(ref tablas);

            if (err.Codigo > 0)
            {
                rta = ComunicadorBlu.Instancia.Cast<Tablas, ETablas>(tablas);
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }

        }
    }
}
