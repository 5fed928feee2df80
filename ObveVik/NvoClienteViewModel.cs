/*
 * Backs a new-client form: it holds the entered fields, a filterable city list and the city picked
 * from it, then submits a client record on a worker thread. CargarCiudades must run before Filtrar
 * or GetCiudades, because both read the full list it loads. The auto-properties do not raise
 * change events, so each assignment is followed by an explicit OnPropertyChanged call. On success,
 * CrearClienteCommand closes the current page and clears the form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObveVik
{
    public class NvoClienteViewModel : ObjetoObservable
    {
        #region Propiedades
        /// <summary>
        /// Full city list as loaded by CargarCiudades; every filter is applied to this list.
        /// </summary>
        private List<Ciudades> _listaCiudades;
        private ObservableCollection<Ciudades> _listaCiudadesFiltradas;
        /// <summary>
        /// City chosen through SetCiudad. Validation checks its IdCiudad, not the Ciudad text, and
        /// that IdCiudad is what is sent with the new client.
        /// </summary>
        private Ciudades _ciudadActual;

        public string Identificacion { get; set; }
        public string RazonSocial { get; set; }
        public string CLiente { get; set; }
        public string Contacto { get; set; }
        public string Ciudad { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string Celular { get; set; }
        public bool EnProgreso { get; set; }
    

        /// <summary>
        /// Sets both the selected city object and its display name. Typing into Ciudad alone leaves
        /// _ciudadActual unchanged, so the form would still fail validation.
        /// </summary>
        internal void SetCiudad(Ciudades item)
        {
            _ciudadActual = item;
            Ciudad = item.Nombre;
            OnPropertyChanged("Ciudad");
        }

        public bool Validado { get; set; }
        public bool MostrarMensajes { get; set; }
        public string Mensaje { get; set; }
        public Ciudades CiudadActual { get { return _ciudadActual; } }
        #endregion

        #region obserbable
        public ObservableCollection<Ciudades> ListaCiudadesFiltradas
        {
            get { return _listaCiudadesFiltradas; }
            set { _listaCiudadesFiltradas = value; }
        }
        #endregion

        #region Ctor

        public NvoClienteViewModel()
        {
            CrearClienteCommand = new Command(CrearClienteAsync);

        }

        public void CargarCiudades()
        {
            _listaCiudades = App.ModeloBlu.MPC.Cargar<Ciudades>();
            ListaCiudadesFiltradas = new ObservableCollection<Ciudades>(_listaCiudades);
            OnPropertyChanged("ListaCiudadesFiltradas");
        }

        /// <summary>
        /// Resets the visible list to all cities and returns the full list.
        /// </summary>
        public List<Ciudades> GetCiudades()
        {
            _listaCiudadesFiltradas = new ObservableCollection<Ciudades>(_listaCiudades);
            OnPropertyChanged("ListaCiudadesFiltradas");
            return _listaCiudades;
        }

        /// <summary>
        /// Keeps cities whose name or department contains text, ignoring case. A null field counts
        /// as no match, and an empty text matches every city that has a non-null name or
        /// department. The notification makes the view re-read ListaCiudadesFiltradas from the
        /// replaced backing field.
        /// </summary>
        internal void Filtrar(string text)
        {
            var fil = _listaCiudades?.FindAll(x => x.Nombre?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 |
                                                   x.Departamento?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            _listaCiudadesFiltradas = new ObservableCollection<Ciudades>(fil);
            OnPropertyChanged("ListaCiudadesFiltradas");
        }


        #endregion

        #region Commands
        public ICommand CrearClienteCommand { get; private set; }
        #endregion

        #region Methods
        private async void CrearClienteAsync()
        {
            // Required fields are identification, business name, contact, address, a city picked
            // via SetCiudad, and at least one of Telefono or Celular. For example, Celular filled
            // and Telefono empty passes. CLiente is neither checked nor sent.
            if (!string.IsNullOrEmpty(Identificacion) &&
                            !string.IsNullOrEmpty(RazonSocial) &&
                            !string.IsNullOrEmpty(Contacto) &&
                            !string.IsNullOrEmpty(Direccion) &&
                            (!string.IsNullOrEmpty(Telefono) || !string.IsNullOrEmpty(Celular)) &&
                            !string.IsNullOrEmpty(_ciudadActual?.IdCiudad))
            {
                var rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };
                var cli = new Clientes
                {
                    Identificacion = Identificacion,
                    RazonSocial = RazonSocial,
                    Contacto = Contacto,
                    Direccion = Direccion,
                    Telefono = Telefono,
                    Celular = Celular,
                    IdCiudad = _ciudadActual.IdCiudad
                };
                
                // CrearCliente runs on a thread-pool task. The lambda captures rta, and rta is
                // only read after await t, once the worker has stored its result.
                Task t = new Task(() =>
                {
                    rta = App.ModeloBlu.LosClientes.CrearCliente(cli);
                });
                t.Start();
                await t;
                // A positive Codigo means success. Zero or negative shows rta.Error and keeps the
                // page open.
                if (rta.Codigo > 0)
                {
                    MostrarMensajes = true;
                    OnPropertyChanged("MostrarMensajes");
                    Mensaje = rta.Mensaje;
                    OnPropertyChanged("Mensaje");
                    await Application.Current.MainPage.Navigation.PopAsync();
                    LimpiarValores();
                    Mensaje = string.Empty;
                    OnPropertyChanged("Mensaje");
                    DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje);
                }
                else
                {
                    MostrarMensajes = true;
                    OnPropertyChanged("MostrarMensajes");
                    Mensaje = rta.Error;
                    OnPropertyChanged("Mensaje");
                }
            }
            else
            {
                MostrarMensajes = true;
                OnPropertyChanged("MostrarMensajes");
                Mensaje = "Se debe completar toda la información antes de enviar";
                OnPropertyChanged("Mensaje");
            }
        }


        /// <summary>
        /// Clears every input and the selected city, so a later submit fails until a city is chosen
        /// again. Mensaje and MostrarMensajes are left as they are.
        /// </summary>
        public void LimpiarValores()
        {
            Identificacion = string.Empty;
            OnPropertyChanged("Identificacion");
            RazonSocial = string.Empty;
            OnPropertyChanged("RazonSocial");
            CLiente = string.Empty;
            OnPropertyChanged("CLiente");
            Contacto = string.Empty;
            OnPropertyChanged("Contacto");
            Ciudad = string.Empty;
            _ciudadActual = null;
            OnPropertyChanged("Ciudad");
            Direccion = string.Empty;
            OnPropertyChanged("Direccion");
            Telefono = string.Empty;
            OnPropertyChanged("Telefono");
            Celular = string.Empty;
            OnPropertyChanged("Celular");

         
        }

        /// <summary>
        /// Empties and hides the message area, which LimpiarValores does not touch.
        /// </summary>
        public void LimpiarMensaje()
        {
            Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            MostrarMensajes = false;
            OnPropertyChanged("MostrarMensajes");
        }
        #endregion
    }
}
