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
    public partial class ECiudades
    {
        private string idCiudadField;

        private string nombreField;

        private string departamentoField;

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

        public string Departamento
        {
            get
            {
                return departamentoField;
            }
            set
            {
                departamentoField = value;
            }
        }
    }
}
