/*
 * Downloads clients and converts them to local Clientes through ComunicadorBlu.Cast, which
 * Ejecutar then filters and stores. A non-positive service code becomes an error response.
 */
using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCClientes : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            EClientes[] clientes = new EClientes[] { };
            EError err = _servicioBlu.SolicitarClientes(ref clientes);

            if (err.Codigo > 0)
            {
                // An empty client list is reported as an error rather than handed to Cast as an
                // empty success.
                if (clientes.Length > 0)
                {
                    rta = ComunicadorBlu.Instancia.Cast<Clientes, EClientes>(clientes);
                }
                else
                {
                    rta = new Respuesta { Codigo = -1, Error = "Consulta de clientes no trajo datos."};
                }
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }
        }
    }
}
