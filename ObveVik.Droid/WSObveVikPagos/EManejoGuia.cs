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
    public partial class EManejoGuia
    {
        private int indiceField;

        private int numeroGuiaProximaField;

        private int limiteNumeroGuiaField;

        private string terminalField;

        private bool activoField;

        private string prefijoGuiaField;

        public int Indice
        {
            get
            {
                return indiceField;
            }
            set
            {
                indiceField = value;
            }
        }

        public int NumeroGuiaProxima
        {
            get
            {
                return numeroGuiaProximaField;
            }
            set
            {
                numeroGuiaProximaField = value;
            }
        }

        public int LimiteNumeroGuia
        {
            get
            {
                return limiteNumeroGuiaField;
            }
            set
            {
                limiteNumeroGuiaField = value;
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

        public string PrefijoGuia
        {
            get
            {
                return prefijoGuiaField;
            }
            set
            {
                prefijoGuiaField = value;
            }
        }
    }
}
