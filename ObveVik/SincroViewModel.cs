/*
 * Runs a synchronization of the app's entity types and reports progress as a growing text log in
 * Mensaje. The full run calls MPC.Sincronizar for each type in turn, appends one line per type
 * through Mostrar, and then refreshes the user's city and the tables. A second command syncs only
 * Destinatarios. _conErrores is reset at the start of each run and decides which closing line is
 * written.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObveVik
{
    public class SincroViewModel : ObjetoObservable
    {
        #region Propiedades

        public bool EnProgreso { get; set; }
        public string Mensaje { get; set; }
        public ICommand SincronizarCommand { get; private set; }
        public ICommand SincronizarDestinatariosCommand { get; private set; }
        /// <summary>
        /// Set by Mostrar when any step of the current run fails. It stays true until the next run
        /// starts.
        /// </summary>
        private bool _conErrores;
        #endregion

        #region Constructor
        public SincroViewModel()
        {
            SincronizarCommand = new Command(SincronizarAsync);
            SincronizarDestinatariosCommand = new Command(SincronizarDestinatariosAsync);
        }
        #endregion

        #region Métodos
        private async void SincronizarAsync()
        {
            try
            {
                Mensaje = string.Empty;
                OnPropertyChanged("Mensaje");
                EnProgreso = true;
                OnPropertyChanged("EnProgreso");
                var rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };
                Mensaje = "Iniciando sincronización...\r\n";
                _conErrores = false;
                OnPropertyChanged("Mensaje");
                // The first step runs on a thread-pool task. Since t1 is complete after the await,
                // each later ContinueWith on it starts its call at once as a new task.
                Task t1 = new Task(() =>
                    {
                        rta = App.ModeloBlu.MPC.Sincronizar<Acuerdos>();
                    });
                t1.Start();
                await t1;
                // Each sync call is awaited, and each Mostrar is waited on, before the next step
                // starts. Steps therefore run strictly in order and their log lines appear in that
                // order. A failing step is logged and the run goes on to the next type.
                t1.ContinueWith((p) => Mostrar(rta)).Wait();

                await t1.ContinueWith((p) => rta = App.ModeloBlu.MPC.Sincronizar<Ciudades>());
                t1.ContinueWith((p) => Mostrar(rta)).Wait();


                await t1.ContinueWith((p) => rta = App.ModeloBlu.MPC.Sincronizar<Clientes>());
                t1.ContinueWith((p) => Mostrar(rta)).Wait();
                await t1.ContinueWith((p) => rta = App.ModeloBlu.MPC.Sincronizar<Descuentos>());
                t1.ContinueWith((p) => Mostrar(rta)).Wait();

              
                await t1.ContinueWith((p) => rta = App.ModeloBlu.MPC.Sincronizar<OrigenDestino>());
                t1.ContinueWith((p) => Mostrar(rta)).Wait();
                //despues de las ciudades y de los clientes y los descuentos y las listas
                await t1.ContinueWith((p) => rta = App.ModeloBlu.MPC.Sincronizar<Tablas>());
                t1.ContinueWith((p) => Mostrar(rta)).Wait();
                await t1.ContinueWith((p) => rta = App.ModeloBlu.MPC.Sincronizar<ResolucionFactura>());
                t1.ContinueWith((p) => Mostrar(rta)).Wait();
                await t1.ContinueWith((p) => rta = App.ModeloBlu.MPC.Sincronizar<Destinatarios>());
                t1.ContinueWith((p) => Mostrar(rta)).Wait();
                await t1.ContinueWith((p) => rta = App.ModeloBlu.MPC.Sincronizar<NumerosGuia>());
                t1.ContinueWith((p) => Mostrar(rta)).Wait();

                // These calls come only after the last sync step has finished.
                App.ModeloBlu.Liquidador.SetCiudadUsuario(App.ModeloBlu.Acceso.Usuario.IdCiudad);
                App.ModeloBlu.LasTablas.CargarTablas();
        
                App.ModeloBlu.LasTablas.SetPropiedadesEnvio();
                EnProgreso = false;
                OnPropertyChanged("EnProgreso");
                // For example, if only Ciudades failed, the log holds eight success lines and one
                // error line and ends with the "with errors" message.
                Mensaje += _conErrores ? "La sincronización terminó con errores, vuelva a intentarlo." : "La sincronización terminó correctamente.";
                OnPropertyChanged("Mensaje");
            }
            catch (Exception ex)
            {
                // An exception skips the remaining steps. Its text is appended to whatever log has
                // already been built.
                EnProgreso = false;
                OnPropertyChanged("EnProgreso");
                Mensaje += "Ocurrió un error, vuelva a intertarlo. (" + ex.Message + ")";
                OnPropertyChanged("Mensaje");
                Debug.WriteLine(ex);
            }
        }


        /// <summary>
        /// Same flow as SincronizarAsync but for Destinatarios alone. It does not set the user's
        /// city or reload the tables.
        /// </summary>
        private async void SincronizarDestinatariosAsync(object obj)
        {
            try
            {
                {
                    Mensaje = string.Empty;
                    OnPropertyChanged("Mensaje");
                    EnProgreso = true;
                    OnPropertyChanged("EnProgreso");
                    var rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };
                    Mensaje = "Iniciando sincronización de Destinatarios...\r\n";
                    _conErrores = false;
                    OnPropertyChanged("Mensaje");
                    Task t1 = new Task(() =>
                    {
                        rta = App.ModeloBlu.MPC.Sincronizar<Destinatarios>();
                    });
                    t1.Start();
                    await t1;
                    t1.ContinueWith((p) => Mostrar(rta)).Wait();
                    EnProgreso = false;
                    OnPropertyChanged("EnProgreso");
                    Mensaje += _conErrores ? "La sincronización terminó con errores, vuelva a intentarlo." : "La sincronización terminó correctamente.";
                    OnPropertyChanged("Mensaje");
                }
            }
            catch (Exception ex)
            {
                EnProgreso = false;
                OnPropertyChanged("EnProgreso");
                Mensaje += "Ocurrió un error, vuelva a intertarlo. (" + ex.Message + ")";
                OnPropertyChanged("Mensaje");
                Debug.WriteLine(ex);
            }
        }

        /// <summary>
        /// A Codigo above zero counts as success and logs rta.Mensaje. Zero or below logs rta.Error
        /// and sets _conErrores with |=, so a later success cannot clear it.
        /// </summary>
        private void Mostrar(Respuesta rta)
        {
            Mensaje += rta.Codigo > 0 ? rta.Mensaje + "\r\n" : rta.Error + "\r\n";
            _conErrores |= rta.Codigo <= 0;
            OnPropertyChanged("Mensaje");
        }
        #endregion
    }
}
