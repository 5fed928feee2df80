/*
 * Reads the stored device identifier and stores a new one, returning a bool.
 */
namespace ObveVik.Interfaces
{
    public interface IGestionIdDispositivo
    {
        string GetIdDispositivoAlmacenado();
        bool AlmacenarId(string IdDispositivo);
    }
}
