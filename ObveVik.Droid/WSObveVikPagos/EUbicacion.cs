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
    public partial class EUbicacion
    {
        private string direccionNormalizadaField;

        private double latitudField;

        private double longitudField;

        private string barrioField;

        private string zonaField;

        public string DireccionNormalizada
        {
            get
            {
                return direccionNormalizadaField;
            }
            set
            {
                direccionNormalizadaField = value;
            }
        }

        public double Latitud
        {
            get
            {
                return latitudField;
            }
            set
            {
                latitudField = value;
            }
        }

        public double Longitud
        {
            get
            {
                return longitudField;
            }
            set
            {
                longitudField = value;
            }
        }

        public string Barrio
        {
            get
            {
                return barrioField;
            }
            set
            {
                barrioField = value;
            }
        }

        public string Zona
        {
            get
            {
                return zonaField;
            }
            set
            {
                zonaField = value;
            }
        }
    }
}
