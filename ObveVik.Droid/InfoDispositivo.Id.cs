using System.Linq;

namespace ObveVik.Droid
{
    public partial class InfoDispositivo
    {
        /// <summary>
        /// Devuelve un identificador numérico de la longitud dada: el mismo valor si ya es numérico,
        /// o uno derivado de su hash si no lo es.
        /// </summary>
        private string EnsureNumericId(string raw, int length)
        {
            if (!string.IsNullOrEmpty(raw) && raw.All(char.IsDigit))
            {
                // Digit-only input is left-padded or keeps its last digits: "42" at length 6 gives
                // "000042", and "1234567" at length 4 gives "4567".
                return raw.Length < length ? raw.PadLeft(length, '0') : raw.Substring(raw.Length - length);
            }
            return GenerateNumericFromHash(raw, length);
        }
    }
}
