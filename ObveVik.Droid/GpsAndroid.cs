/*
 * Reads the last position Android's GPS provider has cached and returns it as a CoordenadaGPS. It
 * is registered with the dependency service for IGps lookups.
 */
using Android.Content;
using Android.Locations;

[assembly: Xamarin.Forms.Dependency(typeof(ObveVik.Droid.GpsAndroid))]

namespace ObveVik.Droid
{
    public class GpsAndroid : IGps
    {
        public CoordenadaGPS GetPosicion()
        {
            var gestor = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
            var posicion = gestor.GetLastKnownLocation(LocationManager.GpsProvider);
            // This is null when nothing is cached, and GestorGPS turns that into an error.
            if (posicion == null) return null;
            return new CoordenadaGPS { Latitud = (decimal)posicion.Latitude, Longitud = (decimal)posicion.Longitude };
        }
    }
}
