/*
 * Resends stored transactions. Each stored record is rebuilt into an object from its JSON text and
 * type name. It is then sent through the injected connector and deleted from the injected
 * persistence on success, or saved back with the server's error otherwise. The _intentos counter
 * keeps its value across calls and caps the failures per round: once it reaches 3, the next call
 * only resets it and sends nothing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObveVik
{
    public class GestorAlmacen{

        int _intentos;
        IConector _conector;
        IPersistencia _persistencia;
        public bool PararEnvio;

        public GestorAlmacen(IConector conector, IPersistencia persistencia){
            _conector = conector;
            _persistencia = persistencia;
        }


        public void EnviarLosAlmacenados(){
            try{
                if (_conector.EstaConectado()){
                    // The limit is checked only before the loop, so a single call can still record
                    // more than three failures when several records fail in a row.
                    if (_intentos < 3){
                        List<AlmacenTransacciones> l = _persistencia.Cargar<AlmacenTransacciones>();
                        int len = l.Count;
                        if (len > 0){
                            int i;
                            for (i = 0; i < len; i++){
                                object ao = AlistarObjeto(l[i].Objeto, l[i].Destino, l[i].Tipo);
                                // An entry that can't be rebuilt stays in storage untouched and
                                // does not count as a failed attempt.
                                if (ao == null) continue;
                                System.Diagnostics.Debug.WriteLine("<Enviando> " + l[i].IdAlmacenamiento + " del tipo " + l[i].Tipo + ".");
                                Respuesta r = _conector.Enviar(App.ModeloBlu.Acceso.Usuario, ao);
                                if (r.Codigo > 0){
                                    _persistencia.BorrarX<AlmacenTransacciones>(l[i].IdAlmacenamiento);
                                }else{
                                    // Single quotes become spaces before the message is stored,
                                    // and the record is re-inserted with that message instead of
                                    // deleted.
                                    l[i].Mensaje = r.Error.Replace("'", " ");
                                    _persistencia.InsertarX<AlmacenTransacciones>(l[i]);
                                    _intentos++;
                                }
                            }
                        }
                    }else{
                        _intentos = 0;
                    }
                }
            }catch (Exception ex){
                System.Diagnostics.Debug.WriteLine("<Error> EnviarLosAlmacenados " + ex.Message);
            }
        }

        /// <summary>
        /// Type.GetType with throwOnError true throws for a name it cannot resolve, as does
        /// malformed JSON; both are caught here and give null.
        /// </summary>
        private static Object AlistarObjeto(string objeto, int destino, string tipoObjetoAlmacenado){
            object ao=null;
            try{
                Type t=Type.GetType(tipoObjetoAlmacenado, true);
                object o = JsonConvert.DeserializeObject(objeto, t);
                ao = o;
            }catch (Exception ex){
                System.Diagnostics.Debug.WriteLine("<Error> " + ex);
            }
            return ao;
        }



    }
}
