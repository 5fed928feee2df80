/*
 * Builds the price quote for one shipment from the selected client's agreement, the
 * origin-destination route and the package list, yielding freight, handling and their total.
 * SetCliente, SetCiudadUsuario, SetDestino, SetPaquetes and the two discount setters each refresh
 * shared fields, and all but the origin and destination setters then call CalcularTodo.
 * CalcularTodo runs only once packages, agreement and route are all present. It computes the
 * billable weight first, then reads tariff parameters from a lookup table, then adds up the
 * freight components and the handling charge. LimpiarValores resets the state for a new invoice,
 * and GetLiquidacion copies the results into a Facturas record.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace ObveVik
{
    /// <summary>
    /// One instance holds the quote being built. The pricing helpers read the private fields
    /// directly, so a result depends on which setters have run and in what order.
    /// </summary>
    public class ModeloLiquidacion
    {
        /// <summary>
        /// Filled by CargarDestinatariosClienteActual, filtered by the destination city when one is
        /// set, and null until that method first runs.
        /// </summary>
        private List<Destinatarios> _destinatariosActual;
        /// <summary>
        /// The collection reference handed to SetPaquetes; CalcularTodo does nothing while it is
        /// null.
        /// </summary>
        private ObservableCollection<Paquetes> _paquetesActual;
        private string _municipioDestino;
        private string _municipioOrigen;
        private string _departamentoOrigen;
        /// <summary>
        /// Agreement row chosen by SetAcuerdo. LimpiarValores nulls it, so no calculation runs
        /// until SetCliente is called again.
        /// </summary>
        private Acuerdos _acuerdo;
        /// <summary>
        /// Route row chosen by SetRuta. Its TipoRuta text ("Urbana", "Nacional", "Regional" or
        /// "Reexpedición") selects the branch in every pricing helper, and any other value prices
        /// as zero in those switches.
        /// </summary>
        private OrigenDestino _ruta;
        /// <summary>
        /// User-picked freight discount; Descuento uses it only for agreements 2739 and 2740 on
        /// routes without reexpedition, and Reexpedicion resets it to zero.
        /// </summary>
        private decimal _descuentoSeleccionadoFlete;
        /// <summary>
        /// User-picked handling rate, used only for sporadic clients; Reexpedicion resets it to
        /// zero.
        /// </summary>
        private decimal _descuentoSeleccionadoManejo;
        /// <summary>
        /// Package count set by CalculoPesoPaquetes; when it is zero, CalculoTotalDespacho returns
        /// 0.
        /// </summary>
        private int _cantidad;
        /// <summary>
        /// Trimmed ListaPrecios of the agreement. "Tarifa" selects TarifaActiva and "Tarifa2"
        /// selects TarifaAntigua; any other value makes the range and flat-tariff freight zero.
        /// </summary>
        private string _tarifa;
        /// <summary>
        /// Minimum kilos per unit on reexpedition routes, read from Campo2 of the tariff table row.
        /// </summary>
        private int _pesoReexpedicion;
        /// <summary>
        /// Percentage from Descuento(), taken off the route tariff when passed as the second
        /// argument of Maximo, MaximoNal or MaximoReg.
        /// </summary>
        private int _descuento;
        private decimal _descuentoManejo;
        /// <summary>
        /// Percentage of the declared value charged as handling on reexpedition routes, read from
        /// Campo3.
        /// </summary>
        private int _porcientoSobreDeclarado;
        /// <summary>
        /// Read from Campo1. Manejo uses it as the per-unit handling amount on reexpedition routes,
        /// and TarifaActual exposes it as text.
        /// </summary>
        private int _kilosXtarifa;
        /// <summary>
        /// Billable kilos after the agreement's minimums. It multiplies the net per-kilo price in
        /// the Maximo helpers and is written to Facturas.Kilos.
        /// </summary>
        private int _pesoNormal;
        /// <summary>
        /// Kept by CalculoTotalDespacho so it can check whether any average or range freight
        /// applied before falling back to the flat tariff.
        /// </summary>
        private int _fleteXProm;
        private int _fleteXRango;
        private int _fleteXRangoNal;
        private int _fleteXRangoReg;
        /// <summary>
        /// Starting origin id until SetCiudadUsuario replaces it.
        /// </summary>
        private string _idCiudadOrigen = "11001";
        private string _idCiudadDestino = string.Empty;
        private List<Ciudades> _ciudades = new List<Ciudades>();
        /// <summary>
        /// Routes leaving the current origin, sorted by destination name. FiltrarDestinos fills it
        /// and GetCiudadesDestino hands out this same list.
        /// </summary>
        private List<OrigenDestino> _ciudadesDestino = new List<OrigenDestino>();


        public TipoGestion TipoGestionLiquidacion { get; set; } = new TipoGestion();

        public string GetIdCiudadOrigen() => _idCiudadOrigen;
        public string GetIdCiudadDestino() => _idCiudadDestino;

        /// <summary>
        /// Reads the selected client and _ruta without null checks, so both must be set before this
        /// is read.
        /// </summary>
        public bool NoFacturable =>
          App.ModeloBlu.LosClientes.ClienteSeleccionado.SmallBox == 1
          && _ruta.TipoRuta == "Reexpedición";

        /// <summary>
        /// Each read wraps the stored list in a new ObservableCollection, so adding to or removing
        /// from the returned collection leaves the stored list unchanged. It yields an empty
        /// collection before recipients are loaded, and assignments are ignored.
        /// </summary>
        public ObservableCollection<Destinatarios> DestinatariosClienteActual
        {
            get
            {
                if (_destinatariosActual != null)
                {
                    return new ObservableCollection<Destinatarios>(_destinatariosActual);
                }
                else
                {
                    return new ObservableCollection<Destinatarios>();
                }
            }
            private set { }
        }
        public ObservableCollection<string> ListaContenido { get; set; }
        /// <summary>
        /// Set by SetCliente; when true, the handling rate comes from the user's choice instead of
        /// the agreement.
        /// </summary>
        public bool EsClienteEsporadico { get; private set; }

        internal string GetCiudadOrigen() => _municipioOrigen;
        internal string GetCiudadDestino() => _municipioDestino;

        /// <summary>
        /// Set by SetRuta and again by Reexpedicion; Descuento reads it to skip the user freight
        /// discount.
        /// </summary>
        public bool TieneReexpedicion { get; set; }
        /// <summary>
        /// ValorFlete plus ValorManejo, written by CalcularTodo.
        /// </summary>
        public int TotalDespacho { get; set; }
        public int ValorFlete { get; set; }
        public int ValorManejo { get; set; }
        /// <summary>
        /// Assigned from outside this class; Manejo charges a percentage of it.
        /// </summary>
        public int ValorDeclaradoTotal { get; set; }
        public decimal PesoTotal { get; set; }
        /// <summary>
        /// Sum of KilosVolumen over the packages, recomputed by CalculoPesoPaquetes.
        /// </summary>
        public decimal KilosXvolumenTotal { get; set; }
        public string DiceContener { get; set; }
        public string TipoEmpaque { get; set; }
        public string FormadePago { get; set; } = string.Empty;
        public string NombreDestino { get; set; }
        public string DireccionDestino { get; set; }
        public string TelefonoDestino { get; set; }
        public string CelularDestino { get; set; }
        public string EmailDestino { get; set; }
        public string IdentificacionDestino { get; set; }
        public string NombreRemitente { get; set; }
        public string DireccionRemitente { get; set; }
        public string TelefonoRemitente { get; set; }
        public string EmailRemitente { get; set; }
        public string IdentificacionRemitente { get; set; }
        public string Obs { get; set; }
        public string Anexo { get; set; }
        /// <summary>
        /// Empty when no route is set yet.
        /// </summary>
        public string TipoRuta => _ruta != null ? _ruta.TipoRuta : string.Empty;
        public string TarifaActual => _kilosXtarifa.ToString();
        public bool FacturaIniciadaCostos { get; set; }
        public bool FacturaIniciadaPaqueteria { get; set; }
        public bool FacturaIniciadaDestinatario { get; set; }
        public bool FacturaIniciadaRemitente { get; set; }
        public string ModalidadDePago { get; set; }
        /// <summary>
        /// Takes the first agreement stored for the client. When none is found, it falls back to
        /// agreement 2739 and indexes that result directly, so that row must exist.
        /// </summary>
        private void SetAcuerdo(string idCliente)
        {
            var lista = App.ModeloBlu.MPC.BuscarAtributos<Acuerdos>(new object[,] { { "IdCliente", idCliente } });
            if (lista != null && lista.Count > 0)
            {
                _acuerdo = lista[0];
            }
            else
            {
                var listaNatural = App.ModeloBlu.MPC.BuscarAtributos<Acuerdos>(new object[,] { { "IdAcuerdo", 2739 } });// cliente natural
                _acuerdo = listaNatural[0];
            }
        }
        /// <summary>
        /// Stores the destination and lets SetRuta resolve the route. On success it returns Codigo
        /// 1; on failure it clears the destination again. In both cases it reloads the recipients.
        /// An exception, such as a null argument, is caught and returned with Codigo -1 and the
        /// text in Error.
        /// </summary>
        internal Respuesta SetDestino(OrigenDestino destinoSeleccionado)
        {
            Respuesta r = new Respuesta { Codigo = -1, Mensaje = "", Error = "Ejecución de método SetDestino con errores." };
            try
            {
                _idCiudadDestino = destinoSeleccionado.IdDestino;
                _municipioDestino = destinoSeleccionado.CiudadDestino;
                r = SetRuta();
                // SetRuta also returns a positive code when origin or destination is empty, so
                // this branch covers that case too.
                if (r.Codigo > 0)
                {
                    r.Codigo = 1;
                    r.Mensaje = string.Empty;
                }
                else
                {
                    // Clearing the destination makes CargarDestinatariosClienteActual load all of
                    // the client's recipients and keeps an unroutable destination out of
                    // GetLiquidacion.
                    _idCiudadDestino = "";
                    _municipioDestino = "";
                }
                CargarDestinatariosClienteActual();

            }
            catch (Exception ex)
            {
                Debug.WriteLine("Error>  SetDestino: " + ex.Message);
                r.Error = "Error> SetDestino: " + ex;
            }
            return r;
        }
        /// <summary>
        /// Sets the origin and builds the display name as "Nombre-Departamento". If no city row
        /// matches, the id is still stored but the previous names stay. The destination is then
        /// cleared and the destination list is rebuilt for the new origin.
        /// </summary>
        internal void SetCiudadUsuario(string idCiudad)
        {
            _idCiudadOrigen = idCiudad;
            var ciudad = App.ModeloBlu.MPC.BuscarAtributos<Ciudades>(new object[,] { { "IdCiudad", idCiudad } });
            if (ciudad.Count > 0)
            {
                _idCiudadOrigen = idCiudad;
                _municipioOrigen = ciudad[0].Nombre + "-" + ciudad[0].Departamento;
                _departamentoOrigen = ciudad[0].Departamento;
            }
            // Destinations depend on the origin, so any earlier choice is dropped.
            _idCiudadDestino = "";
            _municipioDestino = "";
            FiltrarDestinos(idCiudad);
        }

        /// <summary>
        /// Loads routes whose IdOrigen matches and sorts them by CiudadDestino with null names
        /// first. For example, "Cali", null, "Bogotá" becomes null, "Bogotá", "Cali".
        /// </summary>
        private void FiltrarDestinos(string idCiudadOrigen)
        {
            List<OrigenDestino> lista = App.ModeloBlu.MPC.BuscarAtributos<OrigenDestino>(new object[,] { { "IdOrigen", idCiudadOrigen } });
            lista?.Sort((x, y) =>
            {
                if (x.CiudadDestino == null && y.CiudadDestino == null) return 0;
                else if (x.CiudadDestino == null) return -1;
                else if (y.CiudadDestino == null) return 1;
                else return x.CiudadDestino.CompareTo(y.CiudadDestino);
            });
            if (lista != null && lista.Count > 0)
            {
                // The existing list is cleared and refilled in place, so a caller that got it from
                // GetCiudadesDestino sees the new entries. An empty or null lookup instead assigns
                // a new list, and an old reference keeps its old entries.
                if (_ciudadesDestino != null) _ciudadesDestino.Clear();
                foreach (OrigenDestino o in lista)
                {
                    _ciudadesDestino.Add(o);
                }
            }
            else
            {
                _ciudadesDestino = new List<OrigenDestino>();
            }
        }

        // Carga las ciudades origenes con destinos existentes.
        public List<Ciudades> GetCiudades()
        {
            _ciudades = new List<Ciudades>();
            var resultadosCiudades = App.ModeloBlu.MPC.Cargar<Ciudades>();
            var resultadosOrigenDestino = App.ModeloBlu.MPC.Cargar<OrigenDestino>();
            var ciudadesEnOrigen = resultadosOrigenDestino.Select(c => c.IdOrigen).Distinct().ToList();
            foreach (var item in ciudadesEnOrigen)
            {
                _ciudades.Add(resultadosCiudades.First(x => x.IdCiudad == item));
            }
            var ciudadesLista = _ciudades.OrderBy(o => o.Nombre).ToList();
            return ciudadesLista;
        }

        // Método para cargar la lista en el picker de ciudades.
        internal List<OrigenDestino> GetCiudadesDestino()
        {
            return _ciudadesDestino;
        }

        /// <summary>
        /// Requires a selected client. With a destination set, the lookup filters on both the
        /// client and the city; otherwise it filters on the client only.
        /// </summary>
        private void CargarDestinatariosClienteActual()
        {
            Clientes clienteActual = App.ModeloBlu.LosClientes.ClienteSeleccionado;
            if (_idCiudadDestino.Length > 0)
            {
                _destinatariosActual = App.ModeloBlu.MPC.BuscarAtributos<Destinatarios>(new object[,] { { "IdCliente", clienteActual.IdCliente }, { "IdCiudad", _idCiudadDestino } });
            }
            else
            {
                _destinatariosActual = App.ModeloBlu.MPC.BuscarAtributos<Destinatarios>(new object[,] { { "IdCliente", clienteActual.IdCliente } });
            }
        }

        /// <summary>
        /// Each discount setter recomputes the whole quote at once.
        /// </summary>
        public void SetDescuentoFlete(decimal valor)
        {
            _descuentoSeleccionadoFlete = valor;
            CalcularTodo();
        }
        public void SetDescuentoManejo(decimal valor)
        {
            _descuentoSeleccionadoManejo = valor;
            CalcularTodo();
        }

        /// <summary>
        /// When both city ids are non-empty, it takes the first matching route, flags reexpedition
        /// and pushes the agreement factor for that route type to LosPaquetes. GetFactor reads
        /// _acuerdo, so SetCliente must have run first; otherwise the exception reaches the last
        /// catch and Codigo stays -1. When either id is empty, it reports success and leaves _ruta
        /// as it was.
        /// </summary>
        private Respuesta SetRuta()
        {
            Respuesta r = new Respuesta { Codigo = -1, Mensaje = "", Error = "Ejecución de método SetRuta con errores." };
            try
            {
                if (_idCiudadOrigen.Length > 0 & _idCiudadDestino.Length > 0)
                {
                    List<OrigenDestino> listaRutas = App.ModeloBlu.MPC.BuscarAtributos<OrigenDestino>(new object[,] { { "IdOrigen", _idCiudadOrigen }, { "IdDestino", _idCiudadDestino } });
                    if (listaRutas != null && listaRutas.Count > 0)
                    {
                        _ruta = listaRutas[0];
                        TieneReexpedicion = _ruta.TipoRuta == "Reexpedición";
                        decimal factor = GetFactor();
                        App.ModeloBlu.LosPaquetes.SetParametrosXCliente(factor);
                        r.Codigo = 1;
                        r.Error = "";
                    }
                    else
                    {
                        r.Error = "No existe ruta para este trayecto.";
                    }
                }
                else
                {
                    r.Codigo = 1;
                    r.Error = "";
                }
            }
            catch (ArgumentNullException ex)
            {
                Debug.WriteLine("Error> SetRuta: " + ex.Message);
                r.Error = "Error> SetRuta: " + ex.Message;
            }
            catch (ArgumentException ex)
            {
                Debug.WriteLine("Error> SetRuta: " + ex.Message);
                r.Error = "Error> SetRuta: " + ex.Message;
            }
            catch (IndexOutOfRangeException ex)
            {
                Debug.WriteLine("Error> SetRuta: " + ex.Message);
                r.Error = "Error> SetRuta: " + ex.Message;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Error>  SetRuta() " + ex.Message);
                r.Error = "Error> SetRuta: " + ex.Message;
            }
            return r;
        }

        /// <summary>
        /// Weights must come first because the freight helpers read _cantidad and _pesoNormal.
        /// Tariff parameters must be read before the total because reexpedition and handling use
        /// them.
        /// </summary>
        public void CalcularTodo()
        {
            if (_paquetesActual != null & _acuerdo != null & _ruta != null)
            {
                CalculoPesoPaquetes();
                _tarifa = _acuerdo.ListaPrecios.Trim();
                ParametrosXTarifa(_tarifa);
                TotalDespacho = CalculoTotalDespacho();
            }
        }

        // Método que calcula el total de la factura.
        public int CalculoTotalDespacho()
        {
            int totalDespacho = 0;
            _fleteXProm = 0;
            _fleteXRango = 0;
            _fleteXRangoNal = 0;
            if (_cantidad != 0)
            {
                totalDespacho += Reexpedicion();
                _descuento = Descuento();

                _fleteXProm = FleteXProm();
                totalDespacho += _fleteXProm;

                _fleteXRango = FleteXRango();
                totalDespacho += _fleteXRango;

                _fleteXRangoNal = FleteXRangoNal();
                totalDespacho += _fleteXRangoNal;

                // The flat tariff applies only when no average or range freight applied. At most
                // one of the two calls adds anything, since each checks _tarifa.
                if (_fleteXProm == 0 & _fleteXRango == 0 & _fleteXRangoNal == 0)
                {
                    totalDespacho += FleteXTarifaAntigua();
                    totalDespacho += FleteXTarifa();
                }
                ValorFlete = totalDespacho;
                ValorManejo = Manejo();
                totalDespacho = ValorFlete + ValorManejo;
            }
            return totalDespacho;
        }

        /// <summary>
        /// Reads the single tariff row (IndiceTabla 2, IdPropio "Tarifa") and parses its three
        /// fields. A value outside the Int16 range, a negative value for the UInt16 field, or
        /// unparsable text throws, is logged, and leaves the earlier values in place.
        /// </summary>
        private void ParametrosXTarifa(string tarifa)
        {
            try
            {
                var resultados = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 2 }, { "IdPropio", "Tarifa" } });
                if (resultados.Count > 0)
                {
                    var tarifas = resultados[0];
                    _kilosXtarifa = Convert.ToInt16(tarifas.Campo1);
                    _pesoReexpedicion = Convert.ToInt16(tarifas.Campo2);
                    _porcientoSobreDeclarado = Convert.ToUInt16(tarifas.Campo3);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Error>  ParametrosXTarifa() " + ex.Message);
            }
        }

        /// <summary>
        /// For agreements other than 2739 and 2740, it searches the agreement's discount rows for
        /// the exact IdRuta first. If there is no match or the match has a null Descuento, it falls
        /// back to the first row with the same TipoRuta. The cast to int truncates, so 12.7 becomes
        /// 12. For the two listed agreements, it uses the user's freight discount unless the route
        /// has reexpedition.
        /// </summary>
        private int Descuento()
        {
            int descuento = 0;
            if (_acuerdo != null & _ruta != null)
            {
                if (_acuerdo.IdAcuerdo != 2739 & _acuerdo.IdAcuerdo != 2740) // natural y otros
                {
                    var lista = App.ModeloBlu.MPC.BuscarAtributos<Descuentos>(new object[,] { { "IdAcuerdo", _acuerdo.IdAcuerdo } });
                    if (lista != null && lista.Count > 0)
                    {
                        var buscada = lista.Find(a => a.IdRuta == _ruta.IdRuta);
                        if (buscada != null && buscada.Descuento != null)
                        {
                            descuento = (int)buscada.Descuento;
                        }
                        else
                        {
                            var buscada2 = lista.Find(a => a.TipoRuta == _ruta.TipoRuta);
                            if (buscada2 != null && buscada2.Descuento != null)
                            {
                                descuento = (int)buscada2.Descuento;
                            }
                        }
                    }

                }
                else
                {
                    if (!TieneReexpedicion)
                    {
                        descuento = (int)_descuentoSeleccionadoFlete;
                    }
                }
            }
            return descuento;
        }

        private void CalcularPesoNormal()
        {
            decimal pesoVolumen = 0;
            decimal pesoReal = 0;
            int minimoKil = 0, minimoUnidaKil = 0, minimoPromKil = 0;
            int pesoresultado = 0, pesoresultado2 = 0, pesoresultado3 = 0;
            pesoReal = PesoTotal;
            pesoVolumen = KilosXvolumenTotal;

            if (_acuerdo != null)
            {
                minimoKil = (int)_acuerdo.MinimoDespachoKil;
                minimoUnidaKil = _cantidad * (int)_acuerdo.MinimoUnidadKil;
                minimoPromKil = _cantidad * (int)_acuerdo.MinimoPromedioKil;
            }
            pesoresultado = (int)Math.Max(pesoReal, pesoVolumen);
            pesoresultado2 = Math.Max(minimoKil, minimoUnidaKil);
            pesoresultado3 = Math.Max(pesoresultado, pesoresultado2);
            _pesoNormal = Math.Max(pesoresultado3, minimoPromKil);
        }

        /// <summary>
        /// Handling is the larger of the route type's per-unit minimum times quantity and the
        /// declared value times the rate over 100, but never below the dispatch minimum. Example: 3
        /// units at CargoMinUnidad 2000 give 6000; declared 500000 at rate 1 gives 5000; the larger
        /// is 6000, and CargoMinDespacho 8000 raises it to 8000. Route types outside the four cases
        /// give 0.
        /// </summary>
        private int Manejo()
        {
            int manejo = 0;
            // Descuento para cliente natural por ejemplo.
            decimal descuentoEfectivoTasaManejo = DescuentoEfectivoTasaManejo(_acuerdo.TasaManejo);
            decimal descuentoEfectivoTasaManejoNal = DescuentoEfectivoTasaManejo(_acuerdo.TasaManejoNal);
            decimal descuentoEfectivoTasaManejoReg = DescuentoEfectivoTasaManejo(_acuerdo.TasaManejoReg);
            switch (_ruta.TipoRuta)
            {
                case "Urbana":
                    int manejoUrb = Math.Max((int)_acuerdo.CargoMinUnidad * _cantidad, (int)(ValorDeclaradoTotal * descuentoEfectivoTasaManejo / 100));
                    manejo = Math.Max((int)_acuerdo.CargoMinDespacho, manejoUrb);
                    break;
                case "Nacional":
                    int manejoNal = Math.Max((int)_acuerdo.CargoMinUnidadNal * _cantidad, (int)(ValorDeclaradoTotal * descuentoEfectivoTasaManejoNal / 100));
                    manejo = Math.Max((int)_acuerdo.CargoMinDespachoNal, manejoNal);
                    break;
                case "Regional":
                    int manejoReg = Math.Max((int)_acuerdo.CargoMinUnidadReg * _cantidad, (int)(ValorDeclaradoTotal * descuentoEfectivoTasaManejoReg / 100));
                    manejo = Math.Max((int)_acuerdo.CargoMinDespachoReg, manejoReg);
                    break;
                case "Reexpedición":
                    // Integer arithmetic, so the percentage of the declared value is truncated;
                    // 250 × 3 / 100 gives 7.
                    int manejoReex = Math.Max(_kilosXtarifa * _cantidad, (ValorDeclaradoTotal * _porcientoSobreDeclarado) / 100);
                    manejo = Math.Max((int)_acuerdo.CargoMinDespachoNal, manejoReex);
                    break;
            }
            return manejo;
        }

        /// <summary>
        /// Sporadic clients use the user-selected rate, with 0 stored back as 1. Other clients use
        /// the agreement rate passed in, which must not be null because casting a null decimal?
        /// throws InvalidOperationException. The result is also kept in _descuentoManejo.
        /// </summary>
        private decimal DescuentoEfectivoTasaManejo(decimal? valor)
        {
            decimal descuento = default;
            if (EsClienteEsporadico)
            {
                if (_descuentoSeleccionadoManejo == 0)
                {
                    _descuentoSeleccionadoManejo = 1;
                }
                descuento = _descuentoSeleccionadoManejo;
            }
            else
            {
                descuento = (decimal)valor;
            }
            _descuentoManejo = descuento;
            return descuento;
        }

        /// <summary>
        /// Besides returning the cost, it flags reexpedition, zeroes both user discounts and forces
        /// FormadePago to "Contado". Example: billable weight 15 at TarifaActiva 1200 gives 18000.
        /// On other routes it only clears the flag and returns 0.
        /// </summary>
        private int Reexpedicion()
        {
            int costoReexpedicion = 0;
            if (_ruta.TipoRuta == "Reexpedición")
            {
                TieneReexpedicion = true;
                _descuentoSeleccionadoFlete = 0;
                _descuentoSeleccionadoManejo = 0;
                FormadePago = "Contado";
                costoReexpedicion = GetPesoReexpedicion() * (int)_ruta.TarifaActiva;
            }
            else
            {
                TieneReexpedicion = false;
            }
            return costoReexpedicion;
        }

        /// <summary>
        /// Charges the agreement's average value per unit for Urbana, Nacional or Regional, only
        /// when that value is positive, with the route type's minimum dispatch value as a floor.
        /// Example: 4 units at 2500 give 10000, raised to 12000 by that minimum. Reexpedición
        /// routes always get 0 here.
        /// </summary>
        private int FleteXProm() // Dos clases de cálculos. Urbanas Vs Nacional-Regional
        {
            int flete = 0;
            switch (_ruta.TipoRuta)
            {
                case "Urbana":
                    if (_acuerdo.ValorPromUnidad > 0)
                        flete = Math.Max(_cantidad * (int)_acuerdo.ValorPromUnidad, (int)_acuerdo.MinimoDespachoVal);
                    break;
                case "Nacional":
                    if (_acuerdo.ValorPromUnidadNal > 0)
                        flete = Math.Max(_cantidad * (int)_acuerdo.ValorPromUnidadNal, (int)_acuerdo.MinimoDespachoValNal);
                    break;
                case "Regional":
                    if (_acuerdo.ValorPromUnidadReg > 0)
                        flete = Math.Max(_cantidad * (int)_acuerdo.ValorPromUnidadReg, (int)_acuerdo.MinimoDespachoValReg);
                    break;
            }
            return flete;
        }

        /// <summary>
        /// Only on urban routes, and only when the agreement has any positive per-kilo bracket
        /// value. The bracket value for _pesoNormal becomes Maximo's second argument, which is
        /// taken as a percentage off the route tariff.
        /// </summary>
        private int FleteXRango() // para rutas urbanas
        {
            int flete = 0;
            if (_ruta.TipoRuta == "Urbana")
            {
                if (ValorKilosRango())
                {
                    switch (_tarifa)
                    {
                        case "Tarifa":
                            flete = Maximo(_ruta.TarifaActiva.Value, GetTarifaXpeso(_pesoNormal));
                            break;
                        case "Tarifa2":
                            flete = Maximo(_ruta.TarifaAntigua.Value, GetTarifaXpeso(_pesoNormal));
                            break;
                    }
                }
            }
            return flete;
        }
        /// <summary>
        /// Covers both Nacional and Regional, each with its own bracket check, bracket lookup and
        /// minimum.
        /// </summary>
        private int FleteXRangoNal()
        {
            int flete = 0;
            if (_ruta.TipoRuta == "Nacional")
            {
                if (ValorKilosRangoNal())
                {
                    switch (_tarifa)
                    {
                        case "Tarifa":
                            flete = MaximoNal(_ruta.TarifaActiva.Value, GetTarifaXpesoNal(_pesoNormal));
                            break;
                        case "Tarifa2":
                            flete = MaximoNal(_ruta.TarifaAntigua.Value, GetTarifaXpesoNal(_pesoNormal));
                            break;
                    }
                }
            }
            else if (_ruta.TipoRuta == "Regional")
            {
                if (ValorKilosRangoReg())
                {
                    switch (_tarifa)
                    {
                        case "Tarifa":
                            flete = MaximoReg(_ruta.TarifaActiva.Value, GetTarifaXpesoReg(_pesoNormal));
                            break;
                        case "Tarifa2":
                            flete = MaximoReg(_ruta.TarifaAntigua.Value, GetTarifaXpesoReg(_pesoNormal));
                            break;
                    }
                }
            }
            return flete;
        }

        /// <summary>
        /// Flat tariff from TarifaActiva minus _descuento percent, only when _tarifa is "Tarifa".
        /// Calling .Value on a null tariff throws InvalidOperationException.
        /// </summary>
        private int FleteXTarifa()
        {
            // Si la Tarifa es la actual aplica descuentos
            int flete = 0;
            if (_tarifa == "Tarifa")
            {
                if (_ruta.TipoRuta == "Urbana")
                {
                    flete = Maximo(_ruta.TarifaActiva.Value, _descuento);
                }
                else if (_ruta.TipoRuta == "Nacional")
                {
                    flete = MaximoNal(_ruta.TarifaActiva.Value, _descuento);
                }
                else if (_ruta.TipoRuta == "Regional")
                {
                    flete = MaximoReg(_ruta.TarifaActiva.Value, _descuento);
                }
            }
            return flete;
        }
        /// <summary>
        /// Same as FleteXTarifa but uses TarifaAntigua, only when _tarifa is "Tarifa2".
        /// </summary>
        private int FleteXTarifaAntigua()
        {
            int flete = 0;
            if (_tarifa == "Tarifa2")
            {
                if (_ruta.TipoRuta == "Urbana")
                {
                    flete = Maximo(_ruta.TarifaAntigua.Value, _descuento);
                }
                else if (_ruta.TipoRuta == "Nacional")
                {
                    flete = MaximoNal(_ruta.TarifaAntigua.Value, _descuento);
                }
                else if (_ruta.TipoRuta == "Regional")
                {
                    flete = MaximoReg(_ruta.TarifaAntigua.Value, _descuento);
                }
            }
            return flete;
        }

        /// <summary>
        /// Takes the larger of the billable weight and quantity times the per-unit reexpedition
        /// minimum. Example: weight 8 with 3 units at 5 kg gives max(8, 15) = 15.
        /// </summary>
        private int GetPesoReexpedicion()
        {
            int peso = 0;
            if (_ruta.TipoRuta == "Reexpedición")
            {
                peso = Math.Max(_pesoNormal, _cantidad * _pesoReexpedicion);
            }
            return peso;
        }

        /// <summary>
        /// A null bracket value compares false, so only a positive stored value enables range
        /// pricing.
        /// </summary>
        private bool ValorKilosRango()
        {
            return _acuerdo.ValorKiloHasta > 0 || _acuerdo.ValorKiloDesdeHasta > 0 || _acuerdo.ValorKiloDesde > 0;
        }
        private bool ValorKilosRangoNal()
        {
            return _acuerdo.ValorKiloHastaNal > 0 || _acuerdo.ValorKiloDesdeHastaNal > 0 || _acuerdo.ValorKiloDesdeNal > 0;
        }

        /// <summary>
        /// The second argument is a percentage taken off the tariff, and the net price per kilo is
        /// multiplied by _pesoNormal. Example: tariff 1000 at 10 percent gives 100 off and a net
        /// 900; 5 kg gives 4500, kept over a MinimoDespachoVal of 3000. The cast to int truncates
        /// any fraction.
        /// </summary>
        private int Maximo(int tarifa, int valorKilo)
        {
            decimal desc1 = (decimal)tarifa * valorKilo / 100;
            decimal desc2 = tarifa - desc1;
            decimal desc3 = _pesoNormal * desc2;
            return (int)Math.Max((decimal)_acuerdo.MinimoDespachoVal, desc3);
        }
        /// <summary>
        /// Same as Maximo but floored by the national minimum dispatch value.
        /// </summary>
        private int MaximoNal(int tarifa, int valorKilo)
        {
            decimal desc1 = (decimal)tarifa * valorKilo / 100;
            decimal desc2 = tarifa - desc1;
            decimal desc3 = _pesoNormal * desc2;
            return (int)Math.Max((decimal)_acuerdo.MinimoDespachoValNal, desc3);
        }
        /// <summary>
        /// Billable kilos for one package: the larger of real and volume weight, raised to the
        /// route type's per-unit minimum. Both weights are truncated to int before comparing; Peso
        /// 2.9 and KilosVolumen 4.2 become 2 and 4, so the result is 4 unless the minimum is
        /// higher. Without an agreement or route it returns 0.
        /// </summary>
        private int PesoMaximoUnidad(Paquetes paquete)
        {
            int MaximoPeso = 0;
            if (_acuerdo != null & _ruta != null)
            {
                int peso = (int)paquete.Peso;
                int volumen = (int)paquete.KilosVolumen;
                int minimoKil;
                if (_ruta.TipoRuta == "Nacional")
                {
                    minimoKil = (int)_acuerdo.MinimoUnidadKilNal;
                }
                else if (_ruta.TipoRuta == "Regional")
                {
                    minimoKil = (int)_acuerdo.MinimoUnidadKilReg;
                }
                else
                {
                    minimoKil = (int)_acuerdo.MinimoUnidadKil;
                }
                int resultado = Math.Max(peso, volumen);
                MaximoPeso = Math.Max(resultado, minimoKil);
            }
            return MaximoPeso;
        }
        /// <summary>
        /// When the route type has a positive average minimum, the result is quantity times that
        /// minimum and the actual weight is ignored. Otherwise it takes the largest of the summed
        /// weights, quantity times the unit minimum, and the dispatch minimum. Example: sum 10, 3
        /// units at 4 kg gives 12, and a dispatch minimum of 15 raises it to 15.
        /// </summary>
        private int PesoMaximoTotal(int sumatoriaPaquetes, int cantidad)
        {
            int MaximoPeso = 0;
            if (_acuerdo != null & _ruta != null)
            {
                int pesoTotal = sumatoriaPaquetes;
                int MinimoUnidadesKil = 0;
                int MinimoDespachoKil = 0;
                int resultado = 0;
                if (_ruta.TipoRuta == "Nacional")
                {
                    if (_acuerdo.MinimoPromedioKilNal > 0)
                    {
                        MaximoPeso = cantidad * (int)_acuerdo.MinimoPromedioKilNal;
                    }
                    else
                    {
                        MinimoUnidadesKil = cantidad * (int)_acuerdo.MinimoUnidadKilNal;
                        MinimoDespachoKil = (int)_acuerdo.MinimoDespachoKilNal;
                        resultado = Math.Max(pesoTotal, MinimoUnidadesKil);
                        MaximoPeso = Math.Max(resultado, MinimoDespachoKil);
                    }
                }
                else if (_ruta.TipoRuta == "Regional")
                {
                    if (_acuerdo.MinimoPromedioKilReg > 0)
                    {
                        MaximoPeso = cantidad * (int)_acuerdo.MinimoPromedioKilReg;
                    }
                    else
                    {
                        MinimoUnidadesKil = cantidad * (int)_acuerdo.MinimoUnidadKilReg;
                        MinimoDespachoKil = (int)_acuerdo.MinimoDespachoKilReg;
                        resultado = Math.Max(pesoTotal, MinimoUnidadesKil);
                        MaximoPeso = Math.Max(resultado, MinimoDespachoKil);
                    }
                }
                else
                {
                    if (_acuerdo.MinimoPromedioKil > 0)
                    {
                        MaximoPeso = cantidad * (int)_acuerdo.MinimoPromedioKil;
                    }
                    else
                    {
                        MinimoUnidadesKil = cantidad * (int)_acuerdo.MinimoUnidadKil;
                        MinimoDespachoKil = (int)_acuerdo.MinimoDespachoKil;
                        resultado = Math.Max(pesoTotal, MinimoUnidadesKil);
                        MaximoPeso = Math.Max(resultado, MinimoDespachoKil);
                    }
                }
            }
            return MaximoPeso;
        }
        /// <summary>
        /// Brackets are tested in order: up to KiloHasta, then up to KiloDesdeHasta, then from
        /// KiloDesde. A weight above KiloDesdeHasta but below KiloDesde, or against null limits,
        /// gets 0. Example: with limits 30, 100 and 101, a weight of 50 takes ValorKiloDesdeHasta.
        /// </summary>
        private int GetTarifaXpeso(int peso)
        {
            int valorKilo = 0;
            if (peso <= _acuerdo.KiloHasta)
            {
                valorKilo = (int)_acuerdo.ValorKiloHasta;
            }
            else if (peso <= _acuerdo.KiloDesdeHasta)
            {
                valorKilo = (int)_acuerdo.ValorKiloDesdeHasta;
            }
            else if (peso >= _acuerdo.KiloDesde)
            {
                valorKilo = (int)_acuerdo.ValorKiloDesde;
            }
            return valorKilo;
        }
        /// <summary>
        /// National version of the bracket lookup, with the same order and the same gaps.
        /// </summary>
        private int GetTarifaXpesoNal(int peso)
        {
            int valorKilo = 0;
            if (peso <= _acuerdo.KiloHastaNal)
            {
                valorKilo = (int)_acuerdo.ValorKiloHastaNal;
            }
            else if (peso <= _acuerdo.KiloDesdeHastaNal)
            {
                valorKilo = (int)_acuerdo.ValorKiloDesdeHastaNal;
            }
            else if (peso >= _acuerdo.KiloDesdeNal)
            {
                valorKilo = (int)_acuerdo.ValorKiloDesdeNal;
            }
            return valorKilo;
        }
        /// <summary>
        /// Sets _cantidad, KilosXvolumenTotal and _pesoNormal from the current packages. An empty
        /// collection gives a count of 0, and CalculoTotalDespacho then prices nothing.
        /// </summary>
        private void CalculoPesoPaquetes()
        {
            _cantidad = _paquetesActual.Count;
            int sumatoria = 0;
            decimal kilosXvolumen = 0;
            foreach (Paquetes paquete in _paquetesActual)
            {
                sumatoria += PesoMaximoUnidad(paquete);
                kilosXvolumen += (decimal)paquete.KilosVolumen;
            }
            KilosXvolumenTotal = kilosXvolumen;
            _pesoNormal = PesoMaximoTotal(sumatoria, _cantidad);

        }

        /// <summary>
        /// Without a route it returns the fixed default. With a route it returns the agreement
        /// factor for the route type, and then _acuerdo must be set and that factor must not be
        /// null.
        /// </summary>
        public decimal GetFactor()
        {
            decimal factor = 399.9m;
            if (_ruta != null)
            {
                if (_ruta.TipoRuta == "Nacional")
                {
                    factor = (decimal)_acuerdo.FactorNal;
                }
                else if (_ruta.TipoRuta == "Regional")
                {
                    factor = (decimal)_acuerdo.FactorReg;
                }
                else
                {
                    factor = (decimal)_acuerdo.Factor;
                }

            }
            return factor;
        }
        /// <summary>
        /// Zeroes the previous freight, handling and weight before recomputing, so stale values do
        /// not survive when the new list is empty.
        /// </summary>
        internal void SetPaquetes(ObservableCollection<Paquetes> paquetes, string contenido, string tipoEmpaque, int valorDeclaradoTotal)
        {
            ValorFlete = 0;
            ValorManejo = 0;
            _pesoNormal = 0;
            _paquetesActual = paquetes;
            CalcularTodo();
        }
        /// <summary>
        /// Marks the client as sporadic when its RazonSocial contains "Esporadico" or Creado is
        /// true. It then loads the agreement and pushes the factor, which is the default when no
        /// route is set yet. Finally it reloads the content list and recomputes.
        /// </summary>
        internal void SetCliente(Clientes clienteActual)
        {
            if (clienteActual != null && clienteActual.RazonSocial.Contains("Esporadico") | clienteActual.Creado.GetValueOrDefault())
            {
                EsClienteEsporadico = true;
            }
            else
            {
                EsClienteEsporadico = false;
            }
            SetAcuerdo(clienteActual?.IdCliente);
            decimal factor = GetFactor();
            App.ModeloBlu.LosPaquetes.SetParametrosXCliente(factor);
            GetContenido();
            CalcularTodo();
        }
        /// <summary>
        /// SetCiudadUsuario runs first because it also clears the destination and rebuilds the
        /// destination list. Nulling _ruta and _acuerdo keeps CalcularTodo inert until SetCliente
        /// and SetDestino run again. _paquetesActual is left untouched.
        /// </summary>
        internal void LimpiarValores()
        {
            FacturaIniciadaPaqueteria = false;
            FacturaIniciadaCostos = false;
            FacturaIniciadaDestinatario = false;
            FacturaIniciadaRemitente = false;
            if (App.ModeloBlu.Acceso.Usuario.IdCiudad != null) { SetCiudadUsuario(App.ModeloBlu.Acceso.Usuario.IdCiudad); };
            _idCiudadDestino = string.Empty;
            FormadePago = string.Empty;
            DiceContener = string.Empty;
            TipoEmpaque = string.Empty;
            _cantidad = 0;
            ValorDeclaradoTotal = 0;
            _idCiudadDestino = "";
            _pesoNormal = 0;
            TotalDespacho = 0;
            ValorFlete = 0;
            ValorManejo = 0;
            FormadePago = "";
            PesoTotal = 0;
            KilosXvolumenTotal = 0;
            _descuentoSeleccionadoManejo = 0;
            _descuentoSeleccionadoFlete = 0;
            _ruta = null;
            _acuerdo = null;
            _kilosXtarifa = 0;
            _descuento = 0;
            _descuentoManejo = 0;
            NombreDestino = string.Empty;
            DireccionDestino = string.Empty;
            TelefonoDestino = string.Empty;
            CelularDestino = string.Empty;
            EmailDestino = string.Empty;
            IdentificacionDestino = string.Empty;
            NombreRemitente = string.Empty;
            DireccionRemitente = string.Empty;
            TelefonoRemitente = string.Empty;
            EmailRemitente = string.Empty;
            IdentificacionRemitente = string.Empty;
            Obs = string.Empty;
            Anexo = string.Empty;
        }
        /// <summary>
        /// Copies the current results into a new invoice record. Total is recomputed as ValorFlete
        /// plus ValorManejo, and the user discounts are truncated to int. A selected client is
        /// required.
        /// </summary>
        internal Facturas GetLiquidacion()
        {
            Facturas t = new Facturas
            {
                Cantidad = _cantidad,
                ValorDeclarado = ValorDeclaradoTotal,
                Contenido = DiceContener,
                IdDestino = _idCiudadDestino,
                IdOrigen = _idCiudadOrigen,
                IdCliente = App.ModeloBlu.LosClientes.ClienteSeleccionado.IdCliente,
                NombreCliente = App.ModeloBlu.LosClientes.ClienteSeleccionado.RazonSocial,
                TelefonoCliente = App.ModeloBlu.LosClientes.ClienteSeleccionado.Telefono,
                Identificacion = App.ModeloBlu.LosClientes.ClienteSeleccionado.Identificacion,
                ValorFlete = ValorFlete,
                Manejo = ValorManejo,
                FormaPago = FormadePago,
                Kilos = _pesoNormal,
                KilosXvolumen = KilosXvolumenTotal,
                DescuentoManejo = (int)_descuentoSeleccionadoManejo,
                DescuentoFlete = (int)_descuentoSeleccionadoFlete,
                Total = ValorFlete + ValorManejo,
                MunicipioDestino = _municipioDestino,
                DepartamentoOrigen = _departamentoOrigen,
                MunicipioOrigen = _municipioOrigen,
                ClienteEsporadico = EsClienteEsporadico,
                TipoEmpaque = TipoEmpaque,
                ModalidadPago = ModalidadDePago
            };
            return t;
        }
        /// <summary>
        /// Drops the first character of the client's Productos and splits the rest on '|'; for
        /// example "|A|B" gives "A" and "B". The emptiness check keeps Remove from running on an
        /// empty string. Without products, a fixed list of three items is used.
        /// </summary>
        public void GetContenido()
        {
            string[] productos = new string[] { };
            Clientes cliente = App.ModeloBlu.LosClientes.ClienteSeleccionado;
            if (cliente != null && !string.IsNullOrEmpty(cliente.Productos))
            {
                string cadena = cliente.Productos;
                cadena = cadena.Remove(0, 1);
                productos = cadena.Split(new char[] { '|' });
                ListaContenido = new ObservableCollection<string>();
                foreach (string item in productos)
                {
                    ListaContenido.Add(item);
                }
            }
            else
            {

                var listado = new ObservableCollection<string>();
                listado.Add("Zapatos");
                listado.Add("Vasos");
                listado.Add("Libros");
                ListaContenido = listado;

            }
        }
        /// <summary>
        /// Same as Maximo but floored by the regional minimum dispatch value.
        /// </summary>
        private int MaximoReg(int tarifa, int valorKilo)
        {
            decimal desc1 = (decimal)tarifa * valorKilo / 100;
            decimal desc2 = tarifa - desc1;
            decimal desc3 = _pesoNormal * desc2;
            return (int)Math.Max((decimal)_acuerdo.MinimoDespachoValReg, desc3);
        }
        /// <summary>
        /// Regional counterpart of ValorKilosRango; null values count as not set.
        /// </summary>
        private bool ValorKilosRangoReg()
        {
            return _acuerdo.ValorKiloHastaReg > 0 || _acuerdo.ValorKiloDesdeHastaReg > 0 || _acuerdo.ValorKiloDesdeReg > 0;
        }
        /// <summary>
        /// Regional bracket lookup, in the same order as GetTarifaXpeso and with the same gaps.
        /// </summary>
        private int GetTarifaXpesoReg(int peso)
        {
            int valorKilo = 0;
            if (peso <= _acuerdo.KiloHastaReg)
            {
                valorKilo = (int)_acuerdo.ValorKiloHastaReg;
            }
            else if (peso <= _acuerdo.KiloDesdeHastaReg)
            {
                valorKilo = (int)_acuerdo.ValorKiloDesdeHastaReg;
            }
            else if (peso >= _acuerdo.KiloDesdeReg)
            {
                valorKilo = (int)_acuerdo.ValorKiloDesdeReg;
            }
            return valorKilo;
        }
    }
}
