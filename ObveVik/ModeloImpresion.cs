/*
 * Builds printer command strings and sends them over Bluetooth to one configured printer. The
 * printer address lives in a static field shared by every instance. ConfiguracionExistente loads
 * it and the printer type from stored Parametros records, ConfigurarImpresora sets it and saves
 * both, and Imprimir refuses to send while it is empty. Each public print method builds a whole
 * job, either CPCL text or fixed-width records opened with STX L, and hands it to Imprimir, which
 * passes it to the platform IBluetooth service. Results come back as Respuesta objects that start
 * as failures with Codigo -1 and are switched to success only on the successful path.
 */
using XLabs.Forms.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace ObveVik
{
    public class ModeloImpresion
    {
        #region [atributos y propiedades]

        /// <summary>
        /// Read by the static Imprimir. It stays null until ConfiguracionExistente finds a stored
        /// value or ConfigurarImpresora sets one, and while it is null or empty every print returns
        /// the "No hay una impresora configurada" error.
        /// </summary>
        private static string Impresora;
        /// <summary>
        /// Assigned only by ConfiguracionExistente; ConstruirEtiquetaTSC reads it to decide whether
        /// a FEED follows PRINT.
        /// </summary>
        public bool TipoImpresoraEsTSC = false;
        /// <summary>
        /// ASCII STX (0x02); the record-style jobs start with it followed by L.
        /// </summary>
        readonly char _stx = (char)0x02;
        /// <summary>
        /// CRLF terminator used by the record-style jobs and by the CPCL text commands.
        /// </summary>
        readonly string _cr = "\r\n";


        #endregion

        #region [constructor]
        public ModeloImpresion()
        { }
        #endregion


        #region [metodos]
        /// <summary>
        /// Restores the address and type from stored Parametros rows keyed by IdParametro. When
        /// several rows match the first one wins, and when none match the current values are kept.
        /// The type is parsed with Convert.ToBoolean, which accepts the "True"/"False" text that
        /// ConfigurarImpresora saves; any other text throws, and no catch here handles it.
        /// </summary>
        public void ConfiguracionExistente()
        {
            List<Parametros> parametrosImpresora = App.ModeloBlu.MPC.BuscarAtributos<Parametros>(new object[,] { { "IdParametro", "Impresora" } });
            if (parametrosImpresora.Count > 0)
                Impresora = parametrosImpresora.First().Dato;
            List<Parametros> parametrosTipo = App.ModeloBlu.MPC.BuscarAtributos<Parametros>(new object[,] { { "IdParametro", "TipoImp" } });
            if (parametrosTipo.Count > 0)
                TipoImpresoraEsTSC = Convert.ToBoolean(parametrosTipo.First().Dato);
        }
        /// <summary>
        /// set actual printer address and type
        /// </summary>
        /// <param name="imp"></param>
        /// <param name="tipoTSC"></param>
        /// <returns></returns>
        public Respuesta ConfigurarImpresora(string imp, bool tipoTSC)
        {
            // Starts as a partial failure. The address is applied in memory before anything is
            // saved, so if a save fails or throws, the printer is still used for this session and
            // this message tells the caller the setting was not kept.
            Respuesta resp = new Respuesta(){Codigo=-1,Error="Se ha configurado la impresora, pero no se ha podido guardar la configuración"};
            Respuesta r1 = new Respuesta();
            Respuesta r2 = new Respuesta();
            Impresora = imp;
            try
            {
                Parametros p1 = new Parametros{IdParametro="Impresora"};
                p1.Dato = imp;
                r1 = App.ModeloBlu.MPC.Guardar<Parametros>(p1);
                Parametros p2 = new Parametros { IdParametro = "TipoImp" };
                // Stored as bool.ToString(), that is "True" or "False", which
                // ConfiguracionExistente parses back later. This method does not assign
                // TipoImpresoraEsTSC itself.
                p2.Dato = tipoTSC.ToString();
                r2 = App.ModeloBlu.MPC.Guardar<Parametros>(p2);
                // Success needs both saves to report a positive Codigo; if either one fails, the
                // partial-failure response is returned.
                if (r1.Codigo > 0 && r2.Codigo > 0)
                {
                    resp.Codigo = 1;
                    resp.Error = String.Empty;
                    resp.Mensaje = "Se ha configurado la impresora Correctamente";
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("<Error> en SetTipoImpresora: "+e.Message);
            }
            return resp;
        }

        /// <summary>
        /// Get actual printer address
        /// </summary>
        /// <returns></returns>
        public string GetImpresoraConfigurada()
        {
            return Impresora;
        }

        /// <summary>
        /// Print list mode
        /// </summary>
        /// <param name="lista"></param>
        /// <param name="cerrarConexion"></param>
        /// <returns></returns>
        public Respuesta ImprimirLista(System.Collections.Generic.List<object[]> lista,bool cerrarConexion)
        {
            // Each entry is read as {text string, row int, column int, style int}. An element of
            // the wrong type throws InvalidCastException before anything is sent, and the catch
            // logs it and returns this default failure.
            Respuesta resp = new Respuesta(){Codigo=-1,Mensaje="",Error="Ejecución de método ImprimirLista con errores."};
            try
            {
                StringBuilder sbPrints = new StringBuilder();
                // CPCL header: offset 0, 200 by 200 dpi, label height 900 dots, one copy.
                sbPrints.Append(/*CPCL*/"! 0 200 200 900 1").AppendLine();
                sbPrints.Append("LABEL").AppendLine();
                sbPrints.Append("CONTRAST 0").AppendLine();
                sbPrints.Append("TONE 0").AppendLine();
                sbPrints.Append("SPEED 3").AppendLine();
                sbPrints.Append("PAGE-WIDTH 560").AppendLine();
                sbPrints.Append("BAR-SENSE").AppendLine();
                // Carried over between lines. A style code with no case, such as 3 or 14, reuses
                // the previous line's size and font; before any match they are size 0 and font 1.
                int tamaño=0;
                int tipoLetra=1;
                foreach (object[] lin in lista)
	            {
                    // Codes 0 and 2 both give font 2 at size 0, code 1 gives font 0 at size 1, and
                    // code 5 gives font 5 at size 1. Codes 4 and 6 to 13 use the code itself as
                    // the font, at size 0.
                    switch ((int)lin[3])
                    {
                        case 0:
                            tamaño=0;
                            tipoLetra=2;
                            break;
                        case 1:
                            tamaño=1;
                            tipoLetra=0;
                            break;
                        case 2:
                            tamaño=0;
                            tipoLetra=2;
                            break;
                        case 4:
                            tamaño=0;
                            tipoLetra=4;
                            break;
                        case 5:
                            tamaño=1;
                            tipoLetra=5;
                            break;
                        case 6:
                            tamaño=0;
                            tipoLetra=6;
                            break;
                        case 7:
                            tamaño=0;
                            tipoLetra=7;
                            break;
                        case 8:
                            tamaño=0;
                            tipoLetra=8;
                            break;
                        case 9:
                            tamaño=0;
                            tipoLetra=9;
                            break;
                        case 10:
                            tamaño=0;
                            tipoLetra=10;
                            break;
                        case 11:
                            tamaño=0;
                            tipoLetra=11;
                            break;
                        case 12:
                            tamaño=0;
                            tipoLetra=12;
                            break;
                        case 13:
                            tamaño=0;
                            tipoLetra=13;
                            break;
                    }
                    // ConstruirLineaTextoCPCL already ends the command with CRLF, so AppendLine
                    // leaves an empty line after each text command.
                    sbPrints.Append(ConstruirLineaTextoCPCL((int)lin[1],(int)lin[2],tamaño,tipoLetra,(string)lin[0])).AppendLine();
                }
                
                // FORM and PRINT close the CPCL job. The whole job goes out in one Imprimir call,
                // and cerrarConexion is passed through so a caller can keep the link open for
                // later jobs.
                sbPrints.Append("FORM").AppendLine();
                sbPrints.Append("PRINT").AppendLine();
                resp=Imprimir(sbPrints.ToString(),cerrarConexion);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error>  ImprimirLista: " + e);
            }
            return resp;
        }

        /// <summary>
        /// Print a range of labels for a shipment
        /// </summary>
        /// <param name="detalle"></param>
        /// <param name="copia"></param>
        /// <param name="inicio"></param>
        /// <param name="final"></param>
        /// <returns></returns>
        public Respuesta ImprimirRangoEtiquetas(EsquemaEtiqueta detalle, bool copia, int inicio, int final)
        {
            // Prints one label per index from inicio through final inclusive. If inicio is greater
            // than final, nothing is sent and this failure response is returned.
            Respuesta resp = new Respuesta(){Codigo=-1,Mensaje="",Error="Ejecución de método ImprimirRangoEtiquetas con errores."};
            try
            {
                for (int i = inicio; i <= final; i++)
                {
                    // Writes into the caller's object, so afterwards detalle.Indice holds final.
                    // The index appears on the label as the unit number and as the last three
                    // barcode digits.
                    detalle.Indice= i;
                    string etqStr=ConstruirEtiquetaTSC(detalle);
                    // Blocks the calling thread for one second before each label is sent,
                    // including the first.
                    Task.Delay(1000).Wait();
                    // Only the last label asks the Bluetooth service to close the connection. For
                    // inicio 1 and final 3, labels 1 and 2 keep it open and label 3 closes it.
                    bool cerrarConexion=(i==final);
                    resp=Imprimir(etqStr, cerrarConexion);
                    // Imprimir returns -1 only when no printer is configured, so in that case the
                    // loop stops at the first label.
                    if (resp.Codigo == -1) return resp;
                }
            }
            catch (Exception e)
            {
                // Build errors, such as a null NombreCliente or a CiudadDestino without a hyphen,
                // land here after any earlier labels in the range have already been sent.
                System.Diagnostics.Debug.WriteLine("<Error>  ImprimirRangoEtiquetas: " + e);
                resp.Codigo = -1;
            }

            return resp;
        }
        /// <summary>
        /// Sends one label built by ConstruirEtiquetaDatamax and closes the connection afterwards.
        /// The array needs at least four elements because the barcode value is its fourth-from-last
        /// entry; a shorter array throws IndexOutOfRangeException, which is caught and logged, and
        /// the failure response is returned.
        /// </summary>
        public Respuesta ImprimirPrueba(string[] detalle, bool copia)
        {

            Respuesta resp = new Respuesta(){Codigo=-1,Mensaje="",Error="Ejecución de método Imprimir con errores."};
            try
            {
                //Construir etiqueta
                string etqStr=ConstruirEtiquetaDatamax(detalle);
                

                //Se envía a imprimir la etiqueta
                resp = Imprimir(etqStr, true);
                if (resp.Codigo == -1) return resp;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error>  ImprimirEtiqueta: " + e);
            }

            return resp;
        }

        /// <summary>
        /// Print method 
        /// </summary>
        /// <param name="cadenaEnvio"></param>
        /// <param name="cerrarConexion"></param>
        /// <returns></returns>
        private static Respuesta Imprimir(string cadenaEnvio,bool cerrarConexion)
        {
            Respuesta resp = new Respuesta(){Codigo=-1,Error="No fue posible imprimir"};

            // Only an empty address is checked. The job goes to the IBluetooth implementation
            // resolved through DependencyService, and success is set as soon as that call returns,
            // since nothing is read back from it.
            if (!String.IsNullOrEmpty(Impresora))
            {
                //Envía la impresión

                IBluetooth bluetooth = DependencyService.Get<IBluetooth>();

                bluetooth.Imprimir(Impresora, 100, cadenaEnvio, cerrarConexion);
                resp.Codigo=1;
                resp.Error=String.Empty;
            }
            else
            {
                resp.Error ="No hay una impresora configurada";
            }

            return resp;
        }

        /// <summary>
        /// Construye una etiqueta de acuerdo a los datos de entrada
        /// </summary>
        /// <param name="detalleEtiqueta"></param>
        /// <returns></returns>
        private string ConstruirAntiguaEtiqueta(string[] detalleEtiqueta)
        {
            // Builds a CPCL job in JOURNAL mode, 480 dots tall, with gap sensing. Element 0 is
            // never printed. The fourth-from-last element becomes a Code 128 barcode at x 130, y
            // 15, with BT turning on its text, and each element from index 1 on becomes a text
            // line.
            StringBuilder sbPrints = new StringBuilder();
            sbPrints.Append(/*CPCL*/"! 0 200 200 480 1").AppendLine();
            sbPrints.Append("JOURNAL").AppendLine();
            sbPrints.Append("CONTRAST 0").AppendLine();
            sbPrints.Append("TONE 0").AppendLine();
            sbPrints.Append("SPEED 3").AppendLine();
            sbPrints.Append("PAGE-WIDTH 560").AppendLine();
            sbPrints.Append("GAP-SENSE 130").AppendLine();
            sbPrints.Append("PREFEED 0").AppendLine();
            sbPrints.Append("POSTFEED 0").AppendLine();
            sbPrints.Append("PRESENT-AT 0 2").AppendLine();
            sbPrints.Append("COUNTRY USA").AppendLine();
            int baseEtq = 15;
            sbPrints.Append("BT 0 0 1").AppendLine();
            sbPrints.Append("B 128 1 1 80 130 " + baseEtq + " " + detalleEtiqueta[detalleEtiqueta.Length - 4]).AppendLine();
            sbPrints.Append("BT OFF").AppendLine();
            // Text starts 75 dots below the barcode's y of 15, and each element steps 24 dots:
            // index 1 lands at y 114 and index 2 at y 138.
            baseEtq += 75;
            for (int i = 1; i < detalleEtiqueta.Length; i++)
            {
                sbPrints.Append("T 7 0 10 " + (baseEtq + (i *24)) + " " + detalleEtiqueta[i]).AppendLine();
            }                
            sbPrints.Append("FORM").AppendLine();
            sbPrints.Append("PRINT").AppendLine();
            return sbPrints.ToString();
        }

        private string ConstruirEtiquetaTSC(EsquemaEtiqueta etq)
        {
            // Grid coordinates: X1 and Y1 are the outer box's left x and top y, Y0 and Y4 are the
            // y positions of two horizontal rules, Y2 is where the rotated captions start, and Y3
            // is where their values start.
            int X1 = 198; int Y1 = 51; int Y2 = 63; int Y3 = 231; int Y4 = 751; int Y0 = 211;

            StringBuilder sbPrints = new StringBuilder();
            // CPCL header for a 900-dot label at 200 dpi, 609 dots wide, with bar sensing and
            // speed 2. All text below uses T270, so it prints rotated.
            sbPrints.Append("! 0 200 200 900 1").AppendLine();
            sbPrints.Append("PAGE-WIDTH 609").AppendLine();
            sbPrints.Append("BAR-SENSE").AppendLine();
            sbPrints.Append("SPEED 2").AppendLine();
            sbPrints.Append("BOX " + X1 + " " + Y1 + " 568 891 3").AppendLine();
            sbPrints.Append("LINE " + X1 + " " + Y0 + " 567 " + Y0 + " 3").AppendLine();
            sbPrints.Append("LINE 275 " + Y4 + " 567 " + Y4 + " 3").AppendLine();//linea de cableb codigo de barras
            sbPrints.Append("LINE 492 " + Y1 + " 492 891 3").AppendLine();
            sbPrints.Append("LINE 532 " + Y0 + " 532 751 3").AppendLine();
            sbPrints.Append("LINE 452 " + Y1 + " 452 751 3").AppendLine();
            sbPrints.Append("LINE 411 " + Y1 + " 411 891 3").AppendLine();
            sbPrints.Append("LINE 371 " + Y1 + " 371 751 3").AppendLine();
            sbPrints.Append("LINE 275 " + Y1 + " 275 891 3").AppendLine();
            sbPrints.Append("LINE 330 " + Y1 + " 330 891 3").AppendLine();
            sbPrints.Append("LINE 494 561 567 561 3").AppendLine();


            sbPrints.Append("SETMAG 0 0").AppendLine();
            sbPrints.Append("T270 7 0 566 351 ORIGEN").AppendLine();//ci origen
            sbPrints.Append("T270 7 0 528 281 " + etq.CiudadOrigen).AppendLine();
            sbPrints.Append("T270 7 0 565 581 No DE ENVIO").AppendLine();
            sbPrints.Append("T270 7 0 524 581 " + etq.NumeroEnvio).AppendLine();
            sbPrints.Append("T270 7 0 487 " + Y2 + " FLETES PAGOS").AppendLine();
            sbPrints.Append("T270 7 0 447 " + Y2 + " REF").AppendLine();
            sbPrints.Append("T270 7 0 407 " + Y2 + " CLIENTE").AppendLine();
            sbPrints.Append("T270 7 0 367 " + Y2 + " DESTINATARIO").AppendLine();
            sbPrints.Append("T270 7 0 328 " + Y2 + " DIRECCION").AppendLine();
            sbPrints.Append("T270 7 0 260 " + Y2 + " CIUD / LOC").AppendLine();

            sbPrints.Append("T270 7 0 487 " + Y3 + " " + etq.Fecha).AppendLine();
            sbPrints.Append("T270 7 0 447 " + Y3 + " " + etq.Numerofactura).AppendLine();
            // The client name is cut to its first 34 characters. A null name throws
            // NullReferenceException, which the caller's catch turns into a failure.
            if (etq.NombreCliente.Length > 34)
                sbPrints.Append("T270 7 0 405 " + Y3 + " " + etq.NombreCliente.Substring(0, 34)).AppendLine();
            else
                sbPrints.Append("T270 7 0 405 " + Y3 + " " + etq.NombreCliente).AppendLine();
            sbPrints.Append("T270 7 0 367 " + Y3 + " " + etq.NombreDestinatario).AppendLine();
            sbPrints.Append("T270 7 0 327 " + Y3 + " " + etq.DireccionDestino).AppendLine();
            sbPrints.Append("SETMAG 2 2").AppendLine();
            // The part of CiudadDestino before the first hyphen prints at double size and the part
            // after it at normal size; "A-B-C" prints "A" and "B". Without a hyphen, index 1
            // throws IndexOutOfRangeException.
            sbPrints.Append("T270 7 0 271 " + Y3 + " " + etq.CiudadDestino.Split('-')[0]).AppendLine();
            sbPrints.Append("SETMAG 0 0").AppendLine();
            sbPrints.Append("T270 7 0 260 380 - ").AppendLine();
            sbPrints.Append("T270 7 0 260 436 " + etq.CiudadDestino.Split('-')[1]).AppendLine();
            sbPrints.Append("T270 7 0 260 591  - ").AppendLine();
            sbPrints.Append("T270 7 0 260 621 " + etq.HubDestino).AppendLine();

            sbPrints.Append("SETMAG 0 0").AppendLine();
            sbPrints.Append("T270 7 0 487 791 UNDS").AppendLine();
            // The unit counter prints as Indice / Unidades, for example 2 / 5 for the second of
            // five units.
            sbPrints.Append("T270 7 0 443 781 " + etq.Indice).AppendLine();
            sbPrints.Append("T270 7 0 443 811 / " + etq.Unidades).AppendLine();
            sbPrints.Append("T270 7 0 324 801 TEL").AppendLine();
            sbPrints.Append("T270 7 0 304 761 " + etq.TelefonoDestino).AppendLine();
            
            sbPrints.Append("SETMAG 2 2").AppendLine();
            sbPrints.Append("T270 7 0 400 796 " + etq.Zona).AppendLine();

            sbPrints.Append("BOX 501 81 561 191 2").AppendLine();
            sbPrints.Append("T270 7 0 558 111 FP").AppendLine();
            if (etq.IsSmallBox)
                sbPrints.Append("T270 7 0 558 796 SB").AppendLine();
            sbPrints.Append("SETMAG 1 1").AppendLine();
            // The barcode data is BaseCodigoBarras plus Indice padded to three digits. Indice 7
            // adds "007", while any Indice of 1000 or more adds "999", so labels past 999 share
            // one barcode value.
            string textoCodigoBarras = FormateaCampo(3, etq.Indice);
            sbPrints.Append("BT OFF").AppendLine();
            sbPrints.Append("SETMAG 0 0").AppendLine();
            // Vertical Code 128 barcode, followed by the same data printed as rotated plain text.
            sbPrints.Append("VB 128 3 20 132 40 871 " + etq.BaseCodigoBarras + textoCodigoBarras).AppendLine();
            sbPrints.Append("T270 7 0 20 341 " + etq.BaseCodigoBarras + textoCodigoBarras).AppendLine();
            
            sbPrints.Append("FORM").AppendLine();
            sbPrints.Append("PRINT").AppendLine();
            // The extra FEED after PRINT is sent only when the stored type flag is true.
            if (TipoImpresoraEsTSC)
                sbPrints.Append("FEED 40").AppendLine();
            return sbPrints.ToString();
        }

        /// <summary>
        /// Builds the same shipment label as ConstruirEtiquetaTSC with most y coordinates 51 dots
        /// smaller (Y0 211 becomes 160, the box bottom 891 becomes 840). It has no SPEED command,
        /// no SB marker and no trailing FEED, and the barcode sits at x 5 instead of 20.
        /// NombreCliente must not be null and CiudadDestino must contain a hyphen, as in
        /// ConstruirEtiquetaTSC.
        /// </summary>
        private string ConstruirEtiquetaDataMax(EsquemaEtiqueta etq)
        {
            int X1 = 198; int Y1 = 2; int Y2 = 12; int Y3 = 180; int Y4 = 700; int Y0 = 160;

            StringBuilder sbPrints = new StringBuilder();
            sbPrints.Append("! 0 200 200 900 1").AppendLine();
            sbPrints.Append("PAGE-WIDTH 609").AppendLine();
            sbPrints.Append("BAR-SENSE").AppendLine();


            sbPrints.Append("BOX " + X1 + " " + Y1 + " 568 840 3").AppendLine();
            sbPrints.Append("LINE " + X1 + " " + Y0 + " 573 " + Y0 + " 3").AppendLine();
            sbPrints.Append("LINE 275 " + Y4 + " 573 " + Y4 + " 3").AppendLine();//linea de cableb codigo de barras
            sbPrints.Append("LINE 492 " + Y1 + " 492 840 3").AppendLine();
            sbPrints.Append("LINE 532 " + Y0 + " 532 700 3").AppendLine();
            sbPrints.Append("LINE 452 " + Y1 + " 452 700 3").AppendLine();
            sbPrints.Append("LINE 411 " + Y1 + " 411 840 3").AppendLine();
            sbPrints.Append("LINE 371 " + Y1 + " 371 700 3").AppendLine();
            sbPrints.Append("LINE 275 " + Y1 + " 275 840 3").AppendLine();
            sbPrints.Append("LINE 330 " + Y1 + " 330 840 4").AppendLine();
            sbPrints.Append("LINE 494 510 575 510 3").AppendLine();


            sbPrints.Append("SETMAG 0 0").AppendLine();
            sbPrints.Append("T270 7 0 566 250 ORIGEN").AppendLine();//ci origen
            sbPrints.Append("T270 7 0 528 230 " + etq.CiudadOrigen).AppendLine();
            sbPrints.Append("T270 7 0 565 530 No DE ENVIO").AppendLine();
            sbPrints.Append("T270 7 0 524 530 " + etq.NumeroEnvio).AppendLine();
            //cabecera
            sbPrints.Append("T270 7 0 447 " + Y2 + " REF").AppendLine();
            sbPrints.Append("T270 7 0 407 " + Y2 + " CLIENTE").AppendLine();
            sbPrints.Append("T270 7 0 367 " + Y2 + " DESTINATARIO").AppendLine();
            sbPrints.Append("T270 7 0 487 " + Y2 + " FLETES PAGOS").AppendLine();
            sbPrints.Append("T270 7 0 328 " + Y2 + " DIRECCION").AppendLine();
            sbPrints.Append("T270 7 0 260 " + Y2 + " CIUD / LOC").AppendLine();
            //detalles
            sbPrints.Append("T270 7 0 487 " + Y3 + " " + etq.Fecha).AppendLine();
            sbPrints.Append("T270 7 0 447 " + Y3 + " " + etq.Numerofactura).AppendLine();
            if (etq.NombreCliente.Length > 34)
                sbPrints.Append("T270 7 0 405 " + Y3 + " " + etq.NombreCliente.Substring(0, 34)).AppendLine();
            else
                sbPrints.Append("T270 7 0 405 " + Y3 + " " + etq.NombreCliente).AppendLine();
            sbPrints.Append("T270 7 0 367 " + Y3 + " " + etq.NombreDestinatario).AppendLine();
            sbPrints.Append("T270 7 0 327 " + Y3 + " " + etq.DireccionDestino).AppendLine();
            sbPrints.Append("SETMAG 2 2").AppendLine();
            sbPrints.Append("T270 7 0 271 " + Y3 + " " + etq.CiudadDestino.Split('-')[0]).AppendLine();
            sbPrints.Append("SETMAG 0 0").AppendLine();
            sbPrints.Append("T270 7 0 260 380 - ").AppendLine();
            sbPrints.Append("T270 7 0 260 385 " + etq.CiudadDestino.Split('-')[1]).AppendLine();
            sbPrints.Append("T270 7 0 260 540  - ").AppendLine();
            sbPrints.Append("T270 7 0 260 570 " + etq.HubDestino).AppendLine();

            sbPrints.Append("SETMAG 0 0").AppendLine();
            sbPrints.Append("T270 7 0 487 740 UNDS").AppendLine();
            sbPrints.Append("T270 7 0 443 730 " + etq.Indice).AppendLine();
            sbPrints.Append("T270 7 0 443 760 / " + etq.Unidades).AppendLine();
            sbPrints.Append("T270 7 0 324 750 TEL").AppendLine();
            sbPrints.Append("T270 7 0 304 710 " + etq.TelefonoDestino).AppendLine();
            
            sbPrints.Append("SETMAG 2 2").AppendLine();
            sbPrints.Append("T270 7 0 400 745 " + etq.Zona).AppendLine();

            sbPrints.Append("BOX 501 30 561 140 2").AppendLine();
            sbPrints.Append("T270 7 0 558 60 FP").AppendLine();
            
            sbPrints.Append("SETMAG 1 1").AppendLine();
            string codigo = FormateaCampo(3, etq.Indice);
            sbPrints.Append("T270 7 0 20 290 " + etq.BaseCodigoBarras + codigo).AppendLine();
            sbPrints.Append("BT OFF").AppendLine();
            sbPrints.Append("SETMAG 0 0").AppendLine();
            sbPrints.Append("VB 128 3 5 132 40 820 " + etq.BaseCodigoBarras + codigo).AppendLine();

            sbPrints.Append("FORM").AppendLine();
            sbPrints.Append("PRINT").AppendLine();
            return sbPrints.ToString();
        }

        /// <summary>
        /// CPCL text command order is font, size, x, y, so columnaT becomes x and filaT becomes y.
        /// Row 100, column 20, size 0 and font 7 give "T 7 0 20 100 text" followed by CRLF.
        /// </summary>
        private string ConstruirLineaTextoCPCL(int filaT,int columnaT,int tamañoLetraT,int tipoLetra,String texto)
        {
            return "T " + tipoLetra + " " + tamañoLetraT + " " + columnaT + " " + filaT + " " + texto + _cr;
        }

        /// <summary>
        /// Takes the same {text, row, column, style} entries as ImprimirLista but emits
        /// STX-prefixed fixed-width records ending with E, and always closes the connection
        /// afterwards.
        /// </summary>
        public Respuesta ImprimirListaAntigua(System.Collections.Generic.List<object[]> lista)
        {
            Respuesta resp = new Respuesta(){Codigo=-1,Mensaje="",Error="Ejecución de método ImprimirLista con errores."};
            try
            {
                string cadenaEnvio = string.Empty;

                cadenaEnvio = cadenaEnvio + _stx + "L" + _cr;
                cadenaEnvio = cadenaEnvio + "D11" + _cr;
                cadenaEnvio = cadenaEnvio + "Q1" + _cr;
                int altoLetra=1;
                int anchoLetra=1;
                int tipoLetra=1;
                foreach (object[] lin in lista)
	            {
                    // Only codes 0, 1, 2 and 4 are mapped: 0 gives font 1, 1 gives font 2, 2 gives
                    // font 2 at double height, and 4 gives font 4, all at width 1. Any other code
                    // reuses the previous line's height, width and font, which start at 1, 1 and
                    // 1.
                    switch ((int)lin[3])
                    {
                        case 0:
                            altoLetra=1;
                            anchoLetra=1;
                            tipoLetra=1;
                            break;
                        case 1:
                            altoLetra=1;
                            anchoLetra=1;
                            tipoLetra=2;
                            break;
                        case 2:
                            altoLetra=2;
                            anchoLetra=1;
                            tipoLetra=2;
                            break;
                        case 4:
                            altoLetra=1;
                            anchoLetra=1;
                            tipoLetra=4;
                            break;
                    }
                    // The row is lin[1] and the column lin[2]; ConstruirLineaTexto pads each to
                    // four digits.
                    cadenaEnvio+= ConstruirLineaTexto((int)lin[1],(int)lin[2],altoLetra,anchoLetra,tipoLetra,(string)lin[0]);
                }
                
                cadenaEnvio = cadenaEnvio + "E" + _cr;
                resp = Imprimir(cadenaEnvio, true);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error>  ImprimirLista: " + e);
            }
            return resp;
        }

        private string ConstruirEtiquetaDatamax(string[] detalleEtiqueta)
        {
            string cadenaEnvio = string.Empty;

            cadenaEnvio = cadenaEnvio + _stx + "L" + _cr;
            cadenaEnvio = cadenaEnvio + "D11" + _cr;
            cadenaEnvio = cadenaEnvio + "Q1" + _cr;

            // The barcode record goes at row 0150, column 0050 with the fourth-from-last element
            // as data. One text line follows per element from index 1 on, with rows 12 apart
            // counting down from 150: index 1 at 138, index 2 at 126. From index 13 the row goes
            // negative, and FormateaCampo renders -6 as "00-6".
            int altoEtiqueta = 150; 
            string altoCampo = FormateaCampo(4, altoEtiqueta);

            cadenaEnvio = cadenaEnvio + "1E00000" + altoCampo + "0050" + detalleEtiqueta[(detalleEtiqueta.Length - 4)] + _cr;
            for (int i = 1; i < detalleEtiqueta.Length; i++)
            {
                cadenaEnvio += ConstruirLineaTexto(altoEtiqueta - i * 12, 0, 1, 1, 2, detalleEtiqueta[i]);
            }
            cadenaEnvio = cadenaEnvio + "E" + _cr;
            return cadenaEnvio;
        }

        private string ConstruirEtiquetaNuevaDatamax(string[] detalleEtiqueta)
        {
            // Draws the label grid as line records from ConstruirRaya, plus the same barcode
            // record as ConstruirEtiquetaDatamax. None of the array's text fields are printed;
            // only its fourth-from-last element is used, as barcode data.
            string cadenaEnvio = string.Empty;

            cadenaEnvio = cadenaEnvio + _stx + "L" + _cr;
            cadenaEnvio = cadenaEnvio + "D11" + _cr;
            cadenaEnvio = cadenaEnvio + "Q1" + _cr;

            int altoEtiqueta = 150;
            string altoCampo = FormateaCampo(4, altoEtiqueta);

            //Cabezote
            //vertical izquierda larga
            cadenaEnvio +=  ConstruirRaya(197, 0, 3, 107);
            //horizontal superior corta
            cadenaEnvio +=  ConstruirRaya(301,2, 281, 3);
            //horizontal inferior corta
            cadenaEnvio +=  ConstruirRaya(196, 2, 281, 3);
            //vertical izquierda 
            cadenaEnvio +=  ConstruirRaya(12,0, 2, 121);
            //vertical derecha 
            cadenaEnvio +=  ConstruirRaya(12,282, 1, 121);
            //horizontal sup
            cadenaEnvio +=  ConstruirRaya(130,0, 283, 3);
            //horizontal inf
            cadenaEnvio +=  ConstruirRaya(13, 0, 283, 3);
            
            //linea2
            cadenaEnvio +=  ConstruirRaya(217, 2, 281, 1);

            cadenaEnvio +=  ConstruirRaya(197, 74, 1, 104);
            //linea3
            cadenaEnvio +=  ConstruirRaya(259, 3, 280, 3);
            //linea4
            cadenaEnvio +=  ConstruirRaya(238, 3, 280, 1);

            cadenaEnvio = cadenaEnvio + "1E00000" + altoCampo + "0050" + detalleEtiqueta[(detalleEtiqueta.Length - 4)] + _cr;
            //linea1
            cadenaEnvio +=  ConstruirRaya(109, 1, 282, 1);

            cadenaEnvio +=  ConstruirRaya(85, 2, 281, 1);

            cadenaEnvio +=  ConstruirRaya(61, 1, 282, 1);

            cadenaEnvio +=  ConstruirRaya(37, 1, 282, 1);
 
            cadenaEnvio +=  ConstruirRaya(15, 74, 1, 116);

            cadenaEnvio = cadenaEnvio + "E" + _cr;

            return cadenaEnvio;
        }

        /// <summary>
        /// Replaces Spanish accented vowels and ñ, in either case, with plain letters and turns
        /// every comma into a period, so "Año, más" becomes "Ano. mas". Other non-ASCII characters
        /// pass through unchanged.
        /// </summary>
        private static string CambiarCaracteres(string cadenaEnvio)
        {
            string nuevaCadena = cadenaEnvio.Replace("á", "a");
            nuevaCadena = nuevaCadena.Replace("é", "e");
            nuevaCadena = nuevaCadena.Replace("í", "i");
            nuevaCadena = nuevaCadena.Replace("ó", "o");
            nuevaCadena = nuevaCadena.Replace("ú", "u");
            nuevaCadena = nuevaCadena.Replace("ñ", "n");
            nuevaCadena = nuevaCadena.Replace("Á", "A");
            nuevaCadena = nuevaCadena.Replace("É", "E");
            nuevaCadena = nuevaCadena.Replace("Í", "I");
            nuevaCadena = nuevaCadena.Replace("Ó", "O");
            nuevaCadena = nuevaCadena.Replace("Ú", "U");
            nuevaCadena = nuevaCadena.Replace("Ñ", "N");
            nuevaCadena = nuevaCadena.Replace(",", ".");

            return nuevaCadena;
        }

        private string ConstruirLineaTexto(int filaT, int columnaT, int altoLetraT,int anchoLetraT,int tipoLetra, String texto)
        {
            string linea = string.Empty;
            string alturaLetra = FormateaCampo(1, altoLetraT);
            string anchoLetra = FormateaCampo(1, anchoLetraT);
            string fila = FormateaCampo(4, filaT);
            string columna = FormateaCampo(4, columnaT);
            string tipoFuente = FormateaCampo(1, tipoLetra);
            // The record is 1, font, height, width, 000, a four-digit row, a four-digit column,
            // then the text, with no separators. Row 138, column 0, height 1, width 1 and font 2
            // give 1211000 then 0138 then 0000, followed by the text. A font or size of 10 or more
            // becomes 9, because those fields hold one digit.
            linea = linea + "1" + tipoFuente + alturaLetra + anchoLetra + "000" + fila + columna + texto + _cr;

            return linea;
        }

        private string ConstruirCaja(int filaC, int columnaC,int anchoC,int altoC,int espesorC)
        {
            string linea = string.Empty;
            string fila = FormateaCampo(4,filaC);
            string columna = FormateaCampo(4, columnaC);
            string refRelativa = "1X11000";
            string altoCaja = FormateaCampo(3, altoC);
            string anchoCaja = FormateaCampo(3, anchoC);
            string espesor=FormateaCampo(3,espesorC);
            // Emits 1X11000, row, column and B, then width, height and the thickness twice, each
            // as three digits. ConstruirCaja(10, 20, 100, 50, 2) gives
            // 1X1100000100020B100050002002.
            linea = linea + refRelativa + fila + columna + "B" + anchoCaja + altoCaja + espesor + espesor + _cr;

            return linea;
        }

        public string FormateaCampo(int longitudCampo, int valor)
        {
            string linea = string.Empty;
            // Zero-pads valor to longitudCampo digits when it is below 10 to that power; otherwise
            // it returns that many 9s. (4, 150) gives "0150", (3, 7) gives "007" and (3, 1000)
            // gives "999". A negative value keeps its sign inside the padding, so (4, -6) gives
            // "00-6". InvariantCulture keeps the text independent of the device culture.
            int t = (int)Math.Pow(10, longitudCampo);

            if (valor < t)
            {
                linea = valor.ToString(System.Globalization.CultureInfo.InvariantCulture);
                int s = linea.Length;
                for (int i = s; i < longitudCampo; i++)
                {
                    linea = "0" + linea;
                }
            }
            else
            {
                for (int i = 0; i < longitudCampo; i++)
                {
                    linea = linea + "9";
                }
            }

            return linea;
        }

        private string ConstruirRaya(int filaC, int columnaC,int anchoC,int altoC)
        {
            string linea = string.Empty;
            string fila = FormateaCampo(4, filaC);
            string columna = FormateaCampo(4, columnaC);
            string refRelativa = "1X11000";
            string altoCaja = FormateaCampo(3, altoC);
            string anchoCaja = FormateaCampo(3, anchoC);

            // Same prefix as ConstruirCaja but with L and no thickness. ConstruirRaya(197, 0, 3,
            // 107) gives 1X1100001970000L003107.
            linea = linea + refRelativa + fila + columna + "L" + anchoCaja + altoCaja + _cr;

            return linea;
        }

        public ObservableCollection<string> GetDispositivos()
        {
            // Asks the IBluetooth implementation registered with DependencyService for its paired
            // devices and returns the collection it gives back.
            IBluetooth bluetooth = DependencyService.Get<IBluetooth>();
            return bluetooth.PairedDevices();
        }

        #endregion
    }
}
