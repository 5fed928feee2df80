/*
 * Backs a package-entry form: string properties bound to the view parse and show package
 * dimensions, weight, volume weight and quantity in the model's culture, and read or write content
 * and declared value straight on the shared App.ModeloBlu model. Setting Alto, Ancho or Largo
 * recomputes the volume weight from all three dimensions through LosPaquetes.CalculoKgVol.
 * AddPaqueteCommand turns the current fields into a Paquetes object and hands it to
 * LosPaquetes.AgregarPaquetes on a background task. It then re-raises change notifications for the
 * package list and totals, or shows the returned error in Mensaje. Actualizar, LimpiarValores and
 * LimpiarPaquetes push the model state back to the bound view after outside changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObveVik
{
    public class PaqueteriaViewModel : ObjetoObservable
    {
        /// <summary>
        /// Dimensions and quantity are kept as ints and weights as decimals; a zero in any of these
        /// is shown to the view as an empty string, so 0 and "no input" cannot be told apart.
        /// </summary>
        private int _alto;
        private int _ancho;
        private int _largo;
        private decimal _peso;
        private decimal _kgvol;
        private int _cantidad;

        #region Propiedades
        public string Contenido
        {
            get
            {
                OnPropertyChanged("Contenido");
                return App.ModeloBlu.Liquidador.DiceContener;
            }
            set
            {
                App.ModeloBlu.Liquidador.DiceContener = value;
            }
        }

        /// <summary>
        /// Declared value as currency text with no decimals, formatted with MainModelo.MiCultura; a
        /// total of 0 shows as empty.
        /// </summary>
        public string ValorDeclarado
        {
            get
            {
                return (App.ModeloBlu.Liquidador.ValorDeclaradoTotal != 0) ? string.Format(MainModelo.MiCultura, "{0:C0}", App.ModeloBlu.Liquidador.ValorDeclaradoTotal) : string.Empty;
            }
            set
            {
                // Dots and dollar signs are stripped before parsing, so "$1.500" becomes "1500"
                // and is stored as 1500; a null value throws here, and input of only "$" or "."
                // leaves the total unchanged.
                value = value.Replace(".", string.Empty).Replace("$", string.Empty);
                if (!string.IsNullOrEmpty(value))
                {
                    App.ModeloBlu.Liquidador.ValorDeclaradoTotal = Convert.ToInt32(value);
                    OnPropertyChanged("ValorDeclarado");
                }
            }
        }

        public string TipodeUnidad
        {
            get
            {
                return App.ModeloBlu.Liquidador.TipoEmpaque;
            }
            set
            {
                App.ModeloBlu.Liquidador.TipoEmpaque = value;
            }
        }

        public string Peso
        {
            get
            {
                // Weight is parsed and formatted with MainModelo.MiCultura, so the decimal
                // separator follows that culture rather than the device culture.
                return _peso != decimal.Zero ? _peso.ToString(MainModelo.MiCultura) : string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        // Text that does not parse as a decimal sets the weight to 0 instead of
                        // raising an error; empty input keeps the previous value.
                        _peso = Convert.ToDecimal(value, MainModelo.MiCultura);
                    }
                    catch (Exception) { _peso = 0; }
                }
            }
        }

        public string KgVol
        {
            get
            {
                return _kgvol != decimal.Zero ? _kgvol.ToString(MainModelo.MiCultura) : string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Unlike Peso, a parse failure here throws; the dimension setters always pass
                    // text produced by decimal.ToString in the same culture.
                    _kgvol = Convert.ToDecimal(value, MainModelo.MiCultura);
                }
            }
        }

        public string Alto
        {
            get
            {
                return _alto != default(int) ? _alto.ToString() : string.Empty;
            }
            set
            {
                // Input containing "." or "," is ignored: the field keeps its old value and only
                // the Alto notification is raised, which resets the bound text. A null value
                // throws on Contains.
                if (!value.Contains(".") & !value.Contains(","))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The new height is passed explicitly with the stored width and length, so
                        // e.g. "12" with Ancho 30 and Largo 40 calls CalculoKgVol(12, 30, 40)
                        // before _alto itself is updated.
                        KgVol = App.ModeloBlu.LosPaquetes.CalculoKgVol(Convert.ToInt32(value), _ancho, _largo).ToString(MainModelo.MiCultura);
                        OnPropertyChanged("KgVol");
                        _alto = Convert.ToInt32(value);
                    }
                    else
                    {
                        // Clearing the field also clears the volume weight rather than recomputing
                        // it from the remaining dimensions.
                        _alto = 0;
                        _kgvol = 0;
                        OnPropertyChanged("KgVol");
                    }
                }
                OnPropertyChanged("Alto");
            }
        }

        public string Ancho
        {
            get
            {
                return _ancho != default(int) ? _ancho.ToString() : string.Empty;
            }
            set
            {
                // Same rules as Alto: decimal separators are rejected, a non-empty value
                // recomputes KgVol with the new width, and an empty value zeroes both width and
                // volume weight.
                if (!value.Contains(".") & !value.Contains(","))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        KgVol = App.ModeloBlu.LosPaquetes.CalculoKgVol(_alto, Convert.ToInt32(value), _largo).ToString(MainModelo.MiCultura);
                        OnPropertyChanged("KgVol");
                        _ancho = Convert.ToInt32(value);
                    }
                    else
                    {
                        _ancho = 0;
                        _kgvol = 0;
                        OnPropertyChanged("KgVol");
                    }
                }
                OnPropertyChanged("Ancho");
            }
        }

        public string Largo
        {
            get
            {
                return _largo != default(int) ? _largo.ToString() : string.Empty;
            }
            set
            {
                // Same rules as Alto and Ancho, with the new length passed as the third argument
                // of CalculoKgVol.
                if (!value.Contains(".") & !value.Contains(","))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        KgVol = App.ModeloBlu.LosPaquetes.CalculoKgVol(_alto, _ancho, Convert.ToInt32(value)).ToString(MainModelo.MiCultura);
                        OnPropertyChanged("KgVol");
                        _largo = Convert.ToInt32(value);
                    }
                    else
                    {
                        _largo = 0;
                        _kgvol = 0;
                        OnPropertyChanged("KgVol");
                    }
                }
                OnPropertyChanged("Largo");
            }
        }

        public string Cantidad
        {
            get
            {
                return _cantidad != default(int) ? _cantidad.ToString() : string.Empty;
            }
            set
            {
                // Quantity follows the dimension rules but has no derived value; a value of 0
                // makes the add command refuse to add packages.
                if (!value.Contains(".") & !value.Contains(","))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        _cantidad = Convert.ToInt32(value);
                    }
                    else
                    {
                        _cantidad = 0;
                    }
                }
                OnPropertyChanged("Cantidad");
            }
        }

        /// <summary>
        /// Exposes the shared collection of collected packages held by LosPaquetes; the setter
        /// discards assignments.
        /// </summary>
        public ObservableCollection<Paquetes> PaquetesRec
        {
            get
            {
                OnPropertyChanged("PaquetesRec");
                return App.ModeloBlu.LosPaquetes.PaquetesRecogidos;
            }
            set { }
        }

        public ObservableCollection<string> TiposdeUnidad { get; set; }

        public ObservableCollection<string> SugerenciaContenido
        {
            get
            {
                OnPropertyChanged("SugerenciaContenido");
                return App.ModeloBlu.Liquidador.ListaContenido;
            }
            set { }
        }

        /// <summary>
        /// Totals are read live from LosPaquetes and formatted with the current culture, not
        /// MiCultura.
        /// </summary>
        public string PesoTotal
        {
            get
            {
                OnPropertyChanged("PesoTotal");
                return App.ModeloBlu.LosPaquetes.PesoTotal.ToString();
            }
            private set { }
        }

        public string Kgxvol
        {
            get
            {
                OnPropertyChanged("Kgxvol");
                return App.ModeloBlu.LosPaquetes.KilosVolumenTotal.ToString();
            }
            private set { }
        }

        /// <summary>
        /// Factor comes from LosPaquetes.GetFactor on each read; assignments are discarded.
        /// </summary>
        public decimal Factor
        {
            get
            {
                OnPropertyChanged("Factor");
                return App.ModeloBlu.LosPaquetes.GetFactor();
            }
            set { }
        }

        public string Mensaje { get; set; }
        #endregion
        /// <summary>
        /// Binds the add command to AgregarPaqueteAsync; the command takes no parameter and has no
        /// can-execute check.
        /// </summary>
        public PaqueteriaViewModel()
        {
            AddPaqueteCommand = new Command(AgregarPaqueteAsync);
        }

        /// <summary>
        /// Re-reads content and declared value from the shared model and round-trips Peso and KgVol
        /// through their own setters, then raises notifications so the view reflects model changes
        /// made elsewhere.
        /// </summary>
        public void Actualizar()
        {
            Contenido = App.ModeloBlu.Liquidador.DiceContener;
            OnPropertyChanged("Contenido");
            ValorDeclarado = (App.ModeloBlu.Liquidador.ValorDeclaradoTotal != 0) ? string.Format(MainModelo.MiCultura, "{0:C0}", App.ModeloBlu.Liquidador.ValorDeclaradoTotal) : string.Empty;
            OnPropertyChanged("ValorDeclarado");
            Peso = _peso != decimal.Zero ? _peso.ToString(MainModelo.MiCultura) : string.Empty;
            OnPropertyChanged("Peso");
            KgVol = _kgvol != decimal.Zero ? _kgvol.ToString(MainModelo.MiCultura) : string.Empty;
            OnPropertyChanged("KgVol");
            OnPropertyChanged("Factor");
            OnPropertyChanged("SugerenciaContenido");
            OnPropertyChanged("PaquetesRec");
        }

        public ICommand AddPaqueteCommand { get; private set; }

        /// <summary>
        /// Turns displayed currency text back into an int: "$1.500" becomes 1500 using invariant
        /// parsing, and null or empty gives 0. Other characters such as spaces or commas cause a
        /// FormatException.
        /// </summary>
        public int ObtenerValorDeclarado(string valorDec)
        {
            return !string.IsNullOrEmpty(valorDec) ? Convert.ToInt32(valorDec.Replace(".", string.Empty).Replace("$", string.Empty), CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// Clears any old message first so a stale error is not shown while the add runs.
        /// </summary>
        private async void AgregarPaqueteAsync()
        {
            Mensaje = string.Empty;
            OnPropertyChanged("Mensaje");
            try
            {
                if (_cantidad != 0)
                {
                    try
                    {
                        // Starts as a failure result so that rta reports an error unless
                        // AgregarPaquetes assigns it.
                        var rta = new Respuesta { Codigo = -1, Error = "Sin ejecutar" };
                        // The package is built from the parsed fields; the declared value is
                        // parsed again from its displayed text, so a formatting mismatch surfaces
                        // here as an exception caught below.
                        var paq = new Paquetes
                        {
                            Peso = _peso,
                            Largo = _largo,
                            Alto = _alto,
                            Ancho = _ancho,
                            KilosVolumen = _kgvol,
                            ValorDeclarado = ObtenerValorDeclarado(ValorDeclarado),
                            DiceContener = !string.IsNullOrEmpty(Contenido) ? Contenido : string.Empty
                        };
                        // AgregarPaquetes runs on a thread-pool task; awaiting it resumes on the
                        // calling context, and any exception thrown inside the lambda is rethrown
                        // at the await and caught by the inner handler.
                        var t1 = new System.Threading.Tasks.Task(() =>
                        {
                            rta = App.ModeloBlu.LosPaquetes.AgregarPaquetes(paq, _cantidad);
                        });
                        t1.Start();
                        await t1;

                        // A positive Codigo means success, and only then are the list and both
                        // totals refreshed; otherwise the model's error text is shown.
                        if (rta.Codigo > 0)
                        {
                            Mensaje = string.Empty;
                            OnPropertyChanged("PaquetesRec");
                            OnPropertyChanged("PesoTotal");
                            OnPropertyChanged("Kgxvol");
                        }
                        else
                        {
                            Mensaje = rta.Error;
                            OnPropertyChanged("Mensaje");
                        }
                    }
                    catch (Exception ex)
                    {
                        Mensaje = ex.Message;
                        OnPropertyChanged("Mensaje");
                    }
                }
                else
                {
                    Mensaje = "La cantidad no puede ser cero.";
                    OnPropertyChanged("Mensaje");
                }
            }
            catch (Exception erro)
            {
                // Errors outside the inner block are only written to debug output, because an
                // async void method has no caller to receive them.
                Debug.WriteLine(erro);
            }
        }

        /// <summary>
        /// Returns the literal "success" unless the total weight from PesoTotal exceeds 9000, in
        /// which case it returns a warning text; PesoTotal is parsed back with the current culture.
        /// </summary>
        private string ValidarCalculo()
        {
            var resultado = "success";
            if (Convert.ToDecimal(PesoTotal) > 9000)
            {
                resultado = "Revise los valores ingresados porque el peso calculado es muy elevado.";

            }
            ObtenerValorDeclarado(ValorDeclarado);

            return resultado;
        }

        /// <summary>
        /// Removes the package from the shared model and refreshes the list and both totals;
        /// failures are only logged to debug output, so the view is not notified.
        /// </summary>
        public void EliminarPaquete(Paquetes p)
        {
            try
            {
                App.ModeloBlu.LosPaquetes.EliminarPaquete(p);
                OnPropertyChanged("PaquetesRec");
                OnPropertyChanged("PesoTotal");
                OnPropertyChanged("Kgxvol");
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }

        /// <summary>
        /// Clears all packages in the model, then raises a notification with a null name, which
        /// bindings treat as every property changed if it is forwarded as-is.
        /// </summary>
        public void LimpiarPaquetes()
        {
            App.ModeloBlu.LosPaquetes.LimpiarPaquetes();
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Writes the backing fields directly rather than through the setters, so no volume weight
        /// is recomputed; content and declared value are left as they are, and the unit types list
        /// is reloaded from LasTablas.
        /// </summary>
        public void LimpiarValores()
        {
            _alto = default(int);
            OnPropertyChanged("Alto");

            _ancho = default(int);
            OnPropertyChanged("Ancho");

            _largo = default(int);
            OnPropertyChanged("Largo");

            TiposdeUnidad = App.ModeloBlu.LasTablas.GetTiposUnidad();
            OnPropertyChanged("TiposdeUnidad");

            _peso = default(decimal);
            OnPropertyChanged("Peso");
            _kgvol = default(decimal);
            OnPropertyChanged("KgVol");

            _cantidad = default(int);
            OnPropertyChanged("Cantidad");
        }
    }
}
