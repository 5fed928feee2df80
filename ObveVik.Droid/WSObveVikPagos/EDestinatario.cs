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
    public partial class EDestinatario
    {
        private string idClienteField;

        private string nombreField;

        private string direccionField;

        private string telefonoField;

        private string celularField;

        private string idCiudadField;

        public string IdCliente
        {
            get
            {
                return idClienteField;
            }
            set
            {
                idClienteField = value;
            }
        }

        public string Nombre
        {
            get
            {
                return nombreField;
            }
            set
            {
                nombreField = value;
            }
        }

        public string Direccion
        {
            get
            {
                return direccionField;
            }
            set
            {
                direccionField = value;
            }
        }

        public string Telefono
        {
            get
            {
                return telefonoField;
            }
            set
            {
                telefonoField = value;
            }
        }

        public string Celular
        {
            get
            {
                return celularField;
            }
            set
            {
                celularField = value;
            }
        }

        public string IdCiudad
        {
            get
            {
                return idCiudadField;
            }
            set
            {
                idCiudadField = value;
            }
        }
    }
}
