/*
 * Two service route choices: Pruebas and Produccion.
 */
namespace ObveVik
{
	public enum RutaServicio
	{
		Pruebas, Produccion
	}
}
