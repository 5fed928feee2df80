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
    public partial class ETablas
    {
        private int indiceTablaField;

        private string idPropioField;

        private string descripcionField;

        private string campo1Field;

        private string campo2Field;

        private string campo3Field;

        private string campo4Field;

        public int IndiceTabla
        {
            get
            {
                return indiceTablaField;
            }
            set
            {
                indiceTablaField = value;
            }
        }

        public string IdPropio
        {
            get
            {
                return idPropioField;
            }
            set
            {
                idPropioField = value;
            }
        }

        public string Descripcion
        {
            get
            {
                return descripcionField;
            }
            set
            {
                descripcionField = value;
            }
        }

        public string Campo1
        {
            get
            {
                return campo1Field;
            }
            set
            {
                campo1Field = value;
            }
        }

        public string Campo2
        {
            get
            {
                return campo2Field;
            }
            set
            {
                campo2Field = value;
            }
        }

        public string Campo3
        {
            get
            {
                return campo3Field;
            }
            set
            {
                campo3Field = value;
            }
        }

        public string Campo4
        {
            get
            {
                return campo4Field;
            }
            set
            {
                campo4Field = value;
            }
        }
    }
}
