/*
 * Runs the daily closing. Pending transactions are flushed and the billing totals are sent as an
 * ObjetoCierre. Only when the server accepts them are the stored transactions, invoices, summary
 * and "HoraInicio" parameter wiped and the closing time saved as "FechaCierre". FueEjecutadoCierre
 * reads that parameter back to tell whether today's closing already ran.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace ObveVik
{
    public class ModeloCierre{
         public int Pendientes(){
            return App.ModeloBlu.MPC.CuantosHay<AlmacenTransacciones>();
        }

        public Respuesta EjecutarCierre(){
            Respuesta r = new Respuesta();
            r.Codigo = -1;
            r.Mensaje = "";
            r.Error = "Ejecución de método EjecutarCierre con errores.";
            try{
                // The flush outcome does not gate the close; the totals are sent next regardless.
                App.ModeloBlu.MPC.EnviarPendientes();
                var o = App.ModeloBlu.ResumenFacturacion.GetValoresTotales();
                // A null summary, or one with zero invoices, stops the close before anything is
                // sent.
                if (o != null && o.CantidadFacturasElaboradas != 0){
                    Respuesta rt = App.ModeloBlu.MPC.Enviar<ObjetoCierre>(o);
                    // Only Codigo exactly 1 counts as acceptance; any other value leaves all local
                    // data in place so the close can be run again.
                    if (rt.Codigo == 1){
                        App.ModeloBlu.MPC.Eliminar<Parametros>(new Parametros { IdParametro = "HoraInicio" });
                        App.ModeloBlu.MPC.Limpiar<AlmacenTransacciones>();
                        App.ModeloBlu.MPC.Limpiar<Facturas>();
                        App.ModeloBlu.ResumenFacturacion.Limpiar();
                        FijarCierre();
                        r.Codigo = 1;
                        r.Error = "";
                        r.Mensaje = "Cierre ejecutado exitosamente.";
                    } else{
                        r.Error = "No es posible realizar el cierre. El servidor no acepta la transacción";
                        Debug.WriteLine("No es posible realizar el cierre. El servidor no acepta la transacción");
                    }
                    
                }else{
                    r.Error = "No es posible realizar el cierre. No tiene facturas gestionadas.";
                    Debug.WriteLine("No es posible realizar el cierre. No tiene facturas gestionadas.");
                }
            }catch (Exception ex){
                // An exception keeps Codigo -1 and the default Error, while any data already
                // cleared before it stays cleared.
                Debug.WriteLine("Error> Cierre() " + ex.Message);
            }
            return r;
        }

        public Respuesta EnviarPendientes(){
            return App.ModeloBlu.MPC.EnviarPendientes();
        }

        public bool FueEjecutadoCierre(){
            bool rta = false;
            var s = App.ModeloBlu.MPC.Buscar(new Parametros {IdParametro="FechaCierre"});
            if (s.Count > 0){
                if (!String.IsNullOrEmpty(s[0].Dato)){//Si tiene algo es porque ya hizo un cierre
                    // The stored text is parsed with the invariant culture, matching how
                    // FijarCierre writes it. Only the calendar date is compared with the local
                    // current date, so a close made at 23:59 stops counting at midnight.
                    var dt = Convert.ToDateTime(s[0].Dato, CultureInfo.InvariantCulture);
                    var hoy = DateTime.Now;
                    if (hoy.Year == dt.Year & hoy.Month == dt.Month & hoy.Day == dt.Day){ //Si es el mismo dia, ya fué  realizado
                        rta = true;
                    }  
                }
            }
            return rta;
        }

        void FijarCierre(){
            Parametros p=new Parametros();
            p.IdParametro = "FechaCierre";
            // Local time written in invariant format, so FueEjecutadoCierre parses it the same way
            // whatever the device culture.
            p.Dato = DateTime.Now.ToString(CultureInfo.InvariantCulture);
            App.ModeloBlu.MPC.Guardar<Parametros>(p);
        }
    }

    public class ObjetoCierre
    {
        public int CantidadFacturasElaboradas { get; set; }
        public int TotalPagosContado { get; set; }
        public int TotalPagosContraEntrega { get; set; }
        public string[] LasFacturas { get; set; }
    }
}
