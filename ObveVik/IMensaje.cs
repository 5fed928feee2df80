/*
 * Shows a message as a long or short alert through DependencyService.
 */
namespace ObveVik
{
	public interface IMensaje
	{
		void AlertaLarga(string message);
		void AlertaCorta(string message);
	}
}
