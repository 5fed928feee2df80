// Stand-in for Android's Bluetooth and location services over the device folder: bluetooth.txt lists the paired
// printers ("name;address" a line), what a printer receives is appended to impresoras/<name>.txt, gps.txt holds "lat;lon".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Runtime;

namespace Android.Bluetooth
{
    public class BluetoothAdapter
    {
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public ICollection<BluetoothDevice> BondedDevices
        {
            get
            {
                var ruta = Dispositivo.Archivo("bluetooth.txt");
                if (!File.Exists(ruta)) return new List<BluetoothDevice>();
                return File.ReadAllLines(ruta).Where(l => l.Contains(';'))
                    .Select(l => l.Split(';')).Select(p => new BluetoothDevice(p[0].Trim(), p[1].Trim())).ToList();
            }
        }

        public BluetoothDevice GetRemoteDevice(string address) =>
            BondedDevices.FirstOrDefault(d => d.Address == address) ?? throw new Java.Lang.Exception("Dispositivo no vinculado: " + address);

        /// <summary>
        /// Starts no discovery and always returns true; on Android it begins an asynchronous scan
        /// and can return false.
        /// </summary>
        public bool StartDiscovery() => true;
    }

    public class BluetoothDevice
    {
        internal BluetoothDevice(string name, string address) { Name = name; Address = address; }
        public string Name { get; }
        public string Address { get; }
        /// <summary>
        /// The UUID is ignored here; Android uses it to find the service on the remote device.
        /// </summary>
        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(this);
        public override string ToString() => Address;
    }

    public class BluetoothSocket : IDisposable
    {
        readonly BluetoothDevice _dispositivo;
        internal BluetoothSocket(BluetoothDevice dispositivo) { _dispositivo = dispositivo; }
        public Stream OutputStream { get; private set; }

        public void Connect()
        {
            OutputStream = new FileStream(Dispositivo.Archivo("impresoras", _dispositivo.Name + ".txt"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite, 1);
        }

        public void Dispose()
        {
            OutputStream?.Dispose();
        }
    }
}

namespace Android.Locations
{
    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class LocationManager
    {
        public const string GpsProvider = "gps";

        /// <summary>
        /// The provider argument is ignored here, so every provider reads the same file.
        /// </summary>
        public Location GetLastKnownLocation(string provider)
        {
            var ruta = Dispositivo.Archivo("gps.txt");
            if (!File.Exists(ruta)) return null;
            var partes = File.ReadAllText(ruta).Split(';');
            return new Location
            {
                Latitude = double.Parse(partes[0], CultureInfo.InvariantCulture),
                Longitude = double.Parse(partes[1], CultureInfo.InvariantCulture)
            };
        }
    }
}
