/*
 * Backs an invoice print screen by exposing the current invoice's text, lines and title from
 * App.ModeloBlu.ModeloFac. It offers three print flows: the bound command prints with an optional
 * label choice, and the two public methods reprint the invoice or a label range. Each flow clears
 * Mensaje, sets EnProgreso and runs the model call on a background task. Afterwards it shows the
 * result message or error and clears EnProgreso on every path, including exceptions, and raises
 * each change notification by hand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObveVik
{
    class FacturaViewModel: ObjetoObservable
    {
        /// <summary>
        /// The two choices shown for whether labels are printed with the invoice.
        /// </summary>
        public ObservableCollection<string> Opciones { get; set; }

        /// <summary>
        /// Only the exact value "No" turns label printing off, so null or any other text means
        /// labels are printed.
        /// </summary>
        public string ImprimirEtiquetas { get; set; }

        public string CamposFactura
        {
            get
            {
                // Raises its own change notification on every read before returning the model's
                // current text. The empty setter makes the property read-only in effect.
                OnPropertyChanged("CamposFactura");
                return App.ModeloBlu.ModeloFac.FacturaEnTexto;
            }
            private set { }
        }

        public string Titulo
        {
            // Reads the current invoice each time: FE true gives "Remision", otherwise "Factura".
            get { return App.ModeloBlu.ModeloFac.GetFacturaActual().FE ? "Remision" : "Factura"; }
        }

        public bool MostrarSeleccionEtiquetas
        {
            get
            {
                OnPropertyChanged("MostrarSeleccionEtiquetas");
                // Non-short-circuit OR, so both flags are read. The selector shows only when both
                // are false, for example DesdeResumen false and MostrarMensajes false gives true.
                return !(App.ModeloBlu.ModeloFac.DesdeResumen | this.MostrarMensajes);
            }
            private set { }
        }

        public ICommand ImprimirCommand { get; private set; }

        public List<object[]> GetCamposFactura()
        {
            // Returns the model's list object itself, each line as an object array.
            return App.ModeloBlu.ModeloFac.LineasFactura;
        }

        public FacturaViewModel()
        {
            Opciones = new ObservableCollection<string> { "Si", "No" };

            // Command wraps an async void method, so its errors are handled inside it rather than
            // by the caller.
            ImprimirCommand = new Command(ImprimirAsync);
        }

        private async void ImprimirAsync()
        {
            this.Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            this.EnProgreso = true;
            OnPropertyChanged("EnProgreso");

            try
            {
                Respuesta rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };
                // Captured before the task starts, so the background thread never reads the bound
                // property.
                var imprimirEtiquetas = ImprimirEtiquetas == "No" ? false : true;
                // The blocking model call runs on a thread-pool task. The await resumes on the
                // calling context before navigation.
                var t1 = new Task(() =>
                {
                    rta = App.ModeloBlu.ModeloFac.ImprimirFactura(imprimirEtiquetas);
                });
                t1.Start();
                await t1;
                // Here any positive Codigo counts as success, while the reprint methods below
                // require exactly 1.
                if(rta.Codigo > 0)
                {
                    this.Mensaje = rta.Mensaje;
                    OnPropertyChanged("Mensaje");
                    // Two pops remove two pages from the navigation stack before the long alert
                    // repeats the message.
                    await Application.Current.MainPage.Navigation.PopAsync();
                    await Application.Current.MainPage.Navigation.PopAsync();
                    Mensaje = string.Empty;
                    OnPropertyChanged("Mensaje");
                    DependencyService.Get<IMensaje>().AlertaLarga(rta.Mensaje);
                }
                else
                {
                    this.Mensaje = rta.Error;
                    OnPropertyChanged("Mensaje");
                }

                this.EnProgreso = false;
                OnPropertyChanged("EnProgreso");

            }catch(Exception ex)
            {
                Mensaje = ex.Message;
                OnPropertyChanged("Mensaje");
                this.EnProgreso = false;
                OnPropertyChanged("EnProgreso");
            }

        }

        public async Task ImprimirFacturaAsync()
        {
            this.Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            this.EnProgreso = true;
            OnPropertyChanged("EnProgreso");
            Respuesta rta = new Respuesta() { Codigo=-1, Error = "Sin ejecutar"};

            try
            {
                // The current invoice is taken on the calling thread and passed into the
                // background reprint.
                Facturas fac = App.ModeloBlu.ModeloFac.GetFacturaActual();
                var t = new Task(() =>
                {
                    rta = App.ModeloBlu.ModeloFac.ReimprimirFactura(fac);
                });
                t.Start();
                await t;
                // The task has already finished, so the continuation starts at once and Wait
                // blocks until it ends. Navigation and the alert are sent to the main thread,
                // while Mensaje and EnProgreso are set from the continuation's thread.
                t.ContinueWith((p) =>
                {
                    if (rta.Codigo == 1)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                            {
                                // Pops one page without awaiting it.
                                Application.Current.MainPage.Navigation.PopAsync();
                                DependencyService.Get<IMensaje>().AlertaLarga(rta.Mensaje);
                            });
                    }
                    else
                    {
                        Mensaje = rta.Error;
                        OnPropertyChanged("Mensaje");
                    }
                    this.EnProgreso = false;
                    OnPropertyChanged("EnProgreso");
                }).Wait();
            }catch(Exception ex)
            {
                Mensaje = ex.Message;
                OnPropertyChanged("Mensaje");
                this.EnProgreso = false;
                OnPropertyChanged("EnProgreso");
            }
        }

        /// <summary>
        /// inicio and final go unchanged to ReimprimirEtiqueta. The flow matches
        /// ImprimirFacturaAsync.
        /// </summary>
        public async Task ImprimirEtiqueta(int inicio, int final)
        {
            this.Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            this.EnProgreso = true;
            OnPropertyChanged("EnProgreso");
            Respuesta rta = new Respuesta() { Codigo = -1, Error = "Sin ejecutar" };

            try
            {
                Facturas fac = App.ModeloBlu.ModeloFac.GetFacturaActual();
                var t = new Task(() =>
                {
                    rta = App.ModeloBlu.ModeloFac.ReimprimirEtiqueta(fac, inicio, final);
                });
                t.Start();
                await t;
                t.ContinueWith((p) =>
                {
                    if (rta.Codigo == 1)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Application.Current.MainPage.Navigation.PopAsync();
                            DependencyService.Get<IMensaje>().AlertaLarga(rta.Mensaje);
                        });
                    }
                    else
                    {
                        Mensaje = rta.Error;
                        OnPropertyChanged("Mensaje");
                    }
                    this.EnProgreso = false;
                    OnPropertyChanged("EnProgreso");
                }).Wait();
            }
            catch (Exception ex)
            {
                Mensaje = ex.Message;
                OnPropertyChanged("Mensaje");
                this.EnProgreso = false;
                OnPropertyChanged("EnProgreso");
            }
        }

        /// <summary>
        /// Plain auto-properties raise nothing themselves, which is why each assignment above is
        /// followed by OnPropertyChanged.
        /// </summary>
        public bool EnProgreso { set; get; }

        public bool Validado { get; set; }

        /// <summary>
        /// When true, it hides the label selection through MostrarSeleccionEtiquetas.
        /// </summary>
        public bool MostrarMensajes { get; set; }

        public string Mensaje { get; set; }
    }
}
