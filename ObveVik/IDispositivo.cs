/*
 * Read-only device identifier, version name and data path strings.
 */
namespace ObveVik
{
	public interface IDispositivo
	{
		string IdDispositivo { get; }

		string VersionName { get; }

		string RutaDatos { get; }

	}
}
