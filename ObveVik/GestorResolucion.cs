/*
 * Hands out invoice numbers and shipping-guide numbers from stored numbering ranges and advances
 * those ranges. For each kind, the current range is the first stored one whose next number is
 * still within its limit. The generator builds the formatted number from that range and rejects it
 * if an invoice already carries it or if it equals the value read back under the register key. The
 * generator leaves the counter unchanged. A separate increment method saves the next number, so
 * repeated generation calls return the same number until an increment succeeds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace ObveVik {
    internal sealed class GestorResolucion {
        /// <summary>
        /// Single shared instance; the private constructor keeps other code from creating more, so
        /// _resolucionActual and _nrosGuiaActual live in this one object.
        /// </summary>
        public static GestorResolucion Instancia = new GestorResolucion();
        private ResolucionFactura _resolucionActual;
        private NumerosGuia _nrosGuiaActual;

        GestorResolucion(){
 
        }
        internal Respuesta IncrementarNumeroFactura(){
            Respuesta respuesta=new Respuesta{Codigo=-1,Error="No se pudo incrementar el número de factura"};
            try {
                List<ResolucionFactura> resoluciones = App.ModeloBlu.MPC.Cargar<ResolucionFactura>();
                int hay = resoluciones.Count;
                if (hay > 0){
                    //Leer resoluciones
                    for (int i=0;i<hay;i++){
                        // Same test as ResolucionVigente, so the range advanced is the one numbers
                        // are taken from. With next 100 and limit 100 it is saved as 101, and
                        // later lookups skip it and move on to the following range.
                        if (resoluciones[i].NumeroFacturaProxima<= resoluciones[i].LimiteNumeroFactura){
                            resoluciones[i].NumeroFacturaProxima++;
                            Respuesta r = App.ModeloBlu.MPC.Guardar<ResolucionFactura>(resoluciones[i]);
                            if (r.Codigo == 1){
                                respuesta.Codigo = 1;
                                respuesta.Error = "";
                                Debug.WriteLine("Se incrementó número de factura.");
                            }else{
                                respuesta.Error = "No se pudo guardar el siguiente número de factura.";
                                Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);
                            }
                            // Returns after the first eligible range whatever the save result, so
                            // at most one range is advanced per call.
                            return respuesta;
                               
                        }
                            respuesta.Error = "Número de próxima factura es mayor al limite.";
                            Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);
                       
                    }
                    // Reached only when no range has room; this message replaces the one set
                    // inside the loop.
                    respuesta.Error = "No hay resoluciones vigentes para esta terminal. No es posible facturar.";
                    Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);
                }else{
                    respuesta.Error = "No hay resoluciones en esta terminal.";
                    Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);
                }
            }catch (Exception ex){
                respuesta.Error = "Error> IncrementarNumeroFactura: " + ex.Message;
                Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);
            }
            return respuesta;
        }
        /// <summary>
        /// Passes the used number to EscribirRegWM under "NumeroFactura", the same key
        /// NextIdFactura reads through LeerRegWM to compare its candidate with.
        /// </summary>
        internal void PersistirEnRegistro(string idFactura){
            EscribirRegWM("NumeroFactura",idFactura);
        }

        internal Respuesta GenIdFactura(){
         
            Respuesta respuesta=new Respuesta{Codigo = -1,Error = "Generación de No. Factura con errores."};
            try{
                // Any exception from NextIdFactura lands here, keeping the default Codigo -1 and
                // putting the exception text in Error.
                respuesta = NextIdFactura();
            }catch (Exception ex){
                respuesta.Error = "Error> GenIdFactura: " + ex;
                Debug.WriteLine("Error> GenIdFactura: " + ex.Message);
            }
            return respuesta;
        }

        /// <summary>
        /// Builds the next invoice number without changing stored data. On success, Datos holds a
        /// two-element string array with the number and the range's Resolucion text, and the range
        /// is kept in _resolucionActual.
        /// </summary>
        private Respuesta NextIdFactura() {
            Respuesta respuesta = new Respuesta(){Codigo = -1,Error = "Método NextIdFactura con errores."};
            List<ResolucionFactura> resoluciones = App.ModeloBlu.MPC.Cargar<ResolucionFactura>();
            if (resoluciones.Count > 0){ //Leer resoluciones
                var resolucionVigente = ResolucionVigente(resoluciones);
                // ResolucionVigente falls back to a newly constructed instance rather than null
                // when no range qualifies, so the null test alone does not catch that case; the
                // next-number test has to.
                if (resolucionVigente != null && resolucionVigente.NumeroFacturaProxima > 0){
                    string numeroFactura = ConfigurarNumeroFactura(resolucionVigente.NumeroFacturaProxima, resolucionVigente.LimiteNumeroFactura, resolucionVigente.Prefijo);
                    // Looks up stored invoices whose IdFactura equals the candidate; a match
                    // leaves Codigo -1 with the default error text, so the caller gets no specific
                    // message.
                    List<Facturas> facturas = App.ModeloBlu.MPC.BuscarAtributos<Facturas>(new object[,] {{ "IdFactura", numeroFactura }});
                    if (facturas.Count == 0){   //Verificar que el número de factura no exista ya
                        string almacenado = (string) LeerRegWM("NumeroFactura");
                        if (numeroFactura != almacenado){
                            respuesta.Codigo = 1;
                            respuesta.Datos = new[]{numeroFactura,resolucionVigente.Resolucion};
                            _resolucionActual = resolucionVigente;
                        }else{
                            respuesta.Error = "Existe inconsistencia con el número de factura.";
                            Debug.WriteLine("Info> NextIdFactura: <" + numeroFactura + "> " + respuesta.Error);
                        }
                    }else{
                        Debug.WriteLine("Info> NextIdFactura:Exite una factura con ese id: " + numeroFactura);
                    }
                }else{
                    respuesta.Error = "No hay resoluciones vigentes para esta terminal. No es posible facturar.";
                    Debug.WriteLine("Info> NextIdFactura: " + respuesta.Error);
                }
            }else{
                respuesta.Error = "No hay resoluciones para esta terminal. No es posible facturar.";
                Debug.WriteLine("Info> NextIdFactura: " + respuesta.Error);
            }
            return respuesta;
        }

        /// <summary>
        /// Returns the first range, in storage order, whose next number is at or below its limit;
        /// when none qualifies, a new ResolucionFactura comes back instead of null.
        /// </summary>
        private ResolucionFactura ResolucionVigente(List<ResolucionFactura> resoluciones) {
            var resolucionFactura = new ResolucionFactura();
            int hay = resoluciones.Count;
            for (int i = 0; i < hay; i++) {
                if (resoluciones[i].NumeroFacturaProxima <= resoluciones[i].LimiteNumeroFactura) {
                    return resoluciones[i];
                }
            }
            return resolucionFactura;
        }

        /// <summary>
        /// Joins the prefix and the invariant-culture digits with no zero padding, unlike
        /// ConfigurarNumeroGuia: prefix "FV" and value 57 give "FV57".
        /// </summary>
        string ConfigurarNumeroFactura(int valor, int tope, string prefijo) {
            string sVal = valor.ToString(CultureInfo.InvariantCulture);
            return prefijo + sVal;
        }

        internal String GetResolucion(string idfactura){
            // A null prefix counts as empty and so matches every id; the first match in storage
            // order wins, and no match gives an empty string.
            List<ResolucionFactura> resoluciones = App.ModeloBlu.MPC.Cargar<ResolucionFactura>().FindAll(r => idfactura.StartsWith(r.Prefijo ?? string.Empty));
            return resoluciones.Count > 0 ? resoluciones[0].Resolucion : string.Empty;
        }

        /// <summary>
        /// Same flow as NextIdFactura for guide numbers: Datos becomes a one-element array holding
        /// the formatted number, and the range is kept in _nrosGuiaActual. There is no try block
        /// here, so exceptions reach the caller.
        /// </summary>
        internal Respuesta GenNroEnvio(){
            Respuesta respuesta=new Respuesta{Codigo=-1,Error="Generación de NroEnvio con errores."};
            List<NumerosGuia> guias = App.ModeloBlu.MPC.Cargar<NumerosGuia>();
            if (guias.Count > 0){   //Leer guias
                NumerosGuia buscada=GuiaVigente(guias);
                if (buscada != null&&buscada.NumeroGuiaProxima>0){
                    String numeroGuia=ConfigurarNumeroGuia(buscada.NumeroGuiaProxima,buscada.LimiteNumeroGuia,buscada.PrefijoGuia);
                    // Candidate guide numbers are checked against the NroGuia field of stored
                    // invoices, not against a separate guide table.
                    List<Facturas> facts = App.ModeloBlu.MPC.BuscarAtributos<Facturas>(new object[,]{{ "NroGuia", numeroGuia }});
                    if (facts.Count == 0){   //Verificar que el número de guia no exista ya en Facturas
                        var almacenado=(string) LeerRegWM("NumeroGuia");
                        if (numeroGuia != almacenado){
                            respuesta.Codigo = 1;
                            respuesta.Datos = new[]{numeroGuia};
                            _nrosGuiaActual = buscada;
                        }else{
                            respuesta.Error = "Existe inconsistencia con el número de guía";
                            Debug.WriteLine("Info> GenNroEnvio: " + respuesta.Error);
                        }
                    }else{
                        Debug.WriteLine("Info> GenNroEnvio:Existe una factura con ese número de guía: " +
                                        numeroGuia);
                    }
                }else{
                    respuesta.Error = "No hay Guías vigentes para esta terminal. No es posible facturar.";
                    Debug.WriteLine("Info> NextIdFactura: " + respuesta.Error);
                }
            }else{
                respuesta.Error = "No hay Guías  para esta terminal. No es posible facturar.";
                Debug.WriteLine("Info> NextIdFactura: " + respuesta.Error);
            }
            return respuesta;
        }

        /// <summary>
        /// Left-pads the value with zeros up to the digit count of the limit, then prepends the
        /// prefix: value 42, limit 10000 (five digits) and prefix "G" give "G00042". A value with
        /// as many digits as the limit or more gets no padding.
        /// </summary>
        string ConfigurarNumeroGuia(int valor, int tope, string prefijo){
            string sTope = tope.ToString(CultureInfo.InvariantCulture);
            int lTope = sTope.Length;
            string sVal = valor.ToString(CultureInfo.InvariantCulture);
            int lVal = sVal.Length;
            string cant = string.Empty;
            for (int i = lVal;i<lTope; i++) cant += "0";
            cant += sVal;
            return prefijo+cant;
        }

        NumerosGuia GuiaVigente(List<NumerosGuia> guias){
            var nroGuia = new NumerosGuia();
            int hay = guias.Count;
            for(int i=0;i<hay;i++){
                if (guias[i].NumeroGuiaProxima <= guias[i].LimiteNumeroGuia){
                    return guias[i];
                }
            }
            return nroGuia;
        }

        /// <summary>
        /// Same padding without a prefix: tope 999 and value 7 give "007".
        /// </summary>
        string ConfigurarNumeroGuia(int valor, int tope){
            //tope es estático y es el total de ceros que debe tener el número a facturar 
            string sTope = tope.ToString(CultureInfo.InvariantCulture);
            int lTope = sTope.Length;
            string sVal = valor.ToString(CultureInfo.InvariantCulture);
            int lVal = sVal.Length;
            string res = string.Empty;
            for (int i = lVal;i<lTope; i++) res += "0";
            res += sVal;
            return res;
        }
        /// <summary>
        /// Passes the used guide number to EscribirRegWM under "NumeroGuia", the key GenNroEnvio
        /// reads to compare its candidate with.
        /// </summary>
        internal void PersistirGuiaEnRegistro(string guia){
            EscribirRegWM("NumeroGuia",guia);
        }

        /// <summary>
        /// Guide counterpart of IncrementarNumeroFactura: advances the first range with room by
        /// one, saves it and returns after that single range.
        /// </summary>
        internal Respuesta IncrementarNumeroGuia(){
            Respuesta respuesta=new Respuesta{Codigo=-1,Error="No se pudo incrementar el número de guía."};
            try{
                List<NumerosGuia> guias = App.ModeloBlu.MPC.Cargar<NumerosGuia>();
                int hay = guias.Count;
                if (hay > 0){
                    //Leer guias
                    for (int i=0;i<hay;i++){
                        // The limit is inclusive here too: next 500 with limit 500 is saved as
                        // 501, and the range then stops qualifying in GuiaVigente.
                        if (guias[i].NumeroGuiaProxima<= guias[i].LimiteNumeroGuia){
                            guias[i].NumeroGuiaProxima++;
                            Respuesta r = App.ModeloBlu.MPC.Guardar<NumerosGuia>(guias[i]);
                            if (r.Codigo == 1){
                                respuesta.Codigo = 1;
                                respuesta.Error = "";
                                Debug.WriteLine("Se incrementó número de guía.");
                            }else{
                                respuesta.Error = "No se pudo guardar el siguiente número de guía.";
                                Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);
                            }
                            return respuesta;

                        }
                        respuesta.Error = "Número de próxima guía es mayor al límite.";
                        Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);

                    }
                    // Reached only when no range qualifies; this replaces the message set inside
                    // the loop.
                    respuesta.Error = "No hay guías vigentes para esta terminal. No es posible facturar.";
                    Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);
                }else{
                    respuesta.Error = "No hay guía en esta terminal.";
                    Debug.WriteLine("Error> GenIdFactura: " + respuesta.Error);
                }
            }catch (Exception ex){
                respuesta.Error = "Error> IncrementarNumeroGuia: " + ex.Message;
                Debug.WriteLine("Error> GenNroGuia: " + respuesta.Error);
            }
            return respuesta;
        }

        public static void EscribirRegWM(string Nombre, object Valor)
        {
        }

        public static object LeerRegWM(string Nombre){
            var leido = string.Empty;
            return leido;
        }

        public static void ValidarRegistro(){

        }

    }
}
