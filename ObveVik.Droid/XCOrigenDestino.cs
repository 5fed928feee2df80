/*
 * Downloads route tariffs and converts them to local OrigenDestino records through
 * ComunicadorBlu.Cast. A non-positive service code becomes an error response.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCOrigenDestino : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            ETarifasRutas[] orgDest = new ETarifasRutas[] { };
            EError err = _servicioBlu.SolicitarTarifasRuta(ref orgDest);

            if(err.Codigo > 0)
            {
                rta = ComunicadorBlu.Instancia.Cast<OrigenDestino, ETarifasRutas>(orgDest);
            } else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }
        }
    }
}
