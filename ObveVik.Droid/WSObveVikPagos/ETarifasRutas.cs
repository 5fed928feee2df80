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
    public partial class ETarifasRutas
    {
        private int idRutaField;

        private string idOrigenField;

        private string idDestinoField;

        private System.Nullable<int> tarifaActivaField;

        private System.Nullable<int> tarifaAntiguaField;

        private string tipoRutaField;

        private string restriccionField;

        private string ciudadDestinoField;

        public int IdRuta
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

        public string IdOrigen
        {
            get
            {
                return idOrigenField;
            }
            set
            {
                idOrigenField = value;
            }
        }

        public string IdDestino
        {
            get
            {
                return idDestinoField;
            }
            set
            {
                idDestinoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> TarifaActiva
        {
            get
            {
                return tarifaActivaField;
            }
            set
            {
                tarifaActivaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> TarifaAntigua
        {
            get
            {
                return tarifaAntiguaField;
            }
            set
            {
                tarifaAntiguaField = value;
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

        public string Restriccion
        {
            get
            {
                return restriccionField;
            }
            set
            {
                restriccionField = value;
            }
        }

        public string CiudadDestino
        {
            get
            {
                return ciudadDestinoField;
            }
            set
            {
                ciudadDestinoField = value;
            }
        }
    }
}
