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
    public partial class EDescuentos
    {
        private int idDescuentoField;

        private System.Nullable<int> idRutaField;

        private System.Nullable<int> idAcuerdoField;

        private string tipoRutaField;

        private System.Nullable<decimal> descuentoField;

        public int IdDescuento
        {
            get
            {
                return idDescuentoField;
            }
            set
            {
                idDescuentoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdRuta
        {
            get
            {
                return idRutaField;
            }
            set
            {
                idRutaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdAcuerdo
        {
            get
            {
                return idAcuerdoField;
            }
            set
            {
                idAcuerdoField = value;
            }
        }

        public string TipoRuta
        {
            get
            {
                return tipoRutaField;
            }
            set
            {
                tipoRutaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> Descuento
        {
            get
            {
                return descuentoField;
            }
            set
            {
                descuentoField = value;
            }
        }
    }
}
