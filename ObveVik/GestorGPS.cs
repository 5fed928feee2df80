/*
 * Wraps the platform GPS service in a Respuesta: Codigo 1 with the CoordenadaGPS in Datos, or
 * Codigo -1 with an error message.
 */
using System;
using Xamarin.Forms;

namespace ObveVik
{
    public class CoordenadaGPS
    {
        public decimal Latitud { get; set; }
        public decimal Longitud { get; set; }
    }

    public static class GestorGPS
    {
        /// <summary>La última posición conocida del dispositivo.</summary>
        public static Respuesta GetCoordenada()
        {
            try
            {
                // If the platform service is missing, this gives null and is reported as no
                // position rather than as an exception.
                var coordenada = DependencyService.Get<IGps>()?.GetPosicion();
                if (coordenada != null)
                    return new Respuesta { Codigo = 1, Datos = coordenada };
                return new Respuesta { Codigo = -1, Error = "Sin posición GPS." };
            }
            catch (Exception ex)
            {
                return new Respuesta { Codigo = -1, Error = "Error al leer el GPS. " + ex.Message };
            }
        }
    }
}
