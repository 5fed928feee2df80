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
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://tempuri.org/", IsNullable = false)]
    public partial class EEncabezado : System.Web.Services.Protocols.SoapHeader
    {
        private string usuarioField;

        private string claveField;

        private string terminalField;

        private string versionField;

        private System.Xml.XmlAttribute[] anyAttrField;

        public string Usuario
        {
            get
            {
                return usuarioField;
            }
            set
            {
                usuarioField = value;
            }
        }

        public string Clave
        {
            get
            {
                return claveField;
            }
            set
            {
                claveField = value;
            }
        }

        public string Terminal
        {
            get
            {
                return terminalField;
            }
            set
            {
                terminalField = value;
            }
        }

        public string Version
        {
            get
            {
                return versionField;
            }
            set
            {
                versionField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return anyAttrField;
            }
            set
            {
                anyAttrField = value;
            }
        }
    }
}
