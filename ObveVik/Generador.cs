/*
 * Builds identifiers: a time-stamped id for queued transactions, a random 15-digit device id, and
 * a time-based client id that keeps increasing within one run.
 */
using System;
using System.Globalization;

namespace ObveVik
{
    public static class Generador
    {
        static readonly Random _azar = new Random();

        /// <summary>Identificador único de una transacción encolada.</summary>
        public static string GenIdAlmacenamiento()
        {
            // The result is 14 digits of local time followed by the first 8 hex characters of a
            // new GUID, 22 characters in all.
            return DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>Identificador numérico de 15 dígitos para un dispositivo sin Id.</summary>
        public static string GenIdDispositivo()
        {
            lock (_azar)
            {
                // The first digit is 1 to 9, so the id never starts with zero; the loop then adds
                // 14 digits from 0 to 9.
                var id = (_azar.Next(1, 10)).ToString(CultureInfo.InvariantCulture);
                while (id.Length < 15) id += _azar.Next(0, 10).ToString(CultureInfo.InvariantCulture);
                return id;
            }
        }
    }

    public static class GeneradorNumRaiz
    {
        static long _ultimo;

        /// <summary>Identificador numérico de un cliente creado en el dispositivo.</summary>
        public static string GenIdCliente()
        {
            lock (typeof(GeneradorNumRaiz))
            {
                long id = long.Parse(DateTime.Now.ToString("yyMMddHHmmssfff", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                // If two calls fall in the same millisecond, or the clock moves back, the last id
                // plus one is used, so the ids stay strictly increasing.
                _ultimo = Math.Max(id, _ultimo + 1);
                return _ultimo.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
