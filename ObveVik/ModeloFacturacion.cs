/*
 * Builds, validates, saves and prints shipping invoices and remissions. It also renders them as
 * positioned printer lines, as plain text and as package labels. A new invoice goes through
 * ConsolidarFactura, which copies liquidator and client data, draws numbers, adds geodata and the
 * barcode, and validates. ImprimirFactura then saves it through GestionFactura and prints it, with
 * or without labels. SetFacturaActual, ReimprimirFactura and ReimprimirEtiqueta instead load or
 * receive an existing invoice for reprinting. Every method works on the single _facturaActual
 * field, so later layouts and prints show whichever invoice was set last, and SetCamposEnvio must
 * run before consolidation so the barcode prefix is filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ObveVik
{
    /// <summary>
    /// Modelo para generar facturación de unServicio.
    /// <para> Tiene como funcionalidades.</para>
    /// <para> Configurar la factura.</para>
    /// </summary>
    public class ModeloFacturacion
    {
        // campos
        private EncabezadoFactura _encabezado;
        /// <summary>
        /// The invoice that every layout, text, label and validation method reads;
        /// SetFacturaActual, ConsolidarFactura, ReimprimirFactura and ReimprimirEtiqueta replace
        /// it, so the last of these calls decides what later output shows.
        /// </summary>
        private Facturas _facturaActual;
        /// <summary>
        /// Client taken from the client model's selection during ConsolidarFactura; its address,
        /// name, phones, email, identification, credit type and small-box flag are copied into the
        /// invoice there.
        /// </summary>
        private Clientes _clienteActual;
        /// <summary>
        /// This and the next three fields are set only by SetCamposEnvio; the first three are
        /// joined, in order, at the start of the barcode built in ConsolidarFactura.
        /// </summary>
        private string _porDefecto;
        private string _codigoProducto;
        private string _codigoPais;
        private string _tarifaValorMinimoUnidad;

        // propiedades
        public bool DesdeResumen { get; set; }
        /// <summary>
        /// Receives the text built by GetContenidoRemisionActual or GetContenidoFacturaActual, or
        /// "Error: " followed by the exception message when building that text throws.
        /// </summary>
        public string FacturaEnTexto { get; set; }
        /// <summary>
        /// Set to true by GestionFactura after a successful save and by ImprimirFactura when
        /// printing fails after the save; only InicioProcesoFactura sets it back to false.
        /// </summary>
        public bool FacturoExitosamente { get; private set; }= false;

        /// <summary>
        /// Lineas de presentación de factura. Cada linea es un arreglo de tipo object con el texto y su posición.
        /// </summary>
        public List<object[]> LineasFactura { get; set; } 

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="ModeloFacturacion"/>.
        /// </summary>
        public ModeloFacturacion()
        {
        }

        /// <summary>
        /// Establece los valores de la factura actual por busqueda de idFactura.
        /// </summary>
        /// <param name="idFactura">Identificación de la factura.</param>
        /// <param name="desdeResumen">Indica si la factura se consulta desde el resumen.</param>
        public Respuesta SetFacturaActual(string idFactura, Boolean desdeResumen)
        {
            // Starts as a failure, and only a found invoice sets Codigo to 1; Error keeps this
            // default text even on success, so callers must test Codigo rather than Error.
            Respuesta res = new Respuesta { Codigo = -1, Mensaje = "", Error = "Ejecución de método SetFacturaActual con errores." };

            try
            {
                // Stores the flag as given, before the lookup, so DesdeResumen changes even when
                // no invoice is found.
                DesdeResumen = desdeResumen;
                // BuscarAtributos takes a two-dimensional array of attribute name and value pairs;
                // the single pair here filters by IdFactura.
                List<Facturas> facturas = App.ModeloBlu.MPC.BuscarAtributos<Facturas>(new object[,] { { "IdFactura", idFactura } });
                // When several rows match, only the first is used; a null or empty result leaves
                // Codigo at -1 and keeps the previous current invoice.
                if (facturas != null && facturas.Count() > 0)
                {
                    _facturaActual = facturas[0];
                    // Builds the layout as a copy, so LineasFactura holds the reprint lines,
                    // including the "(copia)" mark, as soon as the invoice is loaded.
                    ConfigurarCamposFactura(true);
                    GetFacturaActual();
                    res.Codigo = 1;
                }
            }
            catch (ArgumentNullException e)
            {
                // Exceptions are only written to the debug output; the caller receives the default
                // failure Respuesta with no detail.
                System.Diagnostics.Debug.WriteLine("Error> SetFacturaActual() " + e.Message);
            }
            catch (ArgumentException e)
            {
                System.Diagnostics.Debug.WriteLine("Error> SetFacturaActual() " + e.Message);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error> SetFacturaActual() " + e.Message);
            }

            return res;
        }

        /// <summary>
        /// Consolida los datos de la factura que se va a generar.
        /// </summary>
        public Respuesta ConsolidarFactura()
        {
            // The default failure stays in place for every early return and exception below; only
            // a passing validation sets Codigo to 1.
            Respuesta res = new Respuesta { Codigo = -1, Mensaje = "", Error = "Errores en ConsolidarFactura." };

            try
            {
                // Starts from the liquidation object held by the liquidator and writes the client,
                // destination, sender, seller and numbering data onto it.
                _facturaActual = App.ModeloBlu.Liquidador.GetLiquidacion();
                // The FE flag decides how numbers are drawn below, which layout
                // ConfigurarCamposFactura picks, whether VerificarDatosFE runs, and whether
                // GestionFactura advances the invoice counter.
                _facturaActual.FE = App.ModeloBlu.Liquidador.TipoGestionLiquidacion.FE;
                // The invoice time is taken at consolidation, not at save time, and is what the
                // layouts and labels print.
                _facturaActual.FechaHoraFactura = DateTime.Now;
                // datos de cliente

                _clienteActual = App.ModeloBlu.LosClientes.ClienteSeleccionado;
                _facturaActual.NombreDestino = App.ModeloBlu.Liquidador.NombreDestino;
                _facturaActual.DireccionDestino = App.ModeloBlu.Liquidador.DireccionDestino;
                // Falls back to the mobile number when the destination landline is null or empty,
                // so TelefonoDestino holds a number whenever either one was entered.
                _facturaActual.TelefonoDestino = String.IsNullOrEmpty(App.ModeloBlu.Liquidador.TelefonoDestino) ? App.ModeloBlu.Liquidador.CelularDestino : App.ModeloBlu.Liquidador.TelefonoDestino;
                _facturaActual.CelularDestino = App.ModeloBlu.Liquidador.CelularDestino;
                _facturaActual.EmailDestino = App.ModeloBlu.Liquidador.EmailDestino;
                _facturaActual.IdentificacionDestino = App.ModeloBlu.Liquidador.IdentificacionDestino;
                _facturaActual.Obs = App.ModeloBlu.Liquidador.Obs;
                _facturaActual.Anexo = App.ModeloBlu.Liquidador.Anexo;
                // datos del cliente que liquida
                _facturaActual.DireccionCliente = _clienteActual.Direccion;
                _facturaActual.NombreCliente = _clienteActual.RazonSocial;
                _facturaActual.TelefonoCliente = _clienteActual.Telefono;
                _facturaActual.CelularCliente = _clienteActual.Celular;
                _facturaActual.EmailCliente = _clienteActual.Email;
                // The item text is "Flete " plus the payment form, the same text the layouts print
                // under DETALLE.
                _facturaActual.Articulo = "Flete " + _facturaActual.FormaPago;
                _facturaActual.Vendedor = App.ModeloBlu.Acceso.Usuario.Nombre;
                // Credit type "4" marks the invoice as Corretaje, which switches the printed
                // sender block to the remitter fields and adds the remitter checks in
                // VerificarDatosFacturacion.
                _facturaActual.Corretaje = _clienteActual.IdTipoCredito == "4";
                // Only a SmallBox value of exactly 1 sets the flag; every other value leaves it
                // false, and the flag is passed on to the label schema.
                _facturaActual.IsSmallBox = _clienteActual.SmallBox == 1 ? true : false;
                _facturaActual.IdentificacionCliente = _clienteActual.Identificacion;
                _facturaActual.NombreRemitente = App.ModeloBlu.Liquidador.NombreRemitente;
                _facturaActual.DireccionRemitente = App.ModeloBlu.Liquidador.DireccionRemitente;
                _facturaActual.TelefonoRemitente = App.ModeloBlu.Liquidador.TelefonoRemitente;
                _facturaActual.EmailRemitente = App.ModeloBlu.Liquidador.EmailRemitente;
                _facturaActual.IdentificacionRemitente = App.ModeloBlu.Liquidador.IdentificacionRemitente;

               
                // Numero factura y Nro. guia
                Respuesta resultado = GestorGPS.GetCoordenada();

                // Coordinates are optional: when GetCoordenada does not return Codigo 1, the
                // invoice keeps whatever Latitud and Longitud the liquidation already had.
                if (resultado.Codigo == 1)
                {
                    CoordenadaGPS coordenadaActual = (CoordenadaGPS)resultado.Datos;
                    _facturaActual.Latitud = coordenadaActual.Latitud;
                    _facturaActual.Longitud = coordenadaActual.Longitud;
                }

                // Invoices that are not FE draw an invoice number with its resolution and a
                // separate guide number; FE invoices draw only a guide number and reuse it as the
                // invoice number.
                if (!_facturaActual.FE)
                {
                    Respuesta respIdFactura = GestorResolucion.Instancia.GenIdFactura();
                    if (respIdFactura.Codigo > 0)
                    {
                        // Datos is cast to a string array without a check; item 0 is taken as the
                        // invoice number and item 1 as the resolution text that ConfigurarCamposFE
                        // wraps and prints.
                        _facturaActual.IdFactura = ((string[])respIdFactura.Datos)[0];
                        _facturaActual.Resolucion = ((string[])respIdFactura.Datos)[1];
                    }
                    else
                    {
                        // A numbering failure returns at once with the manager's error, before
                        // geodata, the barcode or validation run.
                        res.Error = respIdFactura.Error;
                        return res;
                    }

                    Respuesta respNroEnvio = GestorResolucion.Instancia.GenNroEnvio();
                    if (respNroEnvio.Codigo > 0)
                    {
                        // Only the first item of the returned array is used as the guide number.
                        _facturaActual.NroGuia = ((string[])respNroEnvio.Datos)[0];
                    }
                    else
                    {
                        res.Error = respNroEnvio.Error;
                        return res;
                    }
                    
                }
                else
                {
                    // For FE invoices the guide number is the only number drawn.
                    Respuesta respNroEnvio = GestorResolucion.Instancia.GenNroEnvio();
                    if (respNroEnvio.Codigo > 0)
                    {
                        _facturaActual.NroGuia = ((string[])respNroEnvio.Datos)[0];
                        // Both fields get the same string, so the printed number and the label's
                        // invoice number of an FE invoice equal its guide number.
                        _facturaActual.IdFactura = ((string[])respNroEnvio.Datos)[0];
                    }
                    else
                    {
                        res.Error = respNroEnvio.Error;
                        return res;
                    }

                }
               
                // Consulta de geo referencias de destino
                Respuesta geoReferencia = App.ModeloBlu.MPC.ConsultarGeoReferencia(new object[] { App.ModeloBlu.Acceso.Usuario, _facturaActual.IdDestino, _facturaActual.DireccionDestino });
                // Geodata is optional here, but Zona feeds the barcode and labels, and a missing
                // Zona later fails validation with " Sin Zona.".
                if(geoReferencia.Codigo > 0)
                {
                   // The "as" cast gives null when Datos is not a GeoReferencia; reading its
                   // fields would then throw and fall into the generic catch.
                   GeoReferencia locGeoReferencia = geoReferencia.Datos as GeoReferencia;

                    _facturaActual.LatitudDestino = locGeoReferencia.LatitudDestino;
                    _facturaActual.LongitudDestino = locGeoReferencia.LongitudDestino;
                    _facturaActual.Zona = locGeoReferencia.Zona;
                
                }

                // Joins, without separators, the three fields from SetCamposEnvio, the destination
                // hub id, the zone and the guide number; a null part adds nothing, because string
                // concatenation treats null as empty.
                _facturaActual.CodigoBarras = _porDefecto + _codigoProducto + _codigoPais + _facturaActual.IdDestino + _facturaActual.Zona + _facturaActual.NroGuia;

                // Validation runs after numbers are drawn; the counters themselves are only
                // advanced by GestionFactura after a successful save.
                Respuesta verificacionDatos = VerificarDatosFacturacion();
                if (verificacionDatos.Codigo > 0)
                {
                    // On success the original (not copy) layout is built, which also fills
                    // LineasFactura for preview before printing.
                    ConfigurarCamposFactura(false);
                    res.Codigo = 1;
                }
                else
                {
                    // The caller receives the accumulated list of missing or conflicting data from
                    // VerificarDatosFacturacion.
                    res.Error = verificacionDatos.Error;
                }

               
            }
            catch (FormatException e)
            {
                // Every exception type is only logged here; the returned Respuesta keeps the
                // default error text.
                System.Diagnostics.Debug.WriteLine("<Error> ConsolidarFactura() " + e.Message);
            }
            catch (ArgumentNullException e)
            {
                System.Diagnostics.Debug.WriteLine("<Error>  ConsolidarFactura() " + e.Message);
            }
            catch (ArgumentException e)
            {
                System.Diagnostics.Debug.WriteLine("<Error>  ConsolidarFactura() " + e.Message);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("<Error>  ConsolidarFactura() " + e.Message);
            }

            return res;
        }

        /// <summary>
        /// Gestiona la facturacion de remisiones.
        /// <para>Configura campos de factura</para>
        /// <para>Guarda registro de factura</para>
        /// <para>Imprime factura en la impresora actual</para>
        /// <para>Imprime etiquetas de los paquetes</para>
        /// </summary>
        public Respuesta ImprimirFactura(Boolean conEtiquetas)
        {
            // The default error is replaced either by the save error or, on an exception, by the
            // exception text.
            Respuesta res = new Respuesta { Codigo = -1, Mensaje = "", Error = "Ejecución de método ImprimirFactura con errores." };
            
            try
            {
                // Saving comes first, and printing is attempted only when GestionFactura returns a
                // positive Codigo, so an unsaved invoice is never printed.
                Respuesta procGestionFact = GestionFactura();

                if (procGestionFact.Codigo > 0)
                {
                    // Prints the original, not a copy, and passes conEtiquetas through to decide
                    // whether labels are printed.
                    Respuesta procImprimirF = ConfigurarImprimirFactura(false, conEtiquetas);
                    if (procImprimirF.Codigo > 0)
                    {
                        res.Codigo = 1;
                        res.Mensaje = "Se guardó la factura y se envió a la impresora.";
                    }
                    else
                    {
                        // A print failure after a successful save still reports Codigo 1, because
                        // the invoice is stored; the message asks the user to resend the print.
                        res.Codigo = 1;
                        res.Mensaje = "Se guardó la factura.Pero se presentaron errores en la impresión. Intente reenviar la impresión.";
                        FacturoExitosamente = true;
                    }
                }
                else
                {
                    // Adds the reason returned by GestionFactura after a fixed prefix.
                    res.Error = "No se pudo completar el proceso de facturación. " + procGestionFact.Error;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error> ImprimirFactura: " + e.Message);
                // Error receives the exception's full text through its ToString, while the debug
                // output has only the message.
                res.Error = "<Error> ImprimirFactura: " + e;
            }

            return res;
        }

        /// <summary>
        /// Replaces the current invoice with the given one and prints it as a copy with no labels;
        /// the Respuesta from ConfigurarImprimirFactura is returned, with its message replaced when
        /// Codigo is 1.
        /// </summary>
        public Respuesta ReimprimirFactura(Facturas fact)
        {
            Respuesta res = new Respuesta { Codigo = -1, Mensaje = "", Error = "Ejecución de método ReimprimirFactura con errores." };
            try
            {
                _facturaActual = fact;
                // Overwrites the default Respuesta, so on failure the caller sees the printing
                // error from ConfigurarImprimirFactura.
                res = ConfigurarImprimirFactura(true, false);
                if (res.Codigo == 1)
                {
                    res.Codigo = 1; res.Error = "";
                    res.Mensaje = "Fue enviada una factura a la impresora.";
                }
            }
            catch (FormatException e)
            {
                res.Error = "Error> ReimprimirFactura: " + e.Message;
                System.Diagnostics.Debug.WriteLine("Error> ReimprimirFactura: " + e.Message);
            }
            catch (ArgumentNullException e)
            {
                res.Error = "Error> ReimprimirFactura: " + e.Message;
                System.Diagnostics.Debug.WriteLine("Error> ReimprimirFactura: " + e.Message);
            }
            catch (ArgumentException e)
            {
                res.Error = "Error> ReimprimirFactura: " + e.Message;
                System.Diagnostics.Debug.WriteLine("Error> ReimprimirFactura: " + e.Message);
            }
            catch (Exception e)
            {
                res.Error = "Error> ReimprimirFactura: " + e.Message;
                System.Diagnostics.Debug.WriteLine("Error> ReimprimirFactura: " + e.Message);
            }

            return res;
        }

        /// <summary>
        /// inicio is used both as the starting label index and as the start of the printed range,
        /// and final as its end.
        /// </summary>
        public Respuesta ReimprimirEtiqueta(Facturas fact, int inicio, int final)
        {
            Respuesta res = new Respuesta { Codigo = -1, Mensaje = "", Error = "Ejecución de método ReimprimirEtiqueta con errores." };
            try
            {
                // Replaces the shared current invoice, so later layouts and prints act on this
                // invoice as well.
                _facturaActual = fact;
                
                // The Respuesta from ConfigurarImprimirEtiqueta is returned as is, except that a
                // Codigo of 1 gets a new message and an empty Error.
                res = ConfigurarImprimirEtiqueta(inicio, final);

                if (res.Codigo == 1) { res.Codigo = 1; res.Error = ""; res.Mensaje = "Fue enviada una etiqueta a la impresora."; }
            }
            catch (ArgumentException e)
            {
                res.Error = "Error> ReimprimirEtiqueta: " + e.Message;
                System.Diagnostics.Debug.WriteLine("Error> ReimprimirEtiqueta: " + e.Message);
            }
            catch (Exception e)
            {
                res.Error = "Error> ReimprimirEtiqueta: " + e.Message;
                System.Diagnostics.Debug.WriteLine("Error> ReimprimirEtiqueta: " + e.Message);
            }

            return res;
        }

        /// <summary>
        /// Prints the invoice lines and then, for an original that needs them, one label per unit;
        /// succeeds only when both steps report Codigo 1.
        /// </summary>
        private Respuesta ConfigurarImprimirFactura(Boolean copia, Boolean conEtiquetas)
        {
            Respuesta respuesta = new Respuesta { Codigo = -1, Mensaje = "", Error = "Ejecución de método ConfigurarFactura con errores." };

            // Building the lines also replaces LineasFactura, and copia adds the "(copia)" mark.
            List<object[]> campos = ConfigurarCamposFactura(copia);
            // isF20 is the inverse of conEtiquetas and goes unchanged to ImprimirLista; its effect
            // is set by the printer, not here.
            Boolean isF20 = !conEtiquetas;
            Respuesta respuestaIF20 = App.ModeloBlu.Impresor.ImprimirLista(campos, isF20);

            // The label schema is built with index 1 on every call, even for copies or prints
            // without labels, where it is not printed.
            Respuesta respuestaEtiqueta = CompletarEtiqueta(_facturaActual, 1);
            if (!copia)
            {
                if (conEtiquetas)
                {
                    // Prints labels 1 through the unit count; a shipment of three packages prints
                    // labels 1, 2 and 3.
                    respuestaEtiqueta = App.ModeloBlu.Impresor.ImprimirRangoEtiquetas((EsquemaEtiqueta)respuestaEtiqueta.Datos, false, 1, ((EsquemaEtiqueta)respuestaEtiqueta.Datos).Unidades);
                }
                else
                {
                    // Without labels, the label step is marked successful, so only the invoice
                    // print decides the result.
                    respuestaEtiqueta.Codigo = 1;
                    respuestaEtiqueta.Error = "";
                }
            }
            else
            {
                // Copies never print labels; the label step is forced to success.
                respuestaEtiqueta.Codigo = 1;
            }

            // Both codes must equal 1; the single & evaluates both comparisons, which here gives
            // the same result as &&.
            if (respuestaIF20.Codigo == 1 & respuestaEtiqueta.Codigo == 1)
            {
                respuesta.Codigo = 1;
                respuesta.Mensaje = "Proceso de facturación terminado exitosamente.";
            }
            else
            {
                respuesta.Codigo = -1;
                respuesta.Error = "El proceso de impresión no se pudo realizar adecuadamente. Revise la impresora e intente la impresión nuevamente.";
            }

            return respuesta;
        }

        /// <summary>
        /// Guarda en modelo interno de impresión los valores para configurar el contenido de la factura.
        /// </summary>
        /// <param name="copia">Indica si la factura es una copia.</param>
        private List<object[]> ConfigurarCamposFactura(Boolean copia)
        {
            // A true FE flag selects ConfigurarCamposRemision and a false one selects
            // ConfigurarCamposFE; both store the list in LineasFactura and return it.
            return _facturaActual.FE ? ConfigurarCamposRemision(copia) : ConfigurarCamposFE(copia);
        }
        /// <summary>
        /// Guarda en modelo interno de impresión los valores para configurar el contenido de la factura.
        /// </summary>
        /// <param name="copia">Indica si la factura es una copia.</param>
        private List<object[]> ConfigurarCamposRemision(Boolean copia)
        {
            // Each entry is {text, y, x, fourth value}, with y growing downward by fixed gaps:
            // inter 25, intervalo 30, interLinea 12. xMin is the column for section titles and
            // xMax, 20 more, indents the field values.
            int y = 0;
            int xMin = 33;
            int xMax = xMin + 20;
            int inter = 25;
            int intervalo = 30;
            int interLinea = 12;
            List<object[]> campos = new List<object[]>();
            // The fixed header is built only once, on first need, and is used only when fewer
            // header lines are configured than this layout needs.
            if (_encabezado == null)
            {
                LlenarContenido();
            }

            // The configured header lines come from the tables model, and their count decides
            // which header branch runs.
            ObservableCollection<string> configEncabezado = App.ModeloBlu.LasTablas.GetEncabezado();

            // At least seven configured lines use items 0, 1, 3, 4 and 5, while item 2 and the
            // items after 5 are not printed; with fewer lines the fixed header is used.
            if (configEncabezado.Count >= 7)
            {
                // The first line sits at y 0, the next at 39 (25 + 14) and the next at 64; with
                // copia, "(copia)" takes y 64 and pushes every later line down by 25.
                campos.Add(new object[] { configEncabezado[0], y, 135, 5 });
                y += (inter + 14);
                campos.Add(new object[] { configEncabezado[1], y, 170, 7 });
                y += inter;
                if (copia)
                {
                    campos.Add(new object[] { "(copia)", y, 200, 7 });
                    y += inter;
                }
                campos.Add(new object[] { configEncabezado[3], y, 190, 7 });
                y += inter;
                campos.Add(new object[] { configEncabezado[4], y, 60, 7 });
                y += inter;
                campos.Add(new object[] { configEncabezado[5], y, 200, 7 });
                y += (interLinea + 12);
                // The document number is the invoice's IdFactura, which for FE invoices equals the
                // guide number.
                campos.Add(new object[] { "Remision No. " + _facturaActual.IdFactura, y, 150, 5 });
                y += (intervalo + 14);
            }
            else
            {
                // The fixed-header branch prints the literal "REMISION" title and "NIT: " and
                // "Tel: " prefixes itself, because _encabezado holds bare values.
                campos.Add(new object[] { _encabezado.RazonSocial, y, 10, 5 });
                y += (intervalo + 10);
                campos.Add(new object[] { "REMISION", y, 170, 7 });
                y += inter; 
                if (copia)
                {
                    campos.Add(new object[] { "(copia)", y, 220, 7 });
                    y += inter;
                }
                campos.Add(new object[] { "NIT: " + _encabezado.Nit, y, 185, 7 });
                y += inter;
                campos.Add(new object[] { _encabezado.Direccion, y, 25, 7 });
                y += inter;
                campos.Add(new object[] { "Tel: " + _encabezado.Telefono, y, 195, 7 });
                y += inter;
                campos.Add(new object[] { "Remision No. " + _facturaActual.IdFactura, y, 140, 5 });
                y += (intervalo + 14);
            }

            // Format "D" with the es-CO culture gives the long date pattern, with weekday and
            // month names in Spanish.
            campos.Add(new object[] { _facturaActual.FechaHoraFactura.ToString("D", new CultureInfo("es-CO")), y, 85, 7 });
            y += (interLinea + 20);
            campos.Add(new object[] { "VENDEDOR: " + _facturaActual.Vendedor, y, xMin, 7 });
            y += inter;

            // A regular invoice prints the client as sender, including email and mobile; a
            // Corretaje invoice prints the client after "CLE:" and then the remitter's own data.
            if (!_facturaActual.Corretaje)
            {
                campos.Add(new object[] { "REMITENTE", y, xMin, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.NombreCliente, y, xMax, 7 });
                y += inter;
                // Prints the invoice's Identificacion field, not IdentificacionCliente, which
                // ConsolidarFactura fills.
                campos.Add(new object[] { "Nit: " + _facturaActual.Identificacion, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.EmailCliente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.CelularCliente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.MunicipioOrigen, y, xMax, 7 });

            }
            else
            {
                campos.Add(new object[] { "CLE:" + _facturaActual.NombreCliente, y, xMin, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.NombreRemitente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { "Nit: " + _facturaActual.IdentificacionRemitente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.EmailRemitente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.TelefonoRemitente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.MunicipioOrigen, y, xMax, 7 });
            }
            // Neither sender branch ends with a gap, so this single step separates the origin
            // municipality from DESTINATARIO.
            y += inter;
            campos.Add(new object[] { "DESTINATARIO", y, xMin, 7 });
            y += inter;
            campos.Add(new object[] { _facturaActual.NombreDestino, y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { _facturaActual.DireccionDestino, y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { _facturaActual.EmailDestino, y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { _facturaActual.CelularDestino, y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { _facturaActual.MunicipioDestino, y, xMax, 7 });
            y += (intervalo + 2);

            campos.Add(new object[] { "DETALLE", y, xMin, 7 });
            y += intervalo;
            campos.Add(new object[] { "Flete " + _facturaActual.FormaPago, y, xMax, 5 });
            y += (intervalo + 12);
            // Both weights are cast to int, which truncates decimals, so 12.9 kg prints as 12; a
            // null weight throws on the cast.
            campos.Add(new object[] { "Cant: " + _facturaActual.Cantidad.ToString() + "  Kg/vol: " + ((int)_facturaActual.KilosXvolumen) + " kg. Peso:" + ((int)_facturaActual.Kilos) + " kg.", y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { "Contenido: " + _facturaActual.Contenido, y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { "Empaque: " + _facturaActual.TipoEmpaque, y, xMax, 7 });
            y += intervalo;
            // Format "#,#" with the invariant culture groups thousands with commas, so 1500000
            // prints as 1,500,000, while a zero prints as an empty string. ValorDeclarado, Manejo
            // and Total are read with .Value and throw when null.
            campos.Add(new object[] { "Valor declarado:  $ " + _facturaActual.ValorDeclarado.Value.ToString("#,#", CultureInfo.InvariantCulture), y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { "Valor flete:      $ " + _facturaActual.ValorFlete.ToString("#,#", CultureInfo.InvariantCulture), y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { "Costo manejo:     $ " + _facturaActual.Manejo.Value.ToString("#,#", CultureInfo.InvariantCulture), y, xMax, 7 });
            y += intervalo;
            // The total uses the fourth value 5 instead of 7, like the title and number lines, so
            // it stands apart from the 7-valued detail lines.
            campos.Add(new object[] { "Total:                          $ " + _facturaActual.Total.Value.ToString("#,#", CultureInfo.InvariantCulture), y, xMax, 5 });
            y += (intervalo + 13);

            // The annex line is added only when Anexo has text, and then it shifts the
            // observations down by 25.
            if (!string.IsNullOrEmpty(_facturaActual.Anexo))
            {
                campos.Add(new object[] { "Anexo: " + _facturaActual.Anexo, y, xMax, 7 });
                y += inter;
            }
            // Observations get the "OBS:" prefix and are wrapped to about 40 characters, one row
            // each 25 apart; an empty or null Obs still yields the single line "OBS:".
            string[] obsServicios = FormarCadenasEqualizadas("OBS:" + _facturaActual.Obs, 40);
            for (int i = 0; i < obsServicios.Count(); i++)
            {
                campos.Add(new object[] { obsServicios[i], y, xMax, 7 });
                y += inter;
            }

            // The same list object is stored in LineasFactura and returned, so later changes by
            // the printer to one show in the other.
            LineasFactura = campos;
            return campos;
        }

        /// <summary>
        /// Guarda en modelo interno de impresión los valores para configurar el contenido de la factura.
        /// </summary>
        /// <param name="copia">Indica si la factura es una copia.</param>
        private List<object[]> ConfigurarCamposFE(Boolean copia)
        {
            // Same coordinate scheme as the remission layout, but it adds the regime text and the
            // resolution, and prints the destination landline instead of the mobile and email.
            int y = 0;
            int xMin = 33;
            int xMax = xMin + 20;
            int inter = 25;
            int intervalo = 30;
            int interLinea = 12;

            List<object[]> campos = new List<object[]>();
            // Fills the fixed header on first use, as in the remission layout.
            if (_encabezado == null)
            {
                LlenarContenido();
            }

            ObservableCollection<string> configEncabezado = App.ModeloBlu.LasTablas.GetEncabezado();

            // Nine configured lines are needed here, against seven for the remission, because
            // items 6, 7 and 8 are also printed; item 8 follows "Resolución: ".
            if (configEncabezado.Count >= 9)
            {
                campos.Add(new object[] { configEncabezado[0], y, 135, 5 });
                y += (inter + 14);
                campos.Add(new object[] { configEncabezado[1], y, 171, 7 });
                y += inter;
                campos.Add(new object[] { configEncabezado[6], y, 170, 7 });
                y += inter;


                if (copia)
                {
                    campos.Add(new object[] { "(copia)", y, 200, 7 });
                    y += inter;
                }
                campos.Add(new object[] { configEncabezado[2], y, 165, 7 });
                y += inter;
                campos.Add(new object[] { configEncabezado[3], y, 170, 7 });
                y += inter;
                campos.Add(new object[] { configEncabezado[4], y, 80, 7 });
                y += inter;
                campos.Add(new object[] { configEncabezado[5], y, 185, 7 });
                y += (interLinea + 12);
                campos.Add(new object[] { configEncabezado[7], y, 100, 7 });
                y += (interLinea + 12);
                campos.Add(new object[] { "Resolución: " + configEncabezado[8], y, 110, 7 });
                y += (interLinea + 12);
                campos.Add(new object[] { "Factura No. " + _facturaActual.IdFactura, y, 150, 5 });
                y += (intervalo + 14);
            }
            else
            {
                campos.Add(new object[] { _encabezado.RazonSocial, y, 10, 5 });
                y += (intervalo + 10);
                campos.Add(new object[] { "FACTURA DE VENTA", y, 170, 7 });
                y += inter;
                // The fixed-header branch uses x 220 for "(copia)", against 200 in the configured
                // branch.
                if (copia)
                {
                    campos.Add(new object[] { "(copia)", y, 220, 7 });
                    y += inter;
                }
                campos.Add(new object[] { "NIT: " + _encabezado.Nit, y, 190, 7 });
                y += inter;
                campos.Add(new object[] { _encabezado.Direccion, y, 10, 7 });
                y += inter;
                campos.Add(new object[] { "Tel: " + _encabezado.Telefono, y, 195, 7 });
                y += inter;
                // The regime and its wrapped detail use the fourth value 1 and the tighter 12-unit
                // gap.
                campos.Add(new object[] { _encabezado.Regimen, y, 160, 1 });
                y += interLinea;
                // The regime detail is wrapped to 40 characters, each piece printed at x 40 on its
                // own 12-unit row.
                string[] detReg = FormarCadenasEqualizadas(_encabezado.DetalleRegimen, 40);
                for (int i = 0; i < detReg.Count(); i++)
                {
                    campos.Add(new object[] { detReg[i], y, 40, 1 });
                    y += interLinea;
                }
                campos.Add(new object[] { "Factura No. " + _facturaActual.IdFactura, y, 140, 5 });
                y += (intervalo + 14);
            }

            // The invoice's own resolution text, set from GenIdFactura, is wrapped to 40
            // characters and printed on 12-unit rows at x 35 under either header; a null
            // Resolucion makes the split inside the wrapper throw.
            string[] cadenRes = FormarCadenasEqualizadas(_facturaActual.Resolucion, 40);
            for (int i = 0; i < cadenRes.Count(); i++)
            {
                campos.Add(new object[] { cadenRes[i], y, 35, 1 });
                y += interLinea;

            }

            // The date follows the resolution rows, so its y depends on how many pieces the
            // resolution wrapped into.
            campos.Add(new object[] { _facturaActual.FechaHoraFactura.ToString("D", new CultureInfo("es-CO")), y, 85, 7 });
            y += (interLinea + 20);
            campos.Add(new object[] { "VENDEDOR: " + _facturaActual.Vendedor, y, xMin, 7 });
            y += inter;

            // Unlike the remission layout, this sender block has no email or phone lines, and each
            // branch advances y itself after the origin municipality.
            if (!_facturaActual.Corretaje)
            {
                campos.Add(new object[] { "REMITENTE", y, xMin, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.NombreCliente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { "Nit: " + _facturaActual.Identificacion, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.MunicipioOrigen, y, xMax, 7 });
                y += inter;

            }
            else
            {
                campos.Add(new object[] { "CLE:" + _facturaActual.NombreCliente, y, xMin, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.NombreRemitente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { "Nit: " + _facturaActual.IdentificacionRemitente, y, xMax, 7 });
                y += inter;
                campos.Add(new object[] { _facturaActual.MunicipioOrigen, y, xMax, 7 });
                y += inter;
            }
            campos.Add(new object[] { "DESTINATARIO", y, xMin, 7 });
            y += inter;
            campos.Add(new object[] { _facturaActual.NombreDestino, y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { _facturaActual.DireccionDestino, y, xMax, 7 });
            y += inter;
            // Prints TelefonoDestino, which ConsolidarFactura filled from the mobile number when
            // no landline was given.
            campos.Add(new object[] { _facturaActual.TelefonoDestino, y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { _facturaActual.MunicipioDestino, y, xMax, 7 });
            y += (intervalo + 2);

            campos.Add(new object[] { "DETALLE", y, xMin, 7 });
            y += intervalo;
            campos.Add(new object[] { "Flete " + _facturaActual.FormaPago, y, xMax, 5 });
            y += (intervalo + 12);
            // Same truncating int casts as the remission layout; a null weight throws here too.
            campos.Add(new object[] { "Cant: " + _facturaActual.Cantidad.ToString() + "  Kg/vol: " + ((int)_facturaActual.KilosXvolumen) + " kg. Peso:" + ((int)_facturaActual.Kilos) + " kg.", y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { "Contenido: " + _facturaActual.Contenido, y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { "Empaque: " + _facturaActual.TipoEmpaque, y, xMax, 7 });
            y += intervalo;
            // Zero amounts print as an empty string after "$ ", because of the "#,#" format.
            campos.Add(new object[] { "Valor declarado:  $ " + _facturaActual.ValorDeclarado.Value.ToString("#,#", CultureInfo.InvariantCulture), y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { "Valor flete:      $ " + _facturaActual.ValorFlete.ToString("#,#", CultureInfo.InvariantCulture), y, xMax, 7 });
            y += inter;
            campos.Add(new object[] { "Costo manejo:     $ " + _facturaActual.Manejo.Value.ToString("#,#", CultureInfo.InvariantCulture), y, xMax, 7 });
            y += intervalo;
            campos.Add(new object[] { "Total:                          $ " + _facturaActual.Total.Value.ToString("#,#", CultureInfo.InvariantCulture), y, xMax, 5 });
            y += (intervalo + 13);

            // The annex line is optional and shifts everything after it down by 25.
            if (!string.IsNullOrEmpty(_facturaActual.Anexo))
            {
                campos.Add(new object[] { "Anexo: " + _facturaActual.Anexo, y, xMax, 7 });
                y += inter;
            }

            // The observations are wrapped exactly as in the remission layout.
            string[] obsServicios = FormarCadenasEqualizadas("OBS:" + _facturaActual.Obs, 40);
            for (int i = 0; i < obsServicios.Count(); i++)
            {
                campos.Add(new object[] { obsServicios[i], y, xMax, 7 });
                y += inter;
            }

            // Replaces LineasFactura with this list, which is also the return value.
            LineasFactura = campos;
            return campos;

        }

        /// <summary>
        /// Inicia la impresión de etiquetas.
        /// <para>Completa los valores para presentar en la etiqueta.</para>
        /// </summary>
        private Respuesta ConfigurarImprimirEtiqueta(int inicio, int final)
        {
            // This default is replaced right away by the Respuesta from CompletarEtiqueta.
            Respuesta respuesta = new Respuesta { Codigo = -1, Mensaje = "", Error = "Ejecución de método ConfigurarImprimirEtiqueta con errores." };
            // The label schema takes inicio as its index; building fails only when filling the
            // schema throws, for example on a null Cantidad.
            respuesta = CompletarEtiqueta(_facturaActual,inicio);

            if (respuesta.Codigo > 0)
            {
                // Prints labels from inicio to final; the true flag differs from the false passed
                // by ConfigurarImprimirFactura for the original print.
                Respuesta respuestaEtiqueta = App.ModeloBlu.Impresor.ImprimirRangoEtiquetas((EsquemaEtiqueta)respuesta.Datos, true, inicio, final);
                if (respuestaEtiqueta.Codigo == 1)
                {
                    respuesta.Codigo = 1;
                    respuesta.Mensaje = "Se envió etiqueta a la impresora.";
                }
                else
                {
                    respuesta.Codigo = -1;
                    respuesta.Error = "El proceso de impresión no se pudo realizar adecuadamente. Revise la impresora e intente la impresión nuevamente.";
                }
            }
            else
            {
                // This message is used only when the label schema could not be built, without
                // trying the printer.
                respuesta.Error = "El proceso de impresión no se pudo realizar adecuadamente.vNo se pudo construir la etiqueta.";
            }
            return respuesta;
        }

        /// <summary>
        /// Prueba la impresión de una etiqueta.
        /// </summary>
        public void ImprimirEtiquetaPrueba()
        {
            // Sends a fixed array of five strings to the printer's test routine; nothing about the
            // current invoice is used, and the printer's result is ignored.
            string[] info = new string[] { "Prueba", "Envios", "Ejemplo", "Andinos", "Ltda" };
            App.ModeloBlu.Impresor.ImprimirPrueba(info, true);
        }

        /// <summary>
        /// Completa los valores para presentar en la etiqueta.
        /// </summary>
        private Respuesta CompletarEtiqueta(Facturas fac, int indice)
        {
            // Stays a failure with this message unless every field of the schema is filled without
            // an exception.
            Respuesta respuesta = new Respuesta { Codigo = -1, Error = "Problemas es construcción de etiqueta." };
            try
            {
                // Copies invoice fields into the label schema; the date uses the current culture's
                // short date pattern ("d"), and Unidades reads Cantidad.Value, which throws when
                // Cantidad is null.
                EsquemaEtiqueta etiqueta = new EsquemaEtiqueta
                {
                    BaseCodigoBarras = fac.CodigoBarras,
                    CiudadDestino = fac.MunicipioDestino,
                    CiudadOrigen = fac.MunicipioOrigen,
                    DireccionDestino = fac.DireccionDestino,
                    Fecha = fac.FechaHoraFactura.ToString("d",CultureInfo.CurrentCulture),
                    HubDestino = fac.IdDestino,
                    NombreCliente = fac.NombreCliente,
                    NombreDestinatario = fac.NombreDestino,
                    NumeroEnvio = fac.NroGuia,
                    Numerofactura = fac.IdFactura,
                    TelefonoDestino = fac.TelefonoDestino,
                    Unidades = fac.Cantidad.Value,
                    Zona = fac.Zona,
                    Indice = indice,
                    IsSmallBox = fac.IsSmallBox
                };

                // On success Datos carries the EsquemaEtiqueta that the callers cast and pass to
                // ImprimirRangoEtiquetas.
                respuesta.Codigo = 1;
                respuesta.Error = "";
                respuesta.Datos = etiqueta;
            }
            catch (Exception e)
            {
                // The exception message becomes the Error, and Datos stays unset.
                respuesta.Error = "Error> CompletarEtiqueta: " + e.Message;
                System.Diagnostics.Debug.WriteLine("Error> CompletarEtiqueta: " + e.Message);
            }
            return respuesta;
        }

        /// <summary>
        /// Método que configura, gestiona y consolida la impresión de facturas para entidades.
        /// </summary>
        private Respuesta GestionFactura()
        {
            // This default is overwritten by the Respuesta from GuardarEnviar, which becomes the
            // return value unless an exception occurs first.
            Respuesta respuestaFact = new Respuesta { Codigo = -1, Error = "No se pudo completar la gestión de la factura." };

            try
            {

                // GuardarEnviar saves and sends the current invoice; all follow-up steps run only
                // when it returns exactly 1.
                respuestaFact = App.ModeloBlu.MPC.GuardarEnviar<Facturas>(_facturaActual);

                if (respuestaFact.Codigo == 1)
                {
                    // Only invoices that are not FE drew an invoice number in ConsolidarFactura,
                    // so only they advance that counter; the guide counter advances for both
                    // kinds.
                    if (!_facturaActual.FE)
                    {
                        GestorResolucion.Instancia.IncrementarNumeroFactura();
                    }
                    GestorResolucion.Instancia.IncrementarNumeroGuia();

                    // After the save, the client, package and liquidator models are cleared with
                    // their LimpiarValores methods, so the next invoice must be consolidated from
                    // new input.
                    App.ModeloBlu.LosClientes.LimpiarValores();
                    App.ModeloBlu.LosPaquetes.LimpiarValores();
                    App.ModeloBlu.Liquidador.LimpiarValores();

                    // Set after the counters and models are updated, and before the summary
                    // reload, so a failing reload still leaves the flag true.
                    FacturoExitosamente = true;

                    // Reloads the invoice summary list after the new invoice is stored.
                    App.ModeloBlu.ResumenFacturacion.CargarLista();
                }

                else
                {
                    // A save that does not return 1 is only logged, and its Respuesta is passed
                    // back to ImprimirFactura.
                    System.Diagnostics.Debug.WriteLine("<Error> GestionFactura(): No se pudo completar la gestión de la factura.");
                }
            }
            catch (FormatException e)
            {
                // Every exception is only logged, so a throw inside GestionFactura returns
                // whatever Respuesta was last assigned to respuestaFact.
                System.Diagnostics.Debug.WriteLine("<Error> GestionFactura() " + e.Message);
            }
            catch (ArgumentNullException e)
            {
                System.Diagnostics.Debug.WriteLine("<Error>  GestionFactura() " + e.Message);
            }
            catch (ArgumentException e)
            {
                System.Diagnostics.Debug.WriteLine("<Error>  GestionFactura() " + e.Message);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("<Error>  GestionFactura() " + e.Message);
            }

            return respuestaFact;
        }

        /// <summary>
        /// Collects every missing or conflicting field into one error text instead of stopping at
        /// the first; Codigo becomes 1 only when nothing was appended.
        /// </summary>
        private Respuesta VerificarDatosFacturacion()
        {
            Respuesta respuestaV = new Respuesta { Codigo = -1, Error = "La verificación de datos de la Factura no fue exitoso." };
            // FE invoices first pass the email and identification checks in VerificarDatosFE; any
            // FE error returns at once and skips the general checks.
            String errorMensaje = _facturaActual.FE ? VerificarDatosFE() : string.Empty;
            if(errorMensaje.Length > 0)
            {
                respuestaV.Error = errorMensaje;
                return respuestaV;
            }
            if (_facturaActual != null)
            {

                // The 14-character prefix "Faltan Datos: " is what the length test at the end
                // compares against.
                respuestaV.Error = "Faltan Datos: ";
                if (_facturaActual.Articulo == null)
                    respuestaV.Error = respuestaV.Error + " Sin articulo.";
                if (_facturaActual.Cantidad == null)
                    respuestaV.Error = respuestaV.Error + " Sin cantidad.";
                if (_facturaActual.Contenido == null)
                    respuestaV.Error = respuestaV.Error + " Sin contenido.";
                // An empty Contenido gets the same message as a null one; the same holds for
                // TipoEmpaque below.
                if (_facturaActual.Contenido != null && _facturaActual.Contenido.Length < 1)
                    respuestaV.Error = respuestaV.Error + " Sin contenido.";
                if (_facturaActual.TipoEmpaque == null)
                    respuestaV.Error = respuestaV.Error + "Sin tipo empaque.";
                if (_facturaActual.TipoEmpaque != null && _facturaActual.TipoEmpaque.Length < 1)
                    respuestaV.Error = respuestaV.Error + "Sin tipo empaque.";
                if (_facturaActual.DescuentoFlete == null)
                    respuestaV.Error = respuestaV.Error + " Sin descuento de flete.";
                if (_facturaActual.DescuentoManejo == null)
                    respuestaV.Error = respuestaV.Error + " Sin descuento de manejo.";
                if (string.IsNullOrEmpty(_facturaActual.DireccionCliente))
                    respuestaV.Error = respuestaV.Error + " Sin direccion cliente.";
                if (string.IsNullOrEmpty(_facturaActual.DireccionDestino))
                    respuestaV.Error = respuestaV.Error + " Sin direccion destino.";
                if (_facturaActual.FechaHoraFactura == null)
                    respuestaV.Error = respuestaV.Error + " Sin fechaHoraFactura.";
                if (string.IsNullOrEmpty(_facturaActual.FormaPago))
                    respuestaV.Error = respuestaV.Error + " Sin forma de pago.";
                if (string.IsNullOrEmpty(_facturaActual.IdCliente))
                    respuestaV.Error = respuestaV.Error + " Sin idCliente.";
                if (string.IsNullOrEmpty(_facturaActual.IdDestino))
                    respuestaV.Error = respuestaV.Error + " Sin destino.";
                if (string.IsNullOrEmpty(_facturaActual.IdFactura))
                    respuestaV.Error = respuestaV.Error + " Sin idFactura.";
                if (string.IsNullOrEmpty(_facturaActual.IdOrigen))
                    respuestaV.Error = respuestaV.Error + " Sin origen.";
                if (_facturaActual.Kilos == null)
                    respuestaV.Error = respuestaV.Error + " Sin kilos.";
                if (_facturaActual.KilosXvolumen == null)
                    respuestaV.Error = respuestaV.Error + " Sin kilosXvolumen.";
                if (_facturaActual.Manejo == null)
                    respuestaV.Error = respuestaV.Error + " Sin manejo.";
                if (string.IsNullOrEmpty(_facturaActual.NombreCliente))
                    respuestaV.Error = respuestaV.Error + " Sin nombreCliente.";
                if (string.IsNullOrEmpty(_facturaActual.NombreDestino))
                    respuestaV.Error = respuestaV.Error + " Sin nombreDestino.";
                // Only the first failing condition in this chain adds a message; the literal
                // "900000002" is rejected here and again for the identifications and the remitter
                // phone.
                if (string.IsNullOrEmpty(_facturaActual.CelularDestino))
                {
                    respuestaV.Error = respuestaV.Error + " Sin celular de Destino.";
                }
                else if (_facturaActual.CelularDestino.Equals("900000002"))
                {
                    respuestaV.Error += "El teléfono destino no debe ser igual al Nit de TRANSPORTES MODELO SAS";
                }
                else if (_facturaActual.IdentificacionCliente.Equals(_facturaActual.CelularDestino))
                {
                    respuestaV.Error += "El teléfono destino no debe ser igual a la empresa seleccionada";
                }

                // Turns a null TelefonoDestino into an empty string, so it is never null when
                // compared with the destination identification and when the invoice is saved.
                _facturaActual.TelefonoDestino = _facturaActual.TelefonoDestino == null ? "" : _facturaActual.TelefonoDestino;
                
                if (string.IsNullOrEmpty(_facturaActual.EmailDestino) && string.IsNullOrEmpty(_facturaActual.EmailDestino))
                    respuestaV.Error = respuestaV.Error + " Sin email de Destino.";

                // Identifications shorter than 6 characters fail first; after that, equality with
                // the client, with the fixed literal or with the destination phone, or a leading
                // '0' after trimming (for example "0123456"), each add their own message.
                if (string.IsNullOrEmpty(_facturaActual.IdentificacionDestino) || _facturaActual.IdentificacionDestino.Length < 6)
                {
                    respuestaV.Error = respuestaV.Error + " Sin cédula o NIT.";
                }
                else if (_facturaActual.IdentificacionCliente.Equals(_facturaActual.IdentificacionDestino))
                {
                    respuestaV.Error += "La identificación destino no debe ser igual a la empresa seleccionada";
                }
                else if (_facturaActual.IdentificacionDestino.Equals("900000002"))
                {
                    respuestaV.Error += "La identificación destino no debe ser igual al Nit de TRANSPORTES MODELO SAS";
                } 
                else if (_facturaActual.IdentificacionDestino.Equals(_facturaActual.TelefonoDestino))
                {
                    respuestaV.Error += "La identificación destino no debe ser igual al Telefono Destino";
                }
                else if (_facturaActual.IdentificacionDestino.Trim()[0].Equals('0'))
                {
                    respuestaV.Error += "La identificación destino no debe comenzar con 0";
                }

                if (_facturaActual.Total == null)
                    respuestaV.Error = respuestaV.Error + " Sin total.";
                // A total of zero gets the same message as a missing one.
                if (_facturaActual.Total != null && _facturaActual.Total ==0)
                    respuestaV.Error = respuestaV.Error + " Sin total.";
                if (_facturaActual.ValorDeclarado == null)
                    respuestaV.Error = respuestaV.Error + " Sin valorDeclarado.";
                // A declared value below 1 gets the same message as a missing one.
                if (_facturaActual.ValorDeclarado != null && _facturaActual.ValorDeclarado < 1)
                    respuestaV.Error = respuestaV.Error + " Sin ValorDeclarado.";
                // A zero freight value is reported as too-old tariffs.
                if (_facturaActual.ValorFlete == 0)
                    respuestaV.Error = respuestaV.Error + " No se puede liquidar, tarifas muy antiguas.";
                if (string.IsNullOrEmpty(_facturaActual.NroGuia))
                    respuestaV.Error = respuestaV.Error + " Sin número de guía.";
                if (string.IsNullOrEmpty(_facturaActual.Zona))
                    respuestaV.Error = respuestaV.Error + " Sin Zona.";

                // Corretaje invoices must also carry complete remitter data, since those fields
                // replace the client's on the printed sender block.
                if (_facturaActual.Corretaje)
                {
                    // Null destination identification and phone become empty strings before the
                    // remitter comparisons use them.
                    _facturaActual.IdentificacionDestino = _facturaActual.IdentificacionDestino == null ? "" : _facturaActual.IdentificacionDestino;
                    _facturaActual.TelefonoDestino = _facturaActual.TelefonoDestino == null ? "" : _facturaActual.TelefonoDestino;

                    if (string.IsNullOrEmpty(_facturaActual.NombreRemitente))
                        respuestaV.Error = respuestaV.Error + " Sin nombreRemitente.";

                    if (string.IsNullOrEmpty(_facturaActual.DireccionRemitente))
                        respuestaV.Error = respuestaV.Error + " Sin direccionRemitente.";
                    // A remitter email shorter than 6 characters counts as missing; its format is
                    // not checked here.
                    if (string.IsNullOrEmpty(_facturaActual.EmailRemitente) || _facturaActual.EmailRemitente.Length < 6)
                        respuestaV.Error = respuestaV.Error + " Sin email de Remitente.";
                    if (string.IsNullOrEmpty(_facturaActual.TelefonoRemitente))
                    {
                        respuestaV.Error = respuestaV.Error + " Sin celular de Remitente.";
                    }
                    else if (_facturaActual.IdentificacionCliente.Equals(_facturaActual.TelefonoRemitente))
                    {
                        respuestaV.Error += "El telefono remitente no debe ser igual a la empresa seleccionada";
                    }
                    else if (_facturaActual.TelefonoRemitente.Equals(_facturaActual.IdentificacionRemitente))
                    {
                        respuestaV.Error += "El telefono remitente no debe ser igual a la identificación remitente";
                    }
                    else if (_facturaActual.TelefonoRemitente.Equals(_facturaActual.IdentificacionDestino))
                    {
                        respuestaV.Error += "El telefono remitente no debe ser igual a la identificación destino";
                    }
                    else if (_facturaActual.TelefonoRemitente.Equals("900000002"))
                    {
                        respuestaV.Error += "El telefono remitente no debe ser igual al Nit de TRANSPORTES MODELO SAS";
                    }
                    // The remitter identification must match NitValidator.nitRegex and must differ
                    // from the client, the destination, the fixed literal, and must not start with
                    // '0'; only the first failure in the chain is reported.
                    if ( string.IsNullOrEmpty(_facturaActual.IdentificacionRemitente) )
                    {
                        respuestaV.Error += "cédula o NIT Remitente.";
                    }
                    else if (!Regex.IsMatch(_facturaActual.IdentificacionRemitente, NitValidator.nitRegex))
                    {
                        respuestaV.Error += "cédula o NIT Remitente invalido.";
                    }
                    else if (_facturaActual.IdentificacionCliente.Equals(_facturaActual.IdentificacionRemitente))
                    {
                        respuestaV.Error += "La identificación remitente no debe ser igual a la empresa seleccionada";
                    }
                    else if (_facturaActual.IdentificacionRemitente.Equals(_facturaActual.IdentificacionDestino))
                    {
                        respuestaV.Error += "La identificación remitente no debe ser igual a la identificacion destino";
                    }
                    else if (_facturaActual.IdentificacionRemitente.Equals("900000002"))
                    {
                        respuestaV.Error += "La identificación remitente no debe ser igual al Nit de TRANSPORTES MODELO SAS";
                    }
                    else if (_facturaActual.IdentificacionRemitente.Trim()[0].Equals('0'))
                    {
                        respuestaV.Error += "La identificación remitente no debe comenzar con 0";
                    }
                }

                // Every message that can be appended is longer than one character, so any failed
                // check brings Error to 16 characters or more; with no failure it stays at the
                // 14-character prefix and is cleared to success.
                if (respuestaV.Error.Length < 16)
                {
                    respuestaV.Error = ""; respuestaV.Codigo = 1;
                }
            }

            // When _facturaActual is null, the default failure text is returned with Codigo -1.
            return respuestaV;
        }

        /// <summary>
        /// Returns an empty string when the FE contact data is valid, otherwise a "Falta: " message
        /// naming the bad destination and sender fields.
        /// </summary>
        private string VerificarDatosFE()
        {
            string errDes = string.Empty;
            string errRem = string.Empty;
            if (_facturaActual != null)
            {
                // The destination email must be present and match EmailValidator.emailRegex, and
                // the destination identification must match NitValidator.nitRegex.
                if (string.IsNullOrEmpty(_facturaActual.EmailDestino) || !Regex.IsMatch(_facturaActual.EmailDestino, EmailValidator.emailRegex))
                {
                    errDes = errDes + "email ";
                }
                if (string.IsNullOrEmpty(_facturaActual.IdentificacionDestino) || !Regex.IsMatch(_facturaActual.IdentificacionDestino, NitValidator.nitRegex))
                    errDes = errDes + "cédula o NIT ";

                // The " Destinatario. " suffix is added only when a destination error was found.
                if (!String.IsNullOrEmpty(errDes))
                    errDes += " Destinatario. ";

                // The sender email is only checked for a length of at least 6, while the sender
                // identification must match the NIT pattern.
                if (string.IsNullOrEmpty(_facturaActual.EmailCliente) || _facturaActual.EmailCliente.Length < 6)
                    errRem += "email";
                if (string.IsNullOrEmpty(_facturaActual.Identificacion) || !Regex.IsMatch(_facturaActual.Identificacion, NitValidator.nitRegex))
                    errRem += "cédula o NIT ";

                if (!String.IsNullOrEmpty(errRem))
                    errRem += " Remitente.";
            }


            // "Falta: " has 7 characters, so a longer message means at least one error; a missing
            // destination email alone gives "Falta: email  Destinatario. ".
            string msg = "Falta: " + errDes + errRem;
            return msg.Length > 7 ? msg : string.Empty;
        }

        /// <summary>
        /// Genera el contenido en texto de la agrupación de facturas cuyod tipo comprobante es "remisión".
        /// </summary>
        public void GetContenidoRemisionActual()
        {
            // Rebuilds the fixed header on every call, so _encabezado is always filled before the
            // fallback branch reads it.
            LlenarContenido();
            StringBuilder bld = new StringBuilder();
            // Lines are separated by a line feed followed by a carriage return.
            string salto = "\n\r";
            try
            {
                ObservableCollection<string> configEncabezado = App.ModeloBlu.LasTablas.GetEncabezado();

                // With seven or more configured lines, the same items 0, 1, 3, 4 and 5 as the
                // printed remission are used, in upper case.
                if (configEncabezado.Count >= 7)
                {
                    // A null configured line makes ToUpper throw; the catch then replaces the
                    // whole text with the error message.
                    bld.Append(configEncabezado[0].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[1].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[3].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[4].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[5].ToUpper() ?? "").Append(salto);
                }
                else
                {
                    // The fallback header uses the fixed values from LlenarContenido and adds the
                    // regime and description lines.
                    bld.Append(_encabezado.RazonSocial.ToUpper() ?? "").Append(salto);
                    bld.Append(_encabezado.Nit ?? "").Append(salto);
                    bld.Append(_encabezado.Direccion ?? "").Append(salto);
                    bld.Append(" " + _encabezado.Telefono).Append(salto);
                    bld.Append(_encabezado.Regimen ?? "").Append(salto);
                    bld.Append(_encabezado.Descripcion ?? "").Append(salto);
                }

                bld.Append(salto);
                // Everything from here to the end reads _facturaActual directly, so a null
                // invoice, or a null Vendedor, NombreDestino, FormaPago or Contenido, ends in the
                // error text.
                bld.Append("REMISION No. " + _facturaActual.IdFactura).Append(salto);
                bld.Append(salto);
                bld.Append("VENDEDOR: " + _facturaActual.Vendedor.ToString()).Append(salto);
                bld.Append(salto);
                bld.Append("REMITENTE").Append(salto);
                bld.Append(_facturaActual.NombreCliente).Append(salto);
                bld.Append(_facturaActual.MunicipioOrigen).Append(salto);
                bld.Append(_facturaActual.EmailCliente).Append(salto);
                bld.Append(_facturaActual.CelularCliente).Append(salto);
                bld.Append(_facturaActual.IdCliente).Append(salto);
                bld.Append("").Append(salto);
                bld.Append("DESTINATARIO").Append(salto);
                bld.Append(_facturaActual.NombreDestino.ToString()).Append(salto);
                bld.Append(_facturaActual.DireccionDestino).Append(salto);
                bld.Append(_facturaActual.EmailDestino).Append(salto);
                bld.Append(_facturaActual.CelularDestino).Append(salto);
                bld.Append(_facturaActual.MunicipioDestino).Append(salto);
                bld.Append(salto);
                bld.Append("DETALLE").Append(salto);
                bld.Append("Forma de pago: " + _facturaActual.FormaPago.ToString()).Append(salto);
                bld.Append("Contenido: " + _facturaActual.Contenido.ToString()).Append(salto);
                bld.Append("Tipo Empaque: " + _facturaActual.TipoEmpaque).Append(salto);
                // Cantidad, Manejo, ValorDeclarado and Total are read with .Value and throw when
                // null, which also ends in the error text.
                bld.Append("Número paquetes: " + _facturaActual.Cantidad.Value.ToString(CultureInfo.InvariantCulture)).Append(salto);
                bld.Append("Costo manejo: $ " + _facturaActual.Manejo.Value.ToString("#,#", CultureInfo.InvariantCulture)).Append(salto);
                // A null Kilos prints as an empty string through the nullable ToString, while
                // KilosXvolumen is truncated to an int, so 7.8 prints as 7.
                bld.Append("Peso: " + _facturaActual.Kilos.ToString() + " kg  Kg/vol: " + ((int)_facturaActual.KilosXvolumen.Value).ToString()).Append(salto);
                bld.Append("Valor declarado:  $ " + _facturaActual.ValorDeclarado.Value.ToString("#,#", CultureInfo.InvariantCulture)).Append(salto);
                bld.Append("Valor flete: $ " + _facturaActual.ValorFlete.ToString("#,#", CultureInfo.InvariantCulture)).Append(salto);
                bld.Append(salto);
                bld.Append("Total: $ " + _facturaActual.Total.Value.ToString("#,#", CultureInfo.InvariantCulture)).Append(salto);
                bld.Append(salto);
                bld.Append("Anexo: " + _facturaActual.Anexo).Append(salto);
                bld.Append("Observaciones: " + _facturaActual.Obs).Append(salto);

                // The text is stored only after every line was appended; no partial text is kept
                // on failure.
                FacturaEnTexto = bld.ToString();

            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error: " + e.Message);
                // FacturaEnTexto always receives something: the finished text or "Error: " plus
                // the message.
                FacturaEnTexto = "Error: " + e.Message;
            }
        }

        /// <summary>
        /// Genera el contenido en texto de la agrupación de facturas cuyod tipo comprobante "factura".
        /// </summary>
        public void GetContenidoFacturaActual()
        {
            // Refreshes the fixed header first, as in the remission text.
            LlenarContenido();
            StringBuilder bld = new StringBuilder();
            string salto = "\n\r";

            try
            {
                ObservableCollection<string> configEncabezado = App.ModeloBlu.LasTablas.GetEncabezado();

                // The configured branch here also prints item 2, which the remission text leaves
                // out.
                if (configEncabezado.Count >= 7)
                {
                    bld.Append(configEncabezado[0].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[1].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[2].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[3].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[4].ToUpper() ?? "").Append(salto);
                    bld.Append(configEncabezado[5].ToUpper() ?? "").Append(salto);
                    // The resolution uses item 8 when nine or more lines exist, otherwise item 6,
                    // and has no separator of its own.
                    bld.Append("Resolución: " + configEncabezado[configEncabezado.Count >= 9 ? 8 : 6].ToUpper());
                }
                else
                {
                    bld.Append(_encabezado.RazonSocial.ToUpper() ?? "").Append(salto);
                    bld.Append(_encabezado.Nit ?? "").Append(salto);
                    bld.Append(_encabezado.Direccion ?? "").Append(salto);
                    bld.Append(" " + _encabezado.Telefono).Append(salto);
                    bld.Append(_encabezado.Regimen ?? "").Append(salto);
                    bld.Append(_encabezado.Descripcion ?? "").Append(salto);
                    // Without a configured header, the invoice's own resolution from GenIdFactura
                    // is printed instead.
                    bld.Append("Resolucion: " + _facturaActual.Resolucion);
                }

                // This separator also ends the resolution line appended just above without one.
                bld.Append(salto);
                bld.Append("Factura No. " + _facturaActual.IdFactura).Append(salto);
                bld.Append(salto);
                bld.Append("VENDEDOR: " + _facturaActual.Vendedor.ToString()).Append(salto);
                bld.Append(salto);
                bld.Append("REMITENTE").Append(salto);
                // The sender line adds the client's landline after " Tel: ", which the remission
                // text prints as a separate mobile line.
                bld.Append(_facturaActual.NombreCliente + " Tel: " + _facturaActual.TelefonoCliente).Append(salto);
                bld.Append(_facturaActual.MunicipioOrigen).Append(salto);
                bld.Append(_facturaActual.IdCliente).Append(salto);
                bld.Append("").Append(salto);
                bld.Append("DESTINATARIO").Append(salto);
                bld.Append(_facturaActual.NombreDestino.ToString()).Append(salto);
                bld.Append(_facturaActual.DireccionDestino).Append(salto);
                // Prints the destination landline, like the printed FE layout, instead of the
                // email and mobile of the remission text.
                bld.Append(_facturaActual.TelefonoDestino.ToString()).Append(salto);
                bld.Append(_facturaActual.MunicipioDestino).Append(salto);
                bld.Append(salto);
                bld.Append("DETALLE").Append(salto);
                bld.Append("Forma de pago: " + _facturaActual.FormaPago.ToString()).Append(salto);
                bld.Append("Contenido: " + _facturaActual.Contenido.ToString()).Append(salto);
                bld.Append("Tipo Empaque: " + _facturaActual.TipoEmpaque).Append(salto);
                bld.Append("Número paquetes: " + _facturaActual.Cantidad.Value.ToString(CultureInfo.InvariantCulture)).Append(salto);
                bld.Append("Costo manejo: $ " + _facturaActual.Manejo.Value.ToString("#,#", CultureInfo.InvariantCulture)).Append(salto);
                bld.Append("Peso: " + _facturaActual.Kilos.ToString() + " kg  Kg/vol: " + ((int)_facturaActual.KilosXvolumen.Value).ToString()).Append(salto);
                bld.Append("Valor declarado:  $ " + _facturaActual.ValorDeclarado.Value.ToString("#,#", CultureInfo.InvariantCulture)).Append(salto);
                bld.Append("Valor flete: $ " + _facturaActual.ValorFlete.ToString("#,#", CultureInfo.InvariantCulture)).Append(salto);
                bld.Append(salto);
                bld.Append("Total: $ " + _facturaActual.Total.Value.ToString("#,#", CultureInfo.InvariantCulture)).Append(salto);
                bld.Append(salto);
                bld.Append("Anexo: " + _facturaActual.Anexo).Append(salto);
                bld.Append("Observaciones: " + _facturaActual.Obs).Append(salto);

                FacturaEnTexto = bld.ToString();


            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error: " + e.Message);
                FacturaEnTexto = "Error: " + e.Message;
            }
        }

        /// <summary>
        /// Forma una o varias cadenas equalizando el tamaño de cada una para que tenga contenido no vacío.
        /// </summary>
        /// <param name="cadena">Cadena original.</param>
        /// <param name="tamano">Tamaño máximo por cadena.</param>
        private string[] FormarCadenasEqualizadas(string cadena, int tamano)
        {
            // Joins the fragments back into lines of at most tamano characters plus a possible
            // leading space; "aa bb" with tamano 40 gives the fragments ["aa", "bb"] and the
            // single line "aa bb".
            string[] frag = CortarCadenaPorSegmentosOptimos(cadena, tamano);
            var cantidad = frag.Length;
            // Split returns at least one item, even for an empty string, so frag[0] always exists.
            string act = frag[0];
            string temp = string.Empty;
            List<string> cadenasProc = new List<string>();
            int j = 1;

            // Each pass either closes the current line or joins one more fragment; j reaches
            // cantidad + 1 after the last fragment is placed, which ends the loop.
            while (j <= cantidad)
            {
                if (j < cantidad)
                {
                    temp = act + ' ' + frag[j];
                    // When joining would pass tamano and act has text, act is closed as a line and
                    // restarted empty; the next pass joins " " and the fragment, so that line
                    // begins with a space and can reach tamano + 1 characters.
                    if (temp.Length > tamano && act.Length > 0)
                    {
                        cadenasProc.Add(act);
                        act = "";
                    }
                    else
                    {
                        act = temp;
                        j += 1;
                    }
                }
                else
                {
                    // After the last fragment, the open line is closed if it has text.
                    if (act.Length > 0)
                    { cadenasProc.Add(act); }
                    else
                    {
                        // act can be empty here only when the single fragment is itself empty, as
                        // for an empty cadena, which then yields one empty line.
                        cadenasProc.Add(frag[cantidad - 1]);
                    }
                    j += 1;
                }
            }

            // The array holds at least one item for any non-null cadena.
            return cadenasProc.ToArray();
        }

        /// <summary>
        /// Corta una cadena en cadenas del tamaño más significativo.
        /// </summary>
        /// <param name="cadena">Cadena inicial</param>
        /// <param name="tamano">Tamaño máximo a cortar</param>
        private string[] CortarCadenaPorSegmentosOptimos(string cadena, int tamano)
        {
            // Splits on single spaces, so double spaces produce empty words that are kept as
            // fragments; a null cadena throws here.
            string[] palabras = cadena.Split(' ');
            List<string> cadenasCreadas = new List<string>();

            foreach (string item in palabras)
            {
                // Words shorter than tamano are kept whole; a word exactly tamano long goes
                // through Cortar and comes back as one piece.
                if (item.Length < tamano)
                {
                    cadenasCreadas.Add(item);
                }
                else
                {
                    string[] porcionesCortadas = Cortar(item, tamano);
                    foreach (string act in porcionesCortadas)
                    {
                        cadenasCreadas.Add(act);
                    }
                }
            }

            return cadenasCreadas.ToArray();
        }

        /// <summary>
        /// Cuts a long word into pieces of tamano characters plus a shorter remainder; 95
        /// characters with tamano 40 give pieces of 40, 40 and 15.
        /// </summary>
        private string[] Cortar(string item, int tamano)
        {
            List<string> cadenasProc = new List<string>();
            int tam = item.Length;
            double tamanio1 = tamano;
            double tamanio2 = tam;
            // The piece count is the ceiling of the length divided by tamano, done in double to
            // avoid integer division; for 95 and 40 that is 3.
            double t1 = (Math.Ceiling(tamanio2 / tamanio1));
            int totalProc = (int)t1;
            int i = 0;

            while (i < totalProc)
            {
                // ult is how many characters remain from this piece's start; only the last piece
                // takes just ult characters.
                int ult = tam - (i * tamano);
                if (ult > tamano)
                {
                    cadenasProc.Add(item.Substring(i * tamano, tamano));
                }
                else
                {
                    cadenasProc.Add(item.Substring(i * tamano, ult));
                }
                i += 1;
            }

            return cadenasProc.ToArray();
        }

        /// <summary>
        /// Replaces _encabezado with a fixed set of values on every call; the layouts and texts use
        /// it only when too few header lines are configured.
        /// </summary>
        private void LlenarContenido()
        {
            _encabezado = new EncabezadoFactura
            {
                RazonSocial = "E N V I O S   E J E M P L O   A N D I N O S   L T D A",
                Nit = "900000001",
                Descripcion = "Factura de venta",
                Regimen = "Regimen Comun",
                DetalleRegimen = "Somos agentes autoretenedores Resolucion:7859 de 5/07/2007",
                Direccion = "Calle 1 # 2-3 Bodega 4",
                Telefono = "5550100"
            };
        }

        /// <summary>
        /// Inicializa el proceso de facturación o reimpresión de factura.
        /// </summary>
        internal void InicioProcesoFactura()
        {
            // Resets the success flag before a new invoice or reprint, so a stale true from the
            // previous invoice is not read.
            FacturoExitosamente = false;
        }

        /// <summary>
        /// Stores the three barcode prefix parts and the tarifa value; it must run before
        /// ConsolidarFactura for the barcode to include them.
        /// </summary>
        internal void SetCamposEnvio(string porDefecto, string codigoProducto, string codigoPais, string tarifa)
        {
            _porDefecto = porDefecto;
            _codigoProducto = codigoProducto;
            _codigoPais = codigoPais;
            _tarifaValorMinimoUnidad = tarifa;
        }

        public Facturas GetFacturaActual()
        {
            // Returns the shared field itself, so changes the caller makes to it show in later
            // layouts and prints.
            return _facturaActual;
        }

    }
}
