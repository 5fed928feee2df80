/*
 * Sends text to a paired Bluetooth printer over an RFCOMM socket and lists the names of paired
 * devices. The adapter, device and socket are static, so one open socket is reused across Imprimir
 * calls. It stays open until a call passes CerrarConexion true or fails. A caller can therefore
 * send several pieces of output without reconnecting, passing false until the last piece.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Bluetooth;

[assembly: Xamarin.Forms.Dependency(typeof(ObveVik.Droid.DevBluetooth))]

namespace ObveVik.Droid
{
    public class DevBluetooth : IBluetooth
    {
        private static BluetoothAdapter adapter = BluetoothAdapter.DefaultAdapter;
        private static BluetoothSocket socket = null;
        private static BluetoothDevice device = null;

        public void Imprimir(string nombreImpresora, int intSleepTime, string cadenaEnvio, bool CerrarConexion)
        {
            string direccionDispositivo = string.Empty;
            try
            {
                // Finds the bonded device by exact name. With no match, FirstOrDefault yields null
                // and ToString throws; the error is logged and rethrown. BluetoothDevice.ToString
                // returns the hardware address that GetRemoteDevice takes.
                direccionDispositivo = adapter.BondedDevices.Where(d => d.Name == nombreImpresora).FirstOrDefault().ToString();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("La Impresora no esta disponible para conexión: " + ex.Message);
                throw;
            }

            if (!string.IsNullOrEmpty(direccionDispositivo))
            {
                try
                {
                    // Connects only when no socket is open. An open socket stays tied to the
                    // device of the call that created it, whatever name a later call passes.
                    if (socket == null)
                    {
                        device = adapter.GetRemoteDevice(direccionDispositivo);

                        var uuid = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805f9b34fb");

                        socket = device.CreateRfcommSocketToServiceRecord(uuid);
                        socket.Connect();
                    }

                    cadenaEnvio = CambiarCaracteres(cadenaEnvio);
                    byte[] buffer = Encoding.UTF8.GetBytes(cadenaEnvio);

                    socket.OutputStream.Write(buffer, 0, buffer.Length);

                    // Blocks the calling thread for intSleepTime milliseconds after writing,
                    // before the socket may be closed or reused.
                    Task.Delay(intSleepTime).Wait();
                }
                catch (Exception ex)
                {
                    // Any failure makes the finally block dispose the socket, so the next call
                    // reconnects.
                    CerrarConexion = true;
                    System.Diagnostics.Debug.WriteLine("Error>  Imprimir() " + ex.Message);
                    throw;
                }
                finally
                {
                    if(CerrarConexion)
                    {
                        socket?.Dispose();
                        socket = null;
                    }
                    
                }
            }
        }

        public ObservableCollection<string> PairedDevices()
        {
            ObservableCollection<string> DeviceNames = new ObservableCollection<string>();
            
            foreach (var device in adapter.BondedDevices)
            {
                // Devices without a name are left out of the list.
                if (!string.IsNullOrWhiteSpace(device.Name))
                    DeviceNames.Add(device.Name);
            }

            return DeviceNames;
        }

        public void BuscarDispositivos()
        {
            // Only starts discovery. Found devices are not gathered here, and PairedDevices still
            // returns bonded devices only.
            adapter.StartDiscovery();
        }

        /// <summary>
        /// Replaces accented vowels and ñ/Ñ with plain letters and commas with periods before UTF-8
        /// encoding, so "Cañón 1,5" becomes "Canon 1.5".
        /// </summary>
        private static string CambiarCaracteres(string cadenaEnvio)
        {
            string cad = cadenaEnvio.Replace("á", "a");
            cad = cad.Replace("é", "e");
            cad = cad.Replace("í", "i");
            cad = cad.Replace("ó", "o");
            cad = cad.Replace("ú", "u");
            cad = cad.Replace("ñ", "n");
            cad = cad.Replace("Á", "A");
            cad = cad.Replace("É", "E");
            cad = cad.Replace("Í", "I");
            cad = cad.Replace("Ó", "O");
            cad = cad.Replace("Ú", "U");
            cad = cad.Replace("Ñ", "N");
            cad = cad.Replace(",", ".");
            return cad;
        }

    }
}
