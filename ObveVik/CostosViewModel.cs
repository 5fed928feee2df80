/*
 * Copies package counts, weights and currency-formatted liquidation amounts from App.ModeloBlu
 * into bindable string properties, and raises OnPropertyChanged after each assignment. The
 * constructor fills the discount lists, wires the command and stores itself in a static field, so
 * that ActualizarPorCambioCiudad can refresh the most recently built instance. The discount
 * setters parse the picked string, pass it to the liquidator and then refresh everything through
 * Actualizar. The command runs a chain of checks, consolidates the invoice on a background task,
 * and then either navigates to Factura.Instancia or shows the error in Mensaje, with EnProgreso
 * true for the whole run.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObveVik
{
    public class CostosViewModel : ObjetoObservable
    {
        /// <summary>
        /// Each construction overwrites this field; until one instance exists it is null.
        /// </summary>
        private static CostosViewModel Instancia;

        #region Field databinding

        /// <summary>
        /// These auto-properties raise no notification on their own, so every assignment must be
        /// followed by OnPropertyChanged with the matching name, as Actualizar does.
        /// </summary>
        public string Cantidad { get; set; }

        public string Peso { get; set; }

        public string FormaDePago { get; set; }

        public string ModalidaddePago { get; set; }

        public string ValorDeclaradoTotal { get; set; }
        #region Flete
        public string ValorFlete { get; set; }

        public string DescuentoFlete { get; set; }
        #endregion Flete

        #region Manejo
        public string Manejo { get; set; }

        public string DescuentoManejo { get; set; }
        #endregion Manejo

        public string Total { get; set; }

        public ObservableCollection<string> FormasdePago { get; set; }

        public ObservableCollection<string> ModalidadesdePago { get; set; }

        public ObservableCollection<string> DescuentosManejo { get; set; }

        public ObservableCollection<string> DescuentosFlete { get; set; }

        public bool EsClienteEsporadico { get; set; }

        public bool EsReexpedicion { get; set; }

        public string Tarifa { get; set; }

        public string Ruta { get; set; }

        public bool EnProgreso { get; set; }

        public string Mensaje { get; set; }

        public bool TieneCorretaje { get; set; }
        #endregion Field databinding

        private bool _MostrarMensajes;

        public ICommand LiquidacionCommand { get; private set; }

        internal void SetDctoFlete(string item)
        {
            // Parsing with the invariant culture means "5" becomes 5m whatever the device culture
            // is; a non-numeric item throws FormatException, which nothing here catches.
            App.ModeloBlu.Liquidador.SetDescuentoFlete(Decimal.Parse(item, NumberStyles.Currency, CultureInfo.InvariantCulture));
            Actualizar();
        }

        internal void SetDctoManejo(string item)
        {
            App.ModeloBlu.Liquidador.SetDescuentoManejo(Decimal.Parse(item, NumberStyles.Currency, CultureInfo.InvariantCulture));
            Actualizar();
        }

        public bool MostrarMensajes
        {
            get { return _MostrarMensajes; }
            set { _MostrarMensajes = value; }
        }

        public CostosViewModel()
        {
            // Flete choices are whole numbers from 0 to 15, while manejo choices are factors from
            // 1.0 down to 0.6; both are kept as strings and parsed back by SetDctoFlete and
            // SetDctoManejo.
            DescuentosFlete = new ObservableCollection<string> { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };
            DescuentosManejo = new ObservableCollection<string> { "1.0", "0.9", "0.8", "0.7", "0.6" };
            LiquidacionCommand = new Command(ValidarLiquidacionAsync);
            EnProgreso = false;
            MostrarMensajes = true;
            // Makes this object the target of the static ActualizarPorCambioCiudad.
            Instancia = this;
        }

        public void Actualizar()
        {
            Cantidad = App.ModeloBlu.LosPaquetes.CantidadTotal.ToString();
            OnPropertyChanged("Cantidad");
            Peso = App.ModeloBlu.LosPaquetes.PesoTotal.ToString();
            OnPropertyChanged("Peso");
            
            // A new collection is built on every refresh, so bound pickers receive a fresh list
            // each time.
            ModalidadesdePago = new ObservableCollection<string> { "Efectivo", "Transferencia" };
            OnPropertyChanged("ModalidadesdePago");

            EsReexpedicion = App.ModeloBlu.Liquidador.TieneReexpedicion;
            OnPropertyChanged("EsReexpedicion");
            // With reexpedicion only "Contado" is offered; otherwise the list is replaced only
            // while the liquidator has no FormadePago, so once one is set the previous list stays.
            if (EsReexpedicion)
            {
                FormasdePago = new ObservableCollection<string> { "Contado" };
                OnPropertyChanged("FormasdePago");
            }
            else
            {
                if (String.IsNullOrEmpty(App.ModeloBlu.Liquidador.FormadePago))
                {
                    FormasdePago = new ObservableCollection<string> { "Contado", "Contraentrega" };
                    OnPropertyChanged("FormasdePago");
                }
            }

            // "{0:C0}" gives a currency string with no decimals in MainModelo.MiCultura, so
            // 12345.6 is shown as 12346 with that culture's symbol and grouping.
            ValorDeclaradoTotal = String.Format(MainModelo.MiCultura, "{0:C0}", App.ModeloBlu.Liquidador.ValorDeclaradoTotal);
            OnPropertyChanged("ValorDeclaradoTotal");
            ValorFlete = String.Format(MainModelo.MiCultura, "{0:C0}", App.ModeloBlu.Liquidador.ValorFlete);
            OnPropertyChanged("ValorFlete");
            Manejo = String.Format(MainModelo.MiCultura, "{0:C0}", App.ModeloBlu.Liquidador.ValorManejo);
            OnPropertyChanged("Manejo");
            Total = String.Format(MainModelo.MiCultura, "{0:C0}", App.ModeloBlu.Liquidador.TotalDespacho);
            OnPropertyChanged("Total");

            EsClienteEsporadico = App.ModeloBlu.Liquidador.EsClienteEsporadico;
            OnPropertyChanged("EsClienteEsporadico");

            // With no selected client the comparison is null against "4", which is false, so
            // TieneCorretaje becomes false.
            TieneCorretaje = App.ModeloBlu.LosClientes.ClienteSeleccionado?.IdTipoCredito == "4";
            OnPropertyChanged("TieneCorretaje");

            Tarifa = App.ModeloBlu.Liquidador.TarifaActual;
            OnPropertyChanged("Tarifa");
            Ruta = App.ModeloBlu.Liquidador.TipoRuta;
            OnPropertyChanged("Ruta");
        }

        /// <summary>
        /// Declared async void so it can serve as the Command action; callers cannot await it or
        /// observe its exceptions.
        /// </summary>
        private async void ValidarLiquidacionAsync()
        {
            EnProgreso = true;
            OnPropertyChanged("EnProgreso");
            // The checks run in order (billable destination, packages, client); the first one that
            // fails sets its message and the rest are skipped.
            if (!App.ModeloBlu.Liquidador.NoFacturable)
            {
                if (App.ModeloBlu.LosPaquetes.HayPaquetes())
                {
                    if (App.ModeloBlu.LosClientes.HayClienteActual())
                    {
                        try
                        {
                            // rta starts as a failure; the task replaces it with
                            // ConsolidarFactura's result, and if the task throws, await rethrows
                            // the exception into the catch below.
                            Respuesta rta = new Respuesta { Codigo = -1, Error = "Sin ejecutar" };
                            // The consolidation runs on a pool thread, and await resumes on the
                            // captured context before the properties change and navigation
                            // happens.
                            var t1 = new Task(() => { rta = App.ModeloBlu.ModeloFac.ConsolidarFactura(); });
                            t1.Start();
                            await t1;
                            // Only a Codigo above zero counts as success; zero or a negative value
                            // shows rta.Error.
                            if (rta.Codigo > 0)
                            {
                                Mensaje = rta.Mensaje;
                                OnPropertyChanged("Mensaje");
                                App.ModeloBlu.ModeloFac.DesdeResumen = false;
                                await Application.Current.MainPage.Navigation.PushAsync(Factura.Instancia);
                                // Mensaje is cleared only after PushAsync has completed.
                                Mensaje = string.Empty;
                                OnPropertyChanged("Mensaje");
                            }
                            else
                            {
                                Mensaje = rta.Error;
                                OnPropertyChanged("Mensaje");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Mensaje = ex.Message;
                            OnPropertyChanged("Mensaje");
                        }
                    }
                    else
                    {
                        Mensaje = "Debe diligenciar la información de cliente.";
                        OnPropertyChanged("Mensaje");
                    }
                }
                else
                {
                    Mensaje = "Debe diligenciar la información de paquetes.";
                    OnPropertyChanged("Mensaje");
                }
            }
            else
            {
                Mensaje = "No es posible hacer ventas a este destino.";
                OnPropertyChanged("Mensaje");
            }
            // Every branch, including the catch, falls through to here, so EnProgreso is reset
            // after each run.
            EnProgreso = false;
            OnPropertyChanged("EnProgreso");
        }

        public static void ActualizarPorCambioCiudad()
        {
            // Does nothing when no instance has been constructed yet.
            Instancia?.Actualizar();
        }

        public void LimpiarValores()
        {
        }
    }
}
