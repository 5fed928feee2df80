/*
 * Keeps the loaded client list and a filtered copy that the list page binds to, and records the
 * chosen client both here and in App.ModeloBlu. CargarClientes has to run before the other
 * methods, since they all read _listaClientes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Collections.ObjectModel;


namespace ObveVik
{
    public class ClientesViewModel : ObjetoObservable
    {
        List<Clientes> _listaClientes;
        int _cantidadFiltrados;
        int _cantidadTotal;
        public Clientes ClienteActual { get; private set; }
        public ObservableCollection<Clientes> ListaClientesFiltrados { get; set; }
        public ClientesViewModel()
        {
           
        }
        
        public void SetClienteActual(Clientes cli)
        {
            ClienteActual = cli;
            App.ModeloBlu.LosClientes.SetCliente(cli);
        }
        internal string CantidadClientes()
        {
            // Gives the filtered count over the total, so 3 matches out of 120 clients reads
            // 3/120.
            return _cantidadFiltrados.ToString()+"/"+_cantidadTotal.ToString();
        }
        public int GetCountClientes()
        {
            // Resets the filtered list to every client but raises no PropertyChanged, unlike the
            // other methods that rebuild it.
            ListaClientesFiltrados = new ObservableCollection<Clientes>(_listaClientes);
            return _listaClientes.Count();
        }
        public List<Clientes> GetClientes()
        {
            ListaClientesFiltrados = new ObservableCollection<Clientes>(_listaClientes);
            _cantidadFiltrados = _listaClientes.Count();
            OnPropertyChanged("ListaClientesFiltrados");
            return _listaClientes;
        }
        internal void Filtrar(string text)
        {
            // A null Contacto or RazonSocial gives a null comparison, which counts as no match, so
            // either field alone can match. The search ignores case, so ana matches Mariana at
            // index 3, and an empty text matches any client with a non-null field.
            List<Clientes> filtro = _listaClientes.FindAll(x => x.Contacto?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || x.RazonSocial?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);

            ListaClientesFiltrados = new ObservableCollection<Clientes>(filtro);
            _cantidadFiltrados = ListaClientesFiltrados.Count();
            _cantidadTotal = _listaClientes.Count();
            OnPropertyChanged("ListaClientesFiltrados");
        }
        public void CargarClientes()
        {
            _listaClientes = App.ModeloBlu.MPC.Cargar<Clientes>();
            ListaClientesFiltrados = new ObservableCollection<Clientes>(_listaClientes);
            _cantidadTotal = _listaClientes.Count();
            _cantidadFiltrados = _listaClientes.Count();
            OnPropertyChanged("ListaClientesFiltrados");
        }
    }
}
