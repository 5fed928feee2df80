/*
 * SQLite row of liquidation parameters keyed by IdTarifa, with three optional integer fields.
 */
using SQLite;

namespace ObveVik
{
    public class ParametrosLiquidacion 
    {
        [PrimaryKey]
        public string IdTarifa { get; set; }
        public int? Campo1 { get; set; }
        public int? Campo2 { get; set; }
        public int? Campo3 { get; set; }
    }
}
