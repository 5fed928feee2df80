/*
 * Contract for listing paired Bluetooth devices and printing text to a named one.
 */
using System.Collections.ObjectModel;

namespace ObveVik
{
    public interface IBluetooth
    {
        ObservableCollection<string> PairedDevices();

        void Imprimir(string pStrNomBluetooth, int intSleepTime, string pStrTextoImprimir, bool cerrarConexion);
    }
}
