/*
 * Platform contract for reading the device position; GestorGPS treats null as no position.
 */
namespace ObveVik
{
    public interface IGps
    {
        CoordenadaGPS GetPosicion();
    }
}
