using ObveVik.Droid.WSObveVikPagos;

namespace ObveVik.Droid
{
    public class XCTablas : XConector
    {
        protected override void ConsumirServicio(ref Respuesta rta)
        {
            ETablas[] _tablas = new ETablas[] { };
            EError err = _servicioBlu.SolicitarTablas(ref _tablas);

            if (err.Codigo > 0)
            {
                rta = ComunicadorBlu.Instancia.Cast<Tablas, ETablas>(_tablas);
            }
            else
            {
                rta = new Respuesta { Codigo = -1, Error = err.Descripcion };
            }

        }
    }
}
