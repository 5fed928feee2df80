/*
 * View model for the sender page. It reads and writes through to the shared liquidator and the
 * selected client on App.ModeloBlu rather than keeping its own copies. Client fields are read-only
 * and are null when no client is selected. Sender fields write into the liquidator without raising
 * change notifications. Actualizar reloads the city cache and announces every property, Filtrar
 * narrows the cached list, and SetCiudadOrigen stores the chosen city and has CostosViewModel
 * recalculate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ObveVik
{
    public class RemitenteViewModel : ObjetoObservable
    {
        /// <summary>
        /// Cache of all cities from the last Actualizar. Filtrar always works from this list, not
        /// from the already filtered one.
        /// </summary>
        List<Ciudades> _ciudades = new List<Ciudades>();

        ModeloLiquidacion Liquidador => App.ModeloBlu.Liquidador;
        Clientes ClienteActual => App.ModeloBlu.LosClientes.ClienteSeleccionado;

        public bool ConFacturacionAlternativa => App.ModeloBlu.FacturacionAlternativa;
        public bool TGLiquidacion
        {
            get { return Liquidador.TipoGestionLiquidacion.FE; }
            // MensajeFE is raised too because its text is built from the same
            // TipoGestionLiquidacion object.
            set { Liquidador.TipoGestionLiquidacion.FE = value; OnPropertyChanged("TGLiquidacion"); OnPropertyChanged("MensajeFE"); }
        }
        public string MensajeFE => "Se generará una " + Liquidador.TipoGestionLiquidacion.Titulo + ".";

        public string Cliente => ClienteActual?.RazonSocial;
        public string Identificacion => ClienteActual?.Identificacion;
        public string Contacto => ClienteActual?.Contacto;
        public string Direccion => ClienteActual?.Direccion;
        public string Telefono => ClienteActual?.Telefono;
        public string Celular => ClienteActual?.Celular;
        public string Email => ClienteActual?.Email;
        public string Ciudad => Liquidador.GetCiudadOrigen();
        /// <summary>
        /// True only when a client is selected and its credit type is exactly the string "4". With
        /// no client the comparison is null == "4", which gives false.
        /// </summary>
        public bool Corretaje => ClienteActual?.IdTipoCredito == "4";
        /// <summary>
        /// Replaced by a new collection on each refresh or filter rather than edited in place, so
        /// the list only rebinds when a change notification is raised for it.
        /// </summary>
        public ObservableCollection<Ciudades> ListaCiudadesOrigenFiltradas { get; set; }

        public string NombreRemitente { get { return Liquidador.NombreRemitente; } set { Liquidador.NombreRemitente = value; } }
        public string IdentificacionRemitente { get { return Liquidador.IdentificacionRemitente; } set { Liquidador.IdentificacionRemitente = value; } }
        public string DireccionRemitente { get { return Liquidador.DireccionRemitente; } set { Liquidador.DireccionRemitente = value; } }
        public string TelefonoRemitente { get { return Liquidador.TelefonoRemitente; } set { Liquidador.TelefonoRemitente = value; } }
        public string EmailRemitente { get { return Liquidador.EmailRemitente; } set { Liquidador.EmailRemitente = value; } }

        public void Actualizar()
        {
            _ciudades = Liquidador.GetCiudades();
            ListaCiudadesOrigenFiltradas = new ObservableCollection<Ciudades>(_ciudades);
            // A null property name tells bindings that every property changed, which includes the
            // replaced city list.
            OnPropertyChanged(null);
        }

        public void LimpiarValores()
        {
            // Only the FE flag is reset here; the sender fields in the liquidator keep their
            // values.
            Liquidador.TipoGestionLiquidacion.FE = false;
            OnPropertyChanged(null);
        }

        internal void Filtrar(string texto)
        {
            ListaCiudadesOrigenFiltradas = new ObservableCollection<Ciudades>(
                _ciudades.Where(c => c.Nombre?.IndexOf(texto ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0));
            OnPropertyChanged("ListaCiudadesOrigenFiltradas");
        }

        internal void SetCiudadOrigen(Ciudades ciudad)
        {
            // Only the city id is stored. Costs are recalculated before Ciudad is announced.
            Liquidador.SetCiudadUsuario(ciudad.IdCiudad);
            CostosViewModel.ActualizarPorCambioCiudad();
            OnPropertyChanged("Ciudad");
        }
    }
}
