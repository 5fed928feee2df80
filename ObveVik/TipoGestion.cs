/*
 * Derives display texts from the FE flag. When FE is true, Titulo is "Remision" and Etiqueta is
 * "R"; when it is false, they are "Factura" and "FE".
 */
using System;

namespace ObveVik
{
    public class TipoGestion
    {
        public Boolean FE { get; set; }

        public string Titulo
        {
            get
            {
                if (FE)
                    return "Remision";
                else
                    return "Factura";
            }
        }

        public string Etiqueta
        {
            get
            {
                if (FE)
                    return "R";
                else
                    return "FE";
            }
        }

    }
}
