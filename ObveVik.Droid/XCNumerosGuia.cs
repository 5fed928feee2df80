/*
 * Fetches the guide number sequence as a single object and wraps it in a one-element array so that
 * Cast can convert it to NumerosGuia. A non-positive service code becomes an error response.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCNumerosGuia : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            EManejoGuia g = new EManejoGuia();
            EError err = _servicioBlu.SolicitarConsecutivosGuia(ref g);

            if (err.Codigo > 0)
            {
                EManejoGuia[] guias = new EManejoGuia[] { g };
                rta = ComunicadorBlu.Instancia.Cast<NumerosGuia, EManejoGuia>(guias);
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }
        }
    }
}
