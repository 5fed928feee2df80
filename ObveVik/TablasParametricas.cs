/*
 * Loads the parametric lists the views use from local Tablas rows, each list chosen by
 * IndiceTabla, plus the city list sorted by name. SetPropiedadesEnvio reads single settings from
 * tables 2, 5 and 8. It updates FacturacionAlternativa on the root model and passes the company,
 * product code, country and tariff flag to the billing model. CargarTablas must run before the Get
 * methods, which return copies of the loaded lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace ObveVik
{
    public class TablasParametricas
    {
        public ObservableCollection<string> Encabezado { get; set; }
        public List<string> TiposUnidad { get; set; }
        public ObservableCollection<string> TiposObservacion { get; set; }
        public ObservableCollection<string> TiposAnexos { get; set; }
        public ObservableCollection<Ciudades> Ciudades { get; set; }
        readonly NumberFormatInfo _norma = new NumberFormatInfo() { NumberDecimalSeparator = "." };

        public void CargarTablas()
        {
            // Each call replaces the collections with new instances, so a view still bound to an
            // old collection keeps the old items. Table 1 feeds the units, 3 the observation
            // types, 4 the annexes and 6 the header; each item is a row's Descripcion, in the
            // order the store returns the rows.
            TiposUnidad = new List<string>();
            var listaUnidades = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 1 } });
            foreach (var item in listaUnidades)
            {
                TiposUnidad.Add(item.Descripcion);
            }

            TiposObservacion = new ObservableCollection<string>();
            var listaTiposObs = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 3 } });
            foreach (var item in listaTiposObs)
            {
                TiposObservacion.Add(item.Descripcion);
            }

            TiposAnexos = new ObservableCollection<string>();
            var listaTiposAnexos = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 4 } });
            foreach (var item in listaTiposAnexos)
            {
                TiposAnexos.Add(item.Descripcion);
            }

            Encabezado = new ObservableCollection<string>();
            var items = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 6 } });
            foreach (var item in items)
            {
                Encabezado.Add(item.Descripcion);
            }

            //Ciudades
            Ciudades  = new ObservableCollection<Ciudades>();
            var ciudadesort = App.ModeloBlu.MPC.Cargar<Ciudades>();
            // Cities with a null Nombre sort first; the rest compare with string.CompareTo, which
            // is culture-sensitive.
            ciudadesort.Sort((x, y) => {
                if (x.Nombre == null && y.Nombre == null) return 0;
                else if (x.Nombre == null)
                    return -1;
                else if (y.Nombre == null)
                    return 1;
                else
                    return x.Nombre.CompareTo(y.Nombre);
            });

            foreach (var item in ciudadesort)
            {
                Ciudades.Add(item);
            }
        }

        public void SetPropiedadesEnvio()
        {
            // Obtener de la Tabla "Propio" la Empresa y CodigoProducto
            string empresa = "";
            // Table 5 rows are looked up by IdPropio; a missing row leaves the value as an empty
            // string.
            var itemEmpresa = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 5 }, { "IdPropio", "Empresa" } });
            if (itemEmpresa.Count > 0)
            {
                empresa = itemEmpresa[0].Descripcion;
            }

            string codpro = "";
            var itemCodPro = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 5 }, { "IdPropio", "CodProducto" } });
            if (itemCodPro.Count > 0)
            {
                codpro = itemCodPro[0].Descripcion;
            }

            string codigoPais = ""; 
            var itemPais = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 5 }, { "IdPropio", "Pais" } });
            if (itemPais.Count > 0)
            {
                codigoPais = itemPais[0].Descripcion;
            }

            string preguntarTarifa = "";
            var itemPregunta = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 2 }, { "IdPropio", "Tarifa" } });
            if (itemPregunta.Count > 0)
            {
                // For the tariff row the value comes from Campo1, not from Descripcion.
                preguntarTarifa = itemPregunta[0].Campo1;
            }

            var itemParaUnidad = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 8 } });
            if(itemParaUnidad.Count > 0)
            {
                // Only the first row of table 8 is used. Convert.ToBoolean accepts "True" or
                // "False" in any letter case and throws FormatException on other text, which is
                // not caught here.
                App.ModeloBlu.FacturacionAlternativa = Convert.ToBoolean( itemParaUnidad[0].Descripcion);
            }

            App.ModeloBlu.ModeloFac.SetCamposEnvio(empresa, codpro, codigoPais, preguntarTarifa);
        }

        internal ObservableCollection<string> GetTiposUnidad()
        {
            // Requires CargarTablas first; a null TiposUnidad makes the ObservableCollection
            // constructor throw ArgumentNullException.
            return new ObservableCollection<string>(TiposUnidad);
        }

        internal ObservableCollection<string> GetEncabezado()
        {
            // An empty header is reloaded from table 6, but Encabezado must already be non-null,
            // so CargarTablas has to run first.
            if (Encabezado.Count == 0)
            {
                Encabezado = new ObservableCollection<string>();
                var itemsEncabezado = App.ModeloBlu.MPC.BuscarAtributos<Tablas>(new object[,] { { "IndiceTabla", 6 } });
                foreach (var item in itemsEncabezado)
                {
                    Encabezado.Add(item.Descripcion);
                }
            }
            // Returns a copy, so callers that change it do not touch the cached list.
            return new ObservableCollection<string>(Encabezado);
        }
    }
}
