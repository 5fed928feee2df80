/*
 * Loads the locally stored invoices, optionally filters them by a search text, and totals them by
 * payment form for the summary view and for the day close. CalcularTotales is the one place that
 * resets and rebuilds the totals, the invoice count and the array of invoice ids. Every loader
 * calls it after replacing ListaFacturas, and GetValoresTotales calls it again before packing the
 * figures into an ObjetoCierre.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveVik
{
    /// <summary>
    /// Este modelo se utiliza para
    /// alimentar la vista de ResumenFacturacionVista
    /// </summary>
    public class ModeloResumen
    {
        public List<Facturas> ListaFacturas { get; set; }
        public int TotalContado { get; set; }
        public int TotalContraEntrega { get; set; }
        public int Total { get; set; }

        /// <summary>
        /// Carga la lista de facturas en el día y establece el total.
        /// </summary>
        internal void CargarLista()
        {
            ListaFacturas = App.ModeloBlu.MPC.Cargar<Facturas>();
            CalcularTotales();
        }

        /// <summary>
        /// Filtra la lista para mostrar en la vista.
        /// </summary>
        public Respuesta FiltrarFacturas(object[] argumentos)
        {
            Respuesta res = new Respuesta();
            // Expects argumentos[0] to be a string; empty text reloads every invoice, any other
            // text goes through Busqueda, and both paths return Codigo 1.
            string busqueda = (string)argumentos[0];

            res.Codigo = -1;
            if (busqueda.Length == 0)
            {
                ListaFacturas = App.ModeloBlu.MPC.Cargar<Facturas>();
                CalcularTotales();
                res.Codigo = 1;
            }
            else
            {
                ListaFacturas = Busqueda(busqueda);
                CalcularTotales();
                res.Codigo = 1;
            }
            return res;
        }

        List<Facturas> Busqueda(string cadena)
        {
            List<Facturas> filtro = new List<Facturas>();

            // Reloads all invoices from storage on every search. It keeps those whose client name,
            // invoice id or client id contains the text, ignoring case and skipping null fields.
            filtro = App.ModeloBlu.MPC.Cargar<Facturas>().FindAll(c =>
                   (c.NombreCliente != null && c.NombreCliente.IndexOf(cadena, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                   (c.IdFactura != null && c.IdFactura.IndexOf(cadena, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                   (c.IdCliente != null && c.IdCliente.IndexOf(cadena, 0, StringComparison.OrdinalIgnoreCase) != -1)
            );

            return filtro;
        }

        /// <summary>
        /// Calcula los totales de las facturas.
        /// </summary>
        private void CalcularTotales()
        {
            Total = 0;
            TotalContado = 0;
            TotalContraEntrega = 0;

            _totalFacturasGestionadas = 0;

            List<string> f = new List<string>();
            // A null list, as left by Limpiar, is reloaded from storage before totalling.
            if (ListaFacturas == null)
            {
                ListaFacturas = App.ModeloBlu.MPC.Cargar<Facturas>();
            }

            if (ListaFacturas != null)
            {
                _totalFacturasGestionadas = ListaFacturas.Count();
                foreach (Facturas item in ListaFacturas)
                {
                    // Only a FormaPago of "contado" in any letter case counts as cash; every other
                    // value adds to the cash-on-delivery total. Example: one invoice of 1000
                    // contado and one of 500 with another form give TotalContado 1000,
                    // TotalContraEntrega 500 and Total 1500.
                    if (item.FormaPago.ToLower() == "contado")
                    {
                        TotalContado = TotalContado + item.Total.Value;
                    }
                    else
                    {
                        TotalContraEntrega = TotalContraEntrega + item.Total.Value;
                    }

                    f.Add(item.IdFactura);
                    Total = Total + item.Total.Value;
                }
                // Replaced only when a list exists; otherwise the id array from the previous run
                // remains.
                _listaCodigos = f.ToArray();
            }
        }

        private int _totalFacturasGestionadas;
        private string[] _listaCodigos;

        public ObjetoCierre GetValoresTotales()
        {
            // Recomputes from the current ListaFacturas, so a filtered list yields filtered
            // figures.
            CalcularTotales();
            return new ObjetoCierre()
            {
                TotalPagosContado = TotalContado,
                TotalPagosContraEntrega = TotalContraEntrega,
                CantidadFacturasElaboradas = _totalFacturasGestionadas,
                LasFacturas = _listaCodigos
            };
        }

        public void Limpiar()
        {
            // Makes the next CalcularTotales reload from storage.
            ListaFacturas = null;
        }
    }
}
