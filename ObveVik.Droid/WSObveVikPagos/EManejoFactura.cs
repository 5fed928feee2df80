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
    public partial class EManejoFactura
    {
        private int indiceResolucionField;

        private string prefijoField;

        private int numeroFacturaProximaField;

        private int limiteNumeroFacturaField;

        private string resolucionField;

        private string terminalField;

        private bool activoField;

        public int IndiceResolucion
        {
            get
            {
                return indiceResolucionField;
            }
            set
            {
                indiceResolucionField = value;
            }
        }

        public string Prefijo
        {
            get
            {
                return prefijoField;
            }
            set
            {
                prefijoField = value;
            }
        }

        public int NumeroFacturaProxima
        {
            get
            {
                return numeroFacturaProximaField;
            }
            set
            {
                numeroFacturaProximaField = value;
            }
        }

        public int LimiteNumeroFactura
        {
            get
            {
                return limiteNumeroFacturaField;
            }
            set
            {
                limiteNumeroFacturaField = value;
            }
        }

        public string Resolucion
        {
            get
            {
                return resolucionField;
            }
            set
            {
                resolucionField = value;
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

        public bool Activo
        {
            get
            {
                return activoField;
            }
            set
            {
                activoField = value;
            }
        }
    }
}
