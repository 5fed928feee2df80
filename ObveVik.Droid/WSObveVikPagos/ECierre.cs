using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;

namespace ObveVik.Droid.WSObveVikPagos
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class ECierre
    {
        private int cantidadFacturasElaboradasField;

        private int totalPagosContadoField;

        private int totalPagosContraEntregaField;

        private string[] facturasField;

        public int CantidadFacturasElaboradas
        {
            get
            {
                return cantidadFacturasElaboradasField;
            }
            set
            {
                cantidadFacturasElaboradasField = value;
            }
        }

        public int TotalPagosContado
        {
            get
            {
                return totalPagosContadoField;
            }
            set
            {
                totalPagosContadoField = value;
            }
        }

        public int TotalPagosContraEntrega
        {
            get
            {
                return totalPagosContraEntregaField;
            }
            set
            {
                totalPagosContraEntregaField = value;
            }
        }

        public string[] Facturas
        {
            get
            {
                return facturasField;
            }
            set
            {
                facturasField = value;
            }
        }
    }
}
