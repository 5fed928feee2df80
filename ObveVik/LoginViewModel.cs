/*
 * Backs the login screen. Properties are plain auto-properties, and each change is announced by
 * hand through OnPropertyChanged. Three commands handle login, saving the service URL and saving
 * the device ID. GetIDevice loads the stored URL and ID from App.ModeloBlu and sets SinLogin when
 * either is missing. Login checks the user on a background task; ConfigurarSesion then runs
 * SincronizarAsync when no HoraSincro parameter exists or it is over 18 hours old, and pushes
 * Menu.Instancia. Slow calls run on explicitly started Tasks, and UI work from continuations goes
 * through Device.BeginInvokeOnMainThread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using XLabs.Forms;

using XLabs.Forms.Controls;

namespace ObveVik
{
	public class LoginViewModel : ObjetoObservable
	{
		public string Usuario { get; set; }
		public string Clave { get; set; }
		public string IdDispositivo { get; set; }
		public string Version { get; set; }
		public string IdConfigurado { get; set; }
		public bool EnProgreso { get; set; }
		public bool Validado { get; set; }
		public bool MostrarMensajes { get; set; }
		public string Mensaje { get; set; }
		public bool SinLogin { get; set; }
		public bool SinUrl { get; set; }
		public bool SinID { get; set; }
		public bool Pruebas { get; set; }
		public string Ruta { get; set; }
		public string ElId { get; set; }

		public ICommand LoginCommand { get; private set;}
		public ICommand GuardarUrlCommand {get;private set;}
		public ICommand GuardarIDCommand{ get; private set; }

		/// <summary>
		/// Gates LoginCommand's CanExecute. It is true from the button press until AutenticarAsync
		/// reaches its end, so repeated taps cannot start a second validation while one is running.
		/// </summary>
		private bool Ejecutando = false;

		public LoginViewModel ()
		{
			//Esta es la acción que se ejecuta cuando el botón de guardar se ha presionado
			GuardarUrlCommand = new Command(GuardarUrlAsync);
			GuardarIDCommand = new Command(GuardarIdMaquinaAsync);

			//Esta es la acción que se ejecuta cuando el botón de login se presiona
			LoginCommand = new Command(() => 
			{ 
				// Set before RefreshCanExecutes so the CanExecute lambda already returns false and
				// the button disables. AutenticarAsync is async void and is not awaited, so it
				// clears the flag itself.
				Ejecutando = true;
				RefreshCanExecutes();
				AutenticarAsync();
			}, 
				                              () => 
				 {return !Ejecutando;});
		}

		/// <summary>
		/// ChangeCanExecute makes bound controls query the CanExecute lambda again. The cast holds
		/// because the constructor always assigns a Command.
		/// </summary>
		public void RefreshCanExecutes()
		{
			(LoginCommand as Command).ChangeCanExecute();
		}

		/// <summary>
		/// Example: with no stored ID, ElId is empty, so SinID is true, SinLogin is true and
		/// IdConfigurado falls back to the device's own IdDispositivo.
		/// </summary>
		public void GetIDevice()
		{
			IdDispositivo = App.ModeloBlu.IdMaquina;
			OnPropertyChanged ("IdDispositivo");
			Version = App.ModeloBlu.Version;
			OnPropertyChanged ("Version");
			Ruta = App.ModeloBlu.MPC.GetRutaServicio ();
			OnPropertyChanged ("Ruta");
			SinUrl = string.IsNullOrEmpty (App.ModeloBlu.MPC.GetUrl ());
			OnPropertyChanged ("SinUrl");
			ElId = App.ModeloBlu.Acceso.GetIdMaquinaBD ();
			SinID = string.IsNullOrEmpty (ElId);
			OnPropertyChanged ("SinID");
			SinLogin = SinID || SinUrl;
			OnPropertyChanged ("SinLogin");
			IdConfigurado = (SinID) ? IdDispositivo : ElId;
			OnPropertyChanged ("IdConfigurado");
		}

		/// <summary>
		/// Refreshes only the device ID and IdConfigurado. It reuses SinID and ElId from the last
		/// GetIDevice or GuardarIdMaquinaAsync call, so one of those must have run first.
		/// </summary>
		public void Actualizar()
		{
			IdDispositivo = App.ModeloBlu.IdMaquina;
			OnPropertyChanged ("IdDispositivo");
			IdConfigurado = (SinID) ? IdDispositivo : ElId;
			OnPropertyChanged ("IdConfigurado");
		}
		//Realiza la validación de usuario y Password y la información asociada a las colas de trabajo
		//Se valida si como es la primera vez establece la hora de la ultima sincronización
		private async void AutenticarAsync()
		{
			// Cleared first so an error from the previous attempt is not shown during the new one.
			Mensaje = string.Empty;
			OnPropertyChanged ("Mensaje");

			// Only null is rejected; empty strings still go to ValidarUsuario.
			if (Usuario != null && Clave != null) 
			{
				EnProgreso = true;
				OnPropertyChanged ("EnProgreso");
				try 
				{
					// Any exception from validation or from ConfigurarSesion, including a failed
					// sync setup, lands in the catch block. On success, ConfigurarSesion resets
					// EnProgreso itself.
					await AutenticarSincro ();
				} 
				catch (Exception ex) 
				{
					MostrarMensajes = true;
					OnPropertyChanged ("MostrarMensajes");
					Mensaje = ex.Message;
					OnPropertyChanged ("Mensaje");
					EnProgreso = false;
					OnPropertyChanged ("EnProgreso");
				}
            } 
			else 
			{
				EnProgreso = false;
				OnPropertyChanged ("EnProgreso");
				MostrarMensajes = true;
				OnPropertyChanged("MostrarMensajes");
				Mensaje = "Debe completar los datos para ingreso";
				OnPropertyChanged ("Mensaje");
			}
			// Reached on every path, so the login command is always enabled again.
			Ejecutando = false;
			RefreshCanExecutes ();
        }

		private async Task AutenticarSincro()
		{
			// Placeholder result. If the task never assigns rta, Codigo -1 fails the Codigo > 0
			// check in ConfigurarSesion.
			Respuesta rta = new Respuesta { Codigo = -1, Error = "Sin ejecutar" };
			// Created cold, so the Start call below is required; without it, the await would never
			// complete.
			Task t1 = new Task (() =>  rta = App.ModeloBlu.Acceso.ValidarUsuario (Usuario, Clave));
			t1.Start ();
			await t1;
			// Continues the already finished t1. Unwrap turns the Task<Task> into the inner task,
			// so the await waits for all of ConfigurarSesion and surfaces its exceptions. The
			// continuation may run on a thread-pool thread, which is why navigation and alerts are
			// marshalled to the main thread.
			await t1.ContinueWith(async t => await ConfigurarSesion(rta)).Unwrap();
		}

		private async Task ConfigurarSesion(Respuesta rta)
		{
			// Codigo above zero means success; zero or negative, including the -1 placeholder,
			// shows rta.Error.
			if (rta.Codigo > 0) 
			{
				//Validación del mensaje cuando el ingreso es exitoso
				Mensaje = rta.Mensaje;
				OnPropertyChanged ("Mensaje");

				//Opciones de sincronización y ingreso normal a la app
				List<Parametros> param = App.ModeloBlu.MPC.BuscarAtributos<Parametros> (new[,]{ { "IdParametro", "HoraSincro" } });
				// No HoraSincro row means no sync has ever finished. With two or more rows,
				// neither branch runs and no sync happens.
				if (param.Count == 0) 
				{
					//hay que sincronizar la primera vez	
					Device.BeginInvokeOnMainThread (() => DependencyService.Get<IMensaje>().AlertaCorta("Sincronizando Datos"));
					await SincronizarAsync ();
				}
				else if (param.Count == 1) 
				{
					//Se esta actualizando despues de 18 horas
					DateTime d = DateTime.Parse(param[0].Dato, CultureInfo.InvariantCulture);
					// Parsed with the InvariantCulture format written in SincronizarAsync.
					// Example: a value stored 19 hours ago triggers a sync, while one stored 17
					// hours ago does not.
					if (d.AddHours (18) < DateTime.Now) 
					{
						Device.BeginInvokeOnMainThread (() => DependencyService.Get<IMensaje>().AlertaCorta("Sincronizando Datos"));
						await SincronizarAsync ();
					}
				}
			 	// Runs only after any sync has been awaited. The fields are cleared next so a
			 	// return to login shows empty inputs.
			 	Device.BeginInvokeOnMainThread (() => App.Current.MainPage.Navigation.PushAsync (Menu.Instancia));
				//Limpieza para que si se regresa al login no se queden datos
				Mensaje = String.Empty;
				OnPropertyChanged ("Mensaje");
				Usuario = string.Empty;
				OnPropertyChanged ("Usuario");
				Clave = string.Empty;
				OnPropertyChanged ("Clave");
			} 
			else 
			{
				//Mensaje cuando el usuario o password no coinciden
				Mensaje = rta.Error;
				OnPropertyChanged ("Mensaje");
				MostrarMensajes = true;
				OnPropertyChanged ("MostrarMensajes");
			}
			// Runs on both success and failure. Exceptions skip it and are handled in
			// AutenticarAsync.
			EnProgreso = false;
			OnPropertyChanged ("EnProgreso");
		}

		//Guarda la ruta del servicio que atiende las peticiones
		private async void GuardarUrlAsync()
		{
			EnProgreso = true;
			OnPropertyChanged ("EnProgreso");
			try 
			{
				Respuesta rta = new Respuesta { Codigo = -1, Error = "Sin ejecutar" };
				Task t1 = new Task (() => 
					{
					// ConfigurarUrl runs off the UI thread; the closure writes the captured rta.
					rta = App.ModeloBlu.MPC.ConfigurarUrl (Ruta);
				});
				t1.Start ();
				await t1;
				if (rta.Codigo > 0) 
				{
					// Re-read from MPC so the entry shows the route as stored. SinLogin is
					// recomputed because a URL alone may still leave the ID missing.
					Ruta = App.ModeloBlu.MPC.GetRutaServicio ();
					OnPropertyChanged ("Ruta");
					SinUrl = false;
					OnPropertyChanged ("SinUrl");
					SinLogin = SinID || SinUrl;
					OnPropertyChanged ("SinLogin");
					//Aquí viene la validación cuando la ruta está correcta.
					DependencyService.Get<IMensaje> ().AlertaCorta (rta.Mensaje);
				} 
				else 
				{
					MostrarMensajes = true;
					OnPropertyChanged ("MostrarMensajes");
					Mensaje = rta.Error;
					OnPropertyChanged ("Mensaje");
				}
				EnProgreso = false;
				OnPropertyChanged ("EnProgreso");
			} 
			catch (Exception ex) 
			{
				MostrarMensajes = true;
				OnPropertyChanged ("MostrarMensajes");
				Mensaje = ex.Message;
				OnPropertyChanged ("Mensaje");
				EnProgreso = false;
				OnPropertyChanged ("EnProgreso");
			}
		}

		//Guarda el ID que el cliente asigna este para cada dispositivo como leido
		private async void GuardarIdMaquinaAsync()
		{
			EnProgreso = true;
			OnPropertyChanged ("EnProgreso");
			try 
			{
				Respuesta rta = new Respuesta { Codigo = -1, Error = "Sin ejecutar" };
				Task t1 = new Task (() => 
					{
					// Stores the value currently in IdConfigurado, which is either the stored ID
					// or the device ID from GetIDevice.
					rta = App.ModeloBlu.Acceso.SetID (IdConfigurado);
				});
				t1.Start ();
				await t1;
				if (rta.Codigo > 0) 
				{
					// Re-read from the database, then copied to App.ModeloBlu.IdDispositivoBD so
					// other code sees the new ID.
					ElId = App.ModeloBlu.Acceso.GetIdMaquinaBD ();
					OnPropertyChanged ("ElId");
					App.ModeloBlu.IdDispositivoBD = ElId;
					SinID = false;
					OnPropertyChanged ("SinID");
					SinLogin = SinID || SinUrl;
					OnPropertyChanged ("SinLogin");
					DependencyService.Get<IMensaje> ().AlertaCorta (rta.Mensaje);
				} 
				else 
				{
					MostrarMensajes = true;
					OnPropertyChanged ("MostrarMensajes");
					Mensaje = rta.Error;
					OnPropertyChanged ("Mensaje");
				}
				EnProgreso = false;
				OnPropertyChanged ("EnProgreso");
			} 
			catch (Exception ex) 
			{
				MostrarMensajes = true;
				OnPropertyChanged ("MostrarMensajes");
				Mensaje = ex.Message;
				OnPropertyChanged ("Mensaje");
				EnProgreso = false;
				OnPropertyChanged ("EnProgreso");
			}
		}

		//Se ejecuta la consulta del WS que trae la Acuerdos
		private async Task SincronizarAsync()
		{
			try 
			{
				Respuesta rta = new Respuesta { Codigo = -1, Error = "Sin ejecutar" };
				Task t1 = new Task (() => 
					{
					rta = App.ModeloBlu.MPC.Sincronizar<Acuerdos> ();
				});
				t1.Start ();
				await t1;
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));
				// ContinueWith on the already finished t1 starts the next step at once. Awaiting
				// it keeps a strict order: Acuerdos, Ciudades, Clientes, Descuentos,
				// OrigenDestino, Tablas, ResolucionFactura, Destinatarios, NumerosGuia.
				await t1.ContinueWith(t => rta = App.ModeloBlu.MPC.Sincronizar<Ciudades>());
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));
				await t1.ContinueWith(t => rta = App.ModeloBlu.MPC.Sincronizar<Clientes>());
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));
				await t1.ContinueWith(t => rta = App.ModeloBlu.MPC.Sincronizar<Descuentos> ());
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));
				await t1.ContinueWith(t => rta = App.ModeloBlu.MPC.Sincronizar<OrigenDestino>());
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));
				await t1.ContinueWith(t => rta = App.ModeloBlu.MPC.Sincronizar<Tablas>());
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));
				await t1.ContinueWith(t => rta = App.ModeloBlu.MPC.Sincronizar<ResolucionFactura>());
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));

				await t1.ContinueWith(t => rta = App.ModeloBlu.MPC.Sincronizar<Destinatarios>());
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));
				await t1.ContinueWith(t => rta = App.ModeloBlu.MPC.Sincronizar<NumerosGuia>());
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(rta.Mensaje));

				// These calls run only after all nine sync steps have completed without an
				// exception.
				App.ModeloBlu.Liquidador.SetCiudadUsuario(App.ModeloBlu.Acceso.Usuario.IdCiudad);
				App.ModeloBlu.LasTablas.CargarTablas();
				App.ModeloBlu.LasTablas.SetPropiedadesEnvio();
				//Adicionar la hora de la última sincronización
				Parametros p = new Parametros();
				p.IdParametro = "HoraSincro";
				// This exact format is parsed back in ConfigurarSesion; changing one side requires
				// changing the other.
				p.Dato = DateTime.Now.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);
				// Inserts on the first sync and updates afterwards, so ConfigurarSesion's Count ==
				// 1 branch finds a single row.
				List<Parametros> horaSincro = App.ModeloBlu.MPC.BuscarAtributos<Parametros> (new[,]{ { "IdParametro", "HoraSincro" } });
				if (horaSincro.Count == 0) {
					App.ModeloBlu.MPC.Guardar<Parametros> (p);
				} else {
					App.ModeloBlu.MPC.Actualizar<Parametros> (p);
				}
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta("Sincronización terminada"));
			} catch (Exception ex) 
			{
				// An exception in any step skips later steps and the HoraSincro write. It is not
				// rethrown, so ConfigurarSesion still navigates to the menu.
				System.Diagnostics.Debug.WriteLine (ex);
				Device.BeginInvokeOnMainThread(() => DependencyService.Get<IMensaje>().AlertaCorta(ex.Message));
			}
		}

		public void PruebasImpresion()
		{
			App.ModeloBlu.ModeloFac.ImprimirEtiquetaPrueba();
		}

		public void RevisarRutaUrl()
		{
			// True when the current service route contains "/ServicioPre/".
			Pruebas = (App.ModeloBlu.MPC.GetRutaServicio ().Contains ("/ServicioPre/"));
			OnPropertyChanged ("Pruebas");
		}
	}
}
