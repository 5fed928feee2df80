/*
 * Backs a screen that runs the close operation and resends stored pending transactions, exposing a
 * progress flag, a result message and the pending list for binding. Both commands clear Mensaje,
 * set EnProgreso, run the model call on a thread-pool task and await it, then show the response's
 * Mensaje when Codigo is positive or its Error otherwise. The plain auto-properties raise no
 * change notice themselves, so every assignment is followed by an explicit OnPropertyChanged with
 * the property's name. ListaPendientes stays null until CargarPendientes runs.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObveVik
{
	public class CierreViewModel : ObjetoObservable  
	{
		public string CantidadPendientes { get; set; }
		public ICommand CierreCommand { get; private set; }
		public ICommand EnviarPendientesCommand { get; private set; }
		ObservableCollection<AlmacenTransacciones> _listaPendientes;
		public bool EnProgreso { get; set; }
		public bool Validado { get; set; }
		public bool MostrarMensajes { get; set; }
		public string Mensaje { get; set; }
		public ObservableCollection<AlmacenTransacciones> ListaPendientes {get{return _listaPendientes;}}
		/// <summary>
		/// Read fresh from the current user's roles on every access, not cached.
		/// </summary>
		public bool EsAdministrador{ get{return App.ModeloBlu.Acceso.Usuario.Roles.Contains("Administrador");} }
		public CierreViewModel()
		{
			CierreCommand = new Xamarin.Forms.Command(CierreAsync);
			EnviarPendientesCommand = new Xamarin.Forms.Command(EnviarPendientesAsync);

		}

		public void CargarPendientes()
		{
			var lista = App.ModeloBlu.MPC.Cargar<AlmacenTransacciones>();
			// A new collection replaces the old one rather than being filled in place, so bindings
			// only see it through the ListaPendientes notification raised below.
			_listaPendientes = new ObservableCollection<AlmacenTransacciones>(lista);
			CantidadPendientes = _listaPendientes.Count().ToString();
			OnPropertyChanged("CantidadPendientes");
			OnPropertyChanged("ListaPendientes");

		}

		/// <summary>
		/// Being async void, nothing awaits it, so any exception has to be caught here or it
		/// escapes to the UI thread.
		/// </summary>
		async void CierreAsync(object obj)
		{
			Mensaje = string.Empty;
			OnPropertyChanged("Mensaje");
			EnProgreso = true;
			OnPropertyChanged("EnProgreso");
			try
			{
				Respuesta rta = new Respuesta{ Codigo = -1, Error = "Sin ejecutar" };
				var t1 = new System.Threading.Tasks.Task(() => { rta = App.ModeloBlu.ElCierre.EjecutarCierre();});
				t1.Start();
				await t1;
				// For example, Codigo 1 shows rta.Mensaje, while Codigo 0 or -1 shows rta.Error.
				Mensaje = rta.Codigo > 0 ? rta.Mensaje : rta.Error;
				OnPropertyChanged("Mensaje");
				EnProgreso = false;
				OnPropertyChanged("EnProgreso"); 
			}
			catch (Exception ex)
			{
				Mensaje = ex.Message;
				OnPropertyChanged("Mensaje");
				EnProgreso = false;
				OnPropertyChanged("EnProgreso"); 
			}
		}

		async void EnviarPendientesAsync(object obj)
		{
			MostrarMensajes = true;
			OnPropertyChanged("MostrarMensajes");
			Mensaje = string.Empty;
			OnPropertyChanged("Mensaje");
			EnProgreso = true;
			OnPropertyChanged("EnProgreso");
			try
			{
				Respuesta rta = new Respuesta{ Codigo = -1, Error = "Sin ejecutar" };
				var t1 = new System.Threading.Tasks.Task(() => { rta = App.ModeloBlu.MPC.EnviarPendientes();});
				t1.Start();
				await t1;
				Mensaje = rta.Codigo > 0 ? rta.Mensaje : rta.Error;
				// The list is reloaded only after a successful send, so the count shown reflects
				// what is still stored.
				if (rta.Codigo > 0)
				{
					CargarPendientes();
				}
				OnPropertyChanged("Mensaje");
				EnProgreso = false;
				OnPropertyChanged("EnProgreso"); 
			}
			catch (Exception ex)
			{
				Mensaje = ex.Message;
				OnPropertyChanged("Mensaje");
				EnProgreso = false;
				OnPropertyChanged("EnProgreso"); 
			}
		}
	}
}
