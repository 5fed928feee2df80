/*
 * View model for the recipient tab. Its text properties read and write the shared liquidator
 * directly, so edits go straight into the invoice being built. It also holds the destination
 * cities, a filtered copy for the picker, and suggestion lists. Actualizar reloads all of these
 * lists and must run before Filtrar has anything to match.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ObveVik
{
    public class DestinatarioViewModel : ObjetoObservable
    {
        /// <summary>
        /// This is the full city list from the last Actualizar; it is empty until then, so Filtrar
        /// returns nothing before that.
        /// </summary>
        List<OrigenDestino> _ciudades = new List<OrigenDestino>();

        ModeloLiquidacion Liquidador => App.ModeloBlu.Liquidador;

        public string Ciudad { get; set; }
        public ObservableCollection<OrigenDestino> ListaCiudadesFiltradas { get; set; }
        public ObservableCollection<Destinatarios> sugDestinatarios { get; set; }
        public ObservableCollection<string> sugObservaciones { get; set; }
        public ObservableCollection<string> sugAnexos { get; set; }

        public string Destinatario { get { return Liquidador.NombreDestino; } set { Liquidador.NombreDestino = value; OnPropertyChanged("Destinatario"); } }
        public string Identificacion { get { return Liquidador.IdentificacionDestino; } set { Liquidador.IdentificacionDestino = value; OnPropertyChanged("Identificacion"); } }
        public string Direccion { get { return Liquidador.DireccionDestino; } set { Liquidador.DireccionDestino = value; OnPropertyChanged("Direccion"); } }
        public string Celular { get { return Liquidador.CelularDestino; } set { Liquidador.CelularDestino = value; OnPropertyChanged("Celular"); } }
        public string Email { get { return Liquidador.EmailDestino; } set { Liquidador.EmailDestino = value; OnPropertyChanged("Email"); } }
        public string Observacion { get { return Liquidador.Obs; } set { Liquidador.Obs = value; OnPropertyChanged("Observacion"); } }
        public string Anexo { get { return Liquidador.Anexo; } set { Liquidador.Anexo = value; OnPropertyChanged("Anexo"); } }

        public void PonerCiudad(OrigenDestino destino)
        {
            var res = Liquidador.SetDestino(destino);
            // When Codigo is above zero, the chosen city's name is shown; otherwise the error text
            // from SetDestino ends up in Ciudad.
            Ciudad = res.Codigo > 0 ? destino.CiudadDestino : res.Error;
            OnPropertyChanged("Ciudad");
            // Recipient suggestions are read again after SetDestino, and the costs view model is
            // then told the city changed.
            sugDestinatarios = Liquidador.DestinatariosClienteActual;
            OnPropertyChanged("sugDestinatarios");
            CostosViewModel.ActualizarPorCambioCiudad();
        }

        public void Filtrar(string texto)
        {
            // Case-insensitive substring match on the city name. Null or empty text matches every
            // named city, because IndexOf of an empty string is 0. Cities with a null name are
            // dropped, since null >= 0 is false.
            ListaCiudadesFiltradas = new ObservableCollection<OrigenDestino>(
                _ciudades.Where(c => c.CiudadDestino?.IndexOf(texto ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0));
            OnPropertyChanged("ListaCiudadesFiltradas");
        }

        public void LimpiarValores()
        {
            Ciudad = string.Empty;
            // A null property name tells bindings that every property changed, so all fields
            // re-read the liquidator.
            OnPropertyChanged(null);
        }

        public void Actualizar()
        {
            _ciudades = Liquidador.GetCiudadesDestino();
            ListaCiudadesFiltradas = new ObservableCollection<OrigenDestino>(_ciudades);
            sugDestinatarios = Liquidador.DestinatariosClienteActual;
            sugObservaciones = App.ModeloBlu.LasTablas.TiposObservacion;
            sugAnexos = App.ModeloBlu.LasTablas.TiposAnexos;
            OnPropertyChanged(null);
        }
    }
}
