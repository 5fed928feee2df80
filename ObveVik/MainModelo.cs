/*
 * Root model that builds and holds one instance of every sub-model and of the persistence and
 * communications module, and carries the device identity and app version. The constructor sets the
 * currency separators on the shared static culture, creates MPC before the other models, and reads
 * the version name from the platform IDispositivo service. GetDeviceIdAsync gets the device id
 * from the platform, or else from a stored or newly generated id. It then writes that id into
 * App.ModeloBlu, into the IdMaquina parameter through Acceso.SetID, and calls
 * Login.Instancia.Actualizar.
 */
using ObveVik.Interfaces;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObveVik
{
    public class MainModelo
    {
        /// <summary>
        /// Static and shared by every instance; each constructor run sets its currency group
        /// separator to "." and its decimal separator to "," again.
        /// </summary>
        public static CultureInfo MiCultura = new CultureInfo("es-CO");
        public ModeloUsuarioAcceso   Acceso           { get; set; }        
        public ModeloClientes        LosClientes      { get; set; }
        public ModeloLiquidacion     Liquidador       { get; set; }
        public ModeloPaquetes        LosPaquetes      { get; set; }
        public ModeloFacturacion     ModeloFac        { get; set; }
        public ModeloResumen         ResumenFacturacion { get; set; }
        public ModeloImpresion       Impresor         { get; set; }
        public TablasParametricas    LasTablas        { get; set; }
        public ModeloCierre          ElCierre         { get; set; }
        public ModuloPersistenciaComunicaciones
                                     MPC              { get; set; }
        public string IdMaquina { get;  set; }
        public string Version { get; internal set; }
        public string IdDispositivoBD { get; set; }
        /// <summary>
        /// Public field that starts true; TablasParametricas.SetPropiedadesEnvio replaces it with
        /// the boolean parsed from table 8 when that table has a row.
        /// </summary>
        public bool FacturacionAlternativa = true;

        public MainModelo()
        {
            MiCultura.NumberFormat.CurrencyGroupSeparator = ".";
            MiCultura.NumberFormat.CurrencyDecimalSeparator = ",";
            MPC = new ModuloPersistenciaComunicaciones();
            Acceso = new ModeloUsuarioAcceso();
            LosClientes = new ModeloClientes();
            Liquidador = new ModeloLiquidacion();
            LosPaquetes = new ModeloPaquetes();
            ModeloFac = new ModeloFacturacion();
            ResumenFacturacion = new ModeloResumen();
            Impresor = new ModeloImpresion();
            LasTablas = new TablasParametricas();
            ElCierre = new ModeloCierre();
            // Runs last; if the platform service throws, Version stays null and the error goes
            // only to debug output.
            GetVersionName() ;
        }

        /// <summary>
        /// Este método debe correr en otro hilo, cuando 
        /// el resultado es para guardar en BD local.
        /// </summary>
        public async Task GetDeviceIdAsync()
        {
            try
            {
                IdMaquina = DependencyService.Get<IDispositivo>().IdDispositivo;
                // A null or empty platform id triggers GenerarIdMaquina, which first tries the
                // stored id and generates a new one only when none is stored.
                if (string.IsNullOrEmpty(IdMaquina)) IdMaquina = await GenerarIdMaquina();  // esto dura un momento.

                // Writes onto the App.ModeloBlu instance, whose IdDispositivoBD
                // ModeloUsuarioAcceso.ValidarUsuario prefers over IdMaquina when building the
                // session serial.
                App.ModeloBlu.IdDispositivoBD = IdMaquina;
                // SetID saves the id in the IdMaquina parameter only when that parameter does not
                // exist yet, so a value already stored is kept.
                App.ModeloBlu.Acceso.SetID(IdMaquina);
                Login.Instancia.Actualizar();
            }
            catch(Exception ex)
            {
                // Any failure, including one from the Actualizar call, is swallowed here, and the
                // id fields keep whatever was assigned before the throw.
                Debug.WriteLine("<Error> No se pudo leer el Id del dispositivo. " + ex.Message);
            }   
        }

        /// <summary>
        /// Este método devuelve el identificador del Dispositivo. (Id de la máquina).
        /// Si no hay uno almacenado, genera uno nuevo y lo almacena.
        /// </summary>
        /// <returns></returns>
        private async Task<string> GenerarIdMaquina()
        {
            string identificador;
            identificador = DependencyService.Get<Interfaces.IGestionIdDispositivo>().GetIdDispositivoAlmacenado();

            if(string.IsNullOrEmpty(identificador))
            {
                identificador = Generador.GenIdDispositivo();
                if (!string.IsNullOrEmpty(identificador))
                {
                    // A generated id is persisted only when non-empty, so an empty result is
                    // returned without being stored and generation runs again on the next call.
                    DependencyService.Get<Interfaces.IGestionIdDispositivo>().AlmacenarId(identificador);
                }
            }
            return identificador;
        }

        public void GetVersionName()
        {
            try
            {
                Version = DependencyService.Get<IDispositivo>().VersionName;
            }
            catch(Exception ex)
            {
                Debug.WriteLine("<Error> No se pudo obtener la versión de la aplicación. " + ex.Message);
            }
        }
    }
}
