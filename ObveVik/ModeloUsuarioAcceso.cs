/*
 * Authenticates the user and, on success, prepares the session: it stores the user, marks it
 * validated, records the work start time, and loads the parametric tables and shipping settings.
 * The other methods keep single-row settings in the Parametros table, each row found by
 * IdParametro: the work start time, the last sync time and the device id.
 */
using System;
using System.Globalization;
using System.Linq;
using System.ComponentModel;

namespace ObveVik
{
    public class ModeloUsuarioAcceso 
    {
        [DefaultValue(false)]
        public bool EstaValidado { get; set; }

        public UsuarioSesion Usuario { get; set; }

        public  Respuesta ValidarUsuario(string usuario, string clave)
        {
            // Validando....
            string idMaquina = !string.IsNullOrEmpty(App.ModeloBlu.IdDispositivoBD) 
                              ? App.ModeloBlu.IdDispositivoBD : App.ModeloBlu.IdMaquina ;

            string versionApp = App.ModeloBlu.Version;

            UsuarioSesion usu = new UsuarioSesion() { Login = usuario, Password = clave, Serial=idMaquina, VersionApp = versionApp };

            // Autenticar checks against the server when connected and against local Usuarios rows
            // otherwise.
            Respuesta usuarioMovil = App.ModeloBlu.MPC.Autenticar<Usuarios>(usu);

            if (usuarioMovil.Codigo > 0)
            {
                // Datos is cast to UsuarioSesion, so a successful response must carry that type.
                Usuario = (UsuarioSesion)usuarioMovil.Datos;
                EstaValidado = true;
                // Records HoraInicio only the first time; later logins keep the stored start time.
                SetHoraInicioLabor(); // si no existe, se crea.
                App.ModeloBlu.Liquidador.SetCiudadUsuario(Usuario.IdCiudad);
                App.ModeloBlu.LasTablas.CargarTablas();
                App.ModeloBlu.LasTablas.SetPropiedadesEnvio();
            }
            // On failure none of the session steps run and EstaValidado keeps its previous value;
            // the response is returned either way.
            return usuarioMovil;
        }

        public bool GetRol(string tipo)
        {
            // False when there is no user or no role data; otherwise the result of Roles.Contains
            // for the given type.
            return Usuario != null && Usuario.Roles != null 
                   ?  Usuario.Roles.Contains(tipo) : false;
        }

        public int SetHoraInicioLabor()
        {
            int res = -1;
            try
            {
                var hora = App.ModeloBlu.MPC.BuscarAtributos<Parametros>(new object[,] { { "IdParametro", "HoraInicio" } });
                if (hora.Count == 0)
                {
                    Parametros para = new Parametros() { IdParametro = "HoraInicio" };
                    // Stored as text in the invariant "MM/dd/yyyy HH:mm" format, independent of
                    // the device culture.
                    para.Dato = DateTime.Now.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture); 
                    App.ModeloBlu.MPC.Guardar(para);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("<Errors> en SetHoraInicioLabor: " + ex.Message);
            }
            return res;
        }

        public int SetHoraSincro()
        {
            int res = -1;
            try
            {
                var hora = App.ModeloBlu.MPC.BuscarAtributos<Parametros>(new object[,] { { "IdParametro", "HoraSincro" } });
                // Unlike HoraInicio, HoraSincro is inserted on first use and overwritten with the
                // current time on every later call.
                if (hora.Count == 0)
                {
                    Parametros para = new Parametros() { IdParametro = "HoraSincro" };
                    para.Dato = DateTime.Now.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);
                    App.ModeloBlu.MPC.Guardar(para);
                }
                else
                {
                    hora[0].Dato = DateTime.Now.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);
                    App.ModeloBlu.MPC.Actualizar(hora[0]);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("<Errors> en SetHoraSincro: " + ex.Message);
            }
            return res;
        }

        /// <summary>
        /// Guarda Id del dispositivo en la BD
        /// </summary>
        public Respuesta SetID(string id)
        {
            Respuesta res = new Respuesta() { Codigo = -1, Error = "Error en SetId" };
            try
            {
                var parametroIdMaquina = App.ModeloBlu.MPC.BuscarAtributos<Parametros>(new object[,] { { "IdParametro", "IdMaquina" } });
                // An existing IdMaquina row is left untouched, and the method then returns Codigo
                // -1 with its default error, so -1 also covers the already-stored case.
                if (parametroIdMaquina.Count == 0)
                {
                    Parametros para = new Parametros() { IdParametro = "IdMaquina" };
                    para.Dato = id;
                    App.ModeloBlu.MPC.Guardar(para);
                    res.Codigo = 1;
                    res.Mensaje = "Guardado el Id en BD";
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("<Errors> Error en SetId: " + ex.Message);
            }
            return res;
        }

        public string GetIdMaquinaBD()
        {
            // Returns an empty string when no IdMaquina row exists or the lookup throws.
            string id = string.Empty;
            try
            {
                var parametroIdMaquina = App.ModeloBlu.MPC.BuscarAtributos<Parametros>(new object[,] { { "IdParametro", "IdMaquina" } });
                if (parametroIdMaquina.Count != 0)
                {
                    id = parametroIdMaquina[0].Dato;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("<Errors> en SetId: " + ex.Message);
            }
            return id;
        }
    }
}
