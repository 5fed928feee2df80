/*
 * Lists invoices with totals split by payment form, filters them by client name, and reprints an
 * invoice or a range of its labels. CargarFacturas must run first, because it loads the list that
 * Filtrar searches and CalcularTotales sums. SetFacturaSeleccionada sets the default label range
 * and opens the range panel. ImprimirEtiquetasCommand then checks the range against that invoice
 * and prints on a worker thread. Change events are raised by hand after each assignment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

namespace ObveVik
{
    public class ResumenPagosViewModel : ObjetoObservable
    {
        #region Propiedades
        public string TotalContado { get; set; }
        public string TotalContraentrega { get; set; }
        public string Total { get; set; }
        public bool MostrarRangoEtiquetas { get; set; }
        public int InicioRango { get; set; }
        public int FinalRango { get; set; }
        public bool EnProgreso { get; set; }
        public bool MostrarMensajes { get; set; }
        public string Mensaje { get; set; }
        /// <summary>
        /// Invoice whose labels the command prints. Only SetFacturaSeleccionada sets it, so that
        /// method must be called before the command runs.
        /// </summary>
        private Facturas FacturaSeleccionada { get; set; }
        public ICommand ImprimirEtiquetasCommand { get; private set; }
        /// <summary>
        /// Unfiltered invoices from CargarFacturas. Filtrar always starts from this list, so
        /// filters do not stack.
        /// </summary>
        private List<Facturas> _listaFacturas = null;
        #endregion

        #region Ctor

        public ResumenPagosViewModel()
        {
            ImprimirEtiquetasCommand = new Command(ImprimirEtiquetasAsync);
        }

        public ObservableCollection<Facturas> ListaFacturasFiltradas { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Defaults the range to the whole invoice (for example, Cantidad 4 gives labels 1 to 4),
        /// hides any old message, and shows the range panel.
        /// </summary>
        internal void SetFacturaSeleccionada(Facturas factura)
        {
            MostrarMensajes = false;
            OnPropertyChanged("MostrarMensajes");
            InicioRango = 1;
            OnPropertyChanged("InicioRango");
            FinalRango = (int)factura.Cantidad;
            OnPropertyChanged("FinalRango");
            MostrarRangoEtiquetas = true;
            OnPropertyChanged("MostrarRangoEtiquetas");
            FacturaSeleccionada = factura;
        }

        internal void MostrarMensaje()
        {
            MostrarMensajes = true;
            OnPropertyChanged("MostrarMensajes");
        }

        public void CargarFacturas()
        {
            App.ModeloBlu.ResumenFacturacion.CargarLista();
            _listaFacturas = App.ModeloBlu.ResumenFacturacion.ListaFacturas;
            CalcularTotales(_listaFacturas);
            ListaFacturasFiltradas = new ObservableCollection<Facturas>(App.ModeloBlu.ResumenFacturacion.ListaFacturas);
            OnPropertyChanged("ListaFacturasFiltradas");
        }

        /// <summary>
        /// Reprints synchronously on the caller's thread and discards the result. It raises
        /// MostrarRangoEtiquetas without changing its value.
        /// </summary>
        public void ImprimirEtiqueta(Facturas item, int inicio, int final)
        {
            OnPropertyChanged("MostrarRangoEtiquetas");
            App.ModeloBlu.ModeloFac.ReimprimirEtiqueta(item, inicio, final);
        }

        public void OcultarMensaje()
        {
            MostrarMensajes = false;
            OnPropertyChanged("MostrarMensajes");
        }

        internal void ImprimirFactura(Facturas item)
        {
            App.ModeloBlu.ModeloFac.ReimprimirFactura(item);
        }

        public void MostrarRango()
        {
            MostrarRangoEtiquetas = true;
            OnPropertyChanged("MostrarRangoEtiquetas");
        }

        public void OcultarRango()
        {
            MostrarRangoEtiquetas = false;
            OnPropertyChanged("MostrarRangoEtiquetas");
        }

        /// <summary>
        /// Matches client names containing text, ignoring case; invoices with a null name never
        /// match. Totals are recomputed for the matching subset, so they follow what is shown.
        /// </summary>
        internal void Filtrar(string text)
        {
            var fil = _listaFacturas.FindAll(x => x.NombreCliente?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            CalcularTotales(fil);
            ListaFacturasFiltradas = new ObservableCollection<Facturas>(fil);
            OnPropertyChanged("ListaFacturasFiltradas");
        }

        /// <summary>
        /// FormaPago equal to "contado" in any letter case adds to TotalContado, any other form
        /// adds to TotalContraentrega, and Total is the sum of both. For example, 20000 contado
        /// plus 5000 and 3000 of other forms gives Total 28000, contado 20000 and contraentrega
        /// 8000. Each value is formatted as currency with no decimals in MainModelo.MiCultura.
        /// </summary>
        private void CalcularTotales(List<Facturas> listaFacturas)
        {
            int total = 0;
            int totalCon = 0;
            int totalContra = 0;
            // A null list falls back to the invoices loaded by MPC.Cargar. An empty list shows
            // three zero totals.
            if (listaFacturas == null)
            {
                listaFacturas = App.ModeloBlu.MPC.Cargar<Facturas>();
            }
            if (listaFacturas != null)
            {
                foreach (var factura in listaFacturas)
                {
                    if (factura.FormaPago.ToLower() == "contado")
                    {
                        totalCon = totalCon + factura.Total.Value;
                    }
                    else
                    {
                        totalContra = totalContra + factura.Total.Value;
                    }
                    total = total + factura.Total.Value;
                }
            }
            Total = string.Format(MainModelo.MiCultura, "{0:C0}", total);
            OnPropertyChanged("Total");
            TotalContado = string.Format(MainModelo.MiCultura, "{0:C0}", totalCon);
            OnPropertyChanged("TotalContado");
            TotalContraentrega = string.Format(MainModelo.MiCultura, "{0:C0}", totalContra);
            OnPropertyChanged("TotalContraentrega");
        }

        private async void ImprimirEtiquetasAsync()
        {
            Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            // A valid range starts at 1 or more, ends no later than the invoice's Cantidad, and
            // does not run backwards. With Cantidad 5, 2..4 passes, while 0..3, 4..2 and 1..6
            // fail.
            if (InicioRango > 0 && FinalRango <= FacturaSeleccionada.Cantidad && (FinalRango >= InicioRango))
            {
                EnProgreso = true;
                OnPropertyChanged("EnProgreso");
                MostrarMensajes = true;
                OnPropertyChanged("MostrarMensajes");
                try
                {
                    var rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };
                    // The reprint runs on a thread-pool task. Any exception it throws is rethrown
                    // by await t1 and caught below, where EnProgreso is also cleared.
                    Task t1 = new Task(() =>
                    {
                        rta = App.ModeloBlu.ModeloFac.ReimprimirEtiqueta(FacturaSeleccionada, InicioRango, FinalRango);

                    });
                    t1.Start();
                    await t1;
                    // On success the range panel closes and the message is repeated as a short
                    // alert. On failure the panel stays open so the range can be corrected.
                    if (rta.Codigo > 0)
                    {
                        Mensaje = rta.Mensaje;
                        OnPropertyChanged("Mensaje");
                        DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje);
                        MostrarRangoEtiquetas = false;
                        OnPropertyChanged("MostrarRangoEtiquetas");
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
            else
            {
                MostrarMensajes = true;
                OnPropertyChanged("MostrarMensajes");
                Mensaje = "Ingrese un intervalo valido.";
                OnPropertyChanged("Mensaje");
            }
        }

        /// <summary>
        /// Makes this invoice the current one in the invoice model, looked up by its IdFactura.
        /// </summary>
        public void SetVerFacturaSeleccionada(Facturas item)
        {
            App.ModeloBlu.ModeloFac.SetFacturaActual(item.IdFactura, true);
        }
        #endregion
    }
}
