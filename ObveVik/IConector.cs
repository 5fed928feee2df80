/*
 * Contract for running or sending requests that return Respuesta, configured with persistence and
 * a service URL.
 */
namespace ObveVik
{
	public interface IConector
	{
		Respuesta Ejecutar<T>(object[] argumentos) where T : new();

		Respuesta Enviar(UsuarioSesion u, object argumento);

		void SetPersistencia(IPersistencia persistencia);

		void SetUrlServicio(string url);

		bool EstaConectado ();
	}
}
