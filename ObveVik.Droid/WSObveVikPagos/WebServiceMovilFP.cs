namespace ObveVik.Droid.WSObveVikPagos {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WebServiceMovilFPSoap", Namespace="http://tempuri.org/")]
    public partial class WebServiceMovilFP : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private EEncabezado eEncabezadoValueField;

        public EEncabezado EEncabezadoValue {
            get {
                return this.eEncabezadoValueField;
            }
            set {
                this.eEncabezadoValueField = value;
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Autenticar", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError Autenticar(ref EUsuario usuario) {
            object[] results = this.Invoke("Autenticar", new object[] {usuario});
            usuario = ((EUsuario)(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarAcuerdos", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarAcuerdos(ref EAcuerdo[] acuerdos) {
            object[] results = this.Invoke("SolicitarAcuerdos", new object[] {acuerdos});
            acuerdos = ((EAcuerdo[])(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarCiudades", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarCiudades(ref ECiudades[] ciudades) {
            object[] results = this.Invoke("SolicitarCiudades", new object[] {ciudades});
            ciudades = ((ECiudades[])(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarClientes", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarClientes(ref EClientes[] clientes) {
            object[] results = this.Invoke("SolicitarClientes", new object[] {clientes});
            clientes = ((EClientes[])(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarDescuentos", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarDescuentos(ref EDescuentos[] descuentos) {
            object[] results = this.Invoke("SolicitarDescuentos", new object[] {descuentos});
            descuentos = ((EDescuentos[])(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarDestinatarios", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarDestinatarios(ref EDestinatario[] destinatarios) {
            object[] results = this.Invoke("SolicitarDestinatarios", new object[] {destinatarios});
            destinatarios = ((EDestinatario[])(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarTablas", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarTablas(ref ETablas[] tablas) {
            object[] results = this.Invoke("SolicitarTablas", new object[] {tablas});
            tablas = ((ETablas[])(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarTarifasRuta", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarTarifasRuta(ref ETarifasRutas[] tarifas) {
            object[] results = this.Invoke("SolicitarTarifasRuta", new object[] {tarifas});
            tarifas = ((ETarifasRutas[])(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarResolucionesFacturacion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarResolucionesFacturacion(ref EManejoFactura[] resoluciones) {
            object[] results = this.Invoke("SolicitarResolucionesFacturacion", new object[] {resoluciones});
            resoluciones = ((EManejoFactura[])(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SolicitarConsecutivosGuia", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError SolicitarConsecutivosGuia(ref EManejoGuia guia) {
            object[] results = this.Invoke("SolicitarConsecutivosGuia", new object[] {guia});
            guia = ((EManejoGuia)(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGeoreferenciacion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError GetGeoreferenciacion(string idDestino, string direccion, ref EUbicacion ubicacion) {
            object[] results = this.Invoke("GetGeoreferenciacion", new object[] {idDestino, direccion, ubicacion});
            ubicacion = ((EUbicacion)(results[1]));
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RegistrarCliente", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError RegistrarCliente(EClientes[] clientes) {
            object[] results = this.Invoke("RegistrarCliente", new object[] {clientes});
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RegistrarFactura", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError RegistrarFactura(EFacturas factura) {
            object[] results = this.Invoke("RegistrarFactura", new object[] {factura});
            return ((EError)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EEncabezadoValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RegistrarCierre", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EError RegistrarCierre(ECierre cierre) {
            object[] results = this.Invoke("RegistrarCierre", new object[] {cierre});
            return ((EError)(results[0]));
        }
    }

    public partial class ActualizarFechaHoraCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal ActualizarFechaHoraCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class AutenticarCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal AutenticarCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class GetGeoreferenciacionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetGeoreferenciacionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class RegistrarCierreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal RegistrarCierreCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class RegistrarClienteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal RegistrarClienteCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class RegistrarFacturaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal RegistrarFacturaCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarAcuerdosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarAcuerdosCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarCiudadesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarCiudadesCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarClientesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarClientesCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarConsecutivosGuiaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarConsecutivosGuiaCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarDescuentosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarDescuentosCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarDestinatariosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarDestinatariosCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarResolucionesFacturacionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarResolucionesFacturacionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarTablasCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarTablasCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public partial class SolicitarTarifasRutaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SolicitarTarifasRutaCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
