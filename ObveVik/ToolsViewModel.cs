/*
 * Drives a settings screen: picking and configuring a Bluetooth printer, and switching the service
 * route between Produccion and Pruebas. Either save method first clears the database on a worker
 * thread through LimpiarBaseDatos and then sets the route. The constructor reads the current
 * route, the Administrador role and the printer type from App.ModeloBlu, so that model must be
 * ready before this view model is built. Progress and results reach the view through Mensaje and
 * EnProgreso, whose change events are raised by hand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

namespace ObveVik
{
    class ToolsViewModel : ObjetoObservable
    {
        #region Propiedades
        public ObservableCollection<string> Dispositivos { get; set; }
        public ObservableCollection<string> Servicios { get; set; }

        public string DispositivoSeleccionado { get; set; }
        public string ServicioSeleccionado { get; set; }
        public string ImpresoraActual { get; set; }

        public ICommand ImpConfigCommand { get; private set; }
        public ICommand BorrarBDCommand { get; private set; }
        public ICommand GuardarServicioCommand { get; private set; }

        public bool EnProgreso { get; set; }
        public bool Validado { get; set; }
        public bool MostrarMensajes { get; set; }
        public bool EsImpresoraTSC { get; set; }
        public string Mensaje { get; set; }
        /// <summary>
        /// Backing field for Administrador. Its setter, unlike the auto-properties, raises its own
        /// change event.
        /// </summary>
        private bool _administrador = false;

        public bool Administrador
        {
            get { return _administrador; }
            set {
                _administrador = value;
                OnPropertyChanged("Administrador");
            }
        }
        #endregion

        #region Ctor
        public ToolsViewModel()
        {
            ImpConfigCommand = new Command(ConfigurarImpAsync);
            BorrarBDCommand = new Command(BorrarBDAsync);
            GuardarServicioCommand = new Command(GuardarServicioAsync);
            // These two strings must match the literals compared in GuardarServicioAsync and
            // GuardarServicio.
            Servicios = new ObservableCollection<string>(new List<String> { "Produccion", "Pruebas" });
            // The current route counts as Pruebas only if it contains the /ServicioPre/ segment;
            // any other route shows as Produccion.
            ServicioSeleccionado =
                App.ModeloBlu.MPC.GetRutaServicio().Contains("/ServicioPre/") ? "Pruebas" : "Produccion";

            Administrador = App.ModeloBlu.Acceso.GetRol("Administrador");
            EsImpresoraTSC = App.ModeloBlu.Impresor.TipoImpresoraEsTSC;
        }



        /// <summary>
        /// Only a negative Codigo from the clean-up stops the route switch. A Codigo of 0 shows the
        /// error text from LimpiarBaseDatos and still changes the route.
        /// </summary>
        private async void GuardarServicioAsync(object obj)
        {
            Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            EnProgreso = true;
            OnPropertyChanged("EnProgreso");
            try
            {
                var rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };
                // Any value other than exactly "Produccion" selects the test route.
                if (ServicioSeleccionado == "Produccion")
                {
                    rta = await LimpiarBaseDatos(rta);
                    EnProgreso = false;
                    OnPropertyChanged("EnProgreso");
                    if (rta.Codigo < 0) return;
                    App.ModeloBlu.MPC.ConfigurarRutaServicio(RutaServicio.Produccion);
                    DependencyService.Get<IMensaje>().AlertaCorta("Fue configurado: Producción");
                }
                else
                {
                    rta = await LimpiarBaseDatos(rta);
                    EnProgreso = false;
                    OnPropertyChanged("EnProgreso");
                    if (rta.Codigo < 0) return;
                    App.ModeloBlu.MPC.ConfigurarRutaServicio(RutaServicio.Pruebas);
                    DependencyService.Get<IMensaje>().AlertaCorta("Fue configurado: Pruebas");
                }


            }
            catch (Exception ex)
            {
                Mensaje = ex.Message;
                OnPropertyChanged("Mensaje");
                EnProgreso = false;
                OnPropertyChanged("EnProgreso");
            }
        }

        /// <summary>
        /// rta only supplies the starting value; it is replaced by LimpiarBD's result from a
        /// thread-pool task. EnProgreso is set false here without an event, and the callers raise
        /// it afterwards.
        /// </summary>
        private async Task<Respuesta> LimpiarBaseDatos(Respuesta rta)
        {
            Task t1 = new Task(() =>
            {
                rta = App.ModeloBlu.MPC.LimpiarBD();

            });
            t1.Start();
            await t1;
            // On success the message is shown along with a short alert; otherwise rta.Error is
            // shown.
            if (rta.Codigo > 0)
            {
                Mensaje = rta.Mensaje;
                OnPropertyChanged("Mensaje");
                DependencyService.Get<IMensaje>().AlertaCorta("Se limpio BD");
            }
            else
            {
                Mensaje = rta.Error;
                OnPropertyChanged("Mensaje");
            }
            EnProgreso = false;
            return rta;
        }

        private void BorrarBDAsync(object obj)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stores the device name that ConfigurarImpAsync will configure, so it must be set before
        /// that command runs.
        /// </summary>
        public void SetDispositivo(string imp)
        {
            DispositivoSeleccionado = imp;
            OnPropertyChanged("DispositivoSeleccionado");
        }

        /// <summary>
        /// Configures the selected device on a worker thread, using the TSC flag read at
        /// construction. On success, ImpresoraActual is re-read from the printer service rather
        /// than copied from the selection.
        /// </summary>
        private async void ConfigurarImpAsync(object obj)
        {
            Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            EnProgreso = true;
            OnPropertyChanged("EnProgreso");
            try
            {
                var rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };
                Task t1 = new Task(() =>
                {
                    rta = App.ModeloBlu.Impresor.ConfigurarImpresora(DispositivoSeleccionado, EsImpresoraTSC);

                });
                t1.Start();
                await t1;
                if (rta.Codigo > 0)
                {
                    Mensaje = rta.Mensaje;
                    OnPropertyChanged("Mensaje");
                    ImpresoraActual = App.ModeloBlu.Impresor.GetImpresoraConfigurada();
                    OnPropertyChanged("ImpresoraActual");
                    DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje);
                }
                else
                {
                    Mensaje = rta.Error;
                    OnPropertyChanged("Mensaje");
                }
                EnProgreso = false;
                OnPropertyChanged("EnProgreso");
            }
            catch (Exception ex)
            {
                Mensaje = ex.Message;
                OnPropertyChanged("Mensaje");
                EnProgreso = false;
                OnPropertyChanged("EnProgreso");
            }
        }

        /// <summary>
        /// Replaces the device collection with a new one from the printer service and refreshes the
        /// configured printer name. On error only Mensaje is set, and MostrarMensajes is left
        /// unchanged.
        /// </summary>
        public void GetDevicesBluetooth()
        {
            try
            {
                Dispositivos = App.ModeloBlu.Impresor.GetDispositivos();
                OnPropertyChanged("Dispositivos");
                ImpresoraActual = App.ModeloBlu.Impresor.GetImpresoraConfigurada();
                OnPropertyChanged("ImpresoraActual");
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Error: " + ex.Message);
                Mensaje = ex.Message;
                OnPropertyChanged("Mensaje");
            }
        }

        /// <summary>
        /// Only records the choice; the route changes when a save method runs.
        /// </summary>
        internal void SetServicio(string serv)
        {
            ServicioSeleccionado = serv;
            OnPropertyChanged("ServicioSeleccionado");
        }

        /// <summary>
        /// Clears the database synchronously on the caller's thread and returns the result without
        /// touching Mensaje or EnProgreso.
        /// </summary>
        public Respuesta BorrarDatos()
        {
            var rta = App.ModeloBlu.MPC.LimpiarBD();
            return rta;
        }

        /// <summary>
        /// Same steps as GuardarServicioAsync, except rta.Codigo is not checked, so the route is
        /// set whatever the clean-up returned.
        /// </summary>
        public async void GuardarServicio()
        {
            Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            EnProgreso = true;
            OnPropertyChanged("EnProgreso");
            try
            {
                var rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };
                if (ServicioSeleccionado == "Produccion")
                {
                    rta =await LimpiarBaseDatos(rta);
                    EnProgreso = false;
                    OnPropertyChanged("EnProgreso");
                    App.ModeloBlu.MPC.ConfigurarRutaServicio(RutaServicio.Produccion);
                    DependencyService.Get<IMensaje>().AlertaCorta("Fue configurado: Producción");
                }
                else
                {
                    rta =await LimpiarBaseDatos(rta);
                    EnProgreso = false;
                    OnPropertyChanged("EnProgreso");
                    App.ModeloBlu.MPC.ConfigurarRutaServicio(RutaServicio.Pruebas);
                    DependencyService.Get<IMensaje>().AlertaCorta("Fue configurado: Pruebas");
                }


            }
            catch (Exception ex)
            {
                Mensaje = ex.Message;
                OnPropertyChanged("Mensaje");
                EnProgreso = false;
                OnPropertyChanged("EnProgreso");
            }
        }
        #endregion
    }
}
