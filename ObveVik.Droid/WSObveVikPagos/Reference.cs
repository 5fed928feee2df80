namespace ObveVik.Droid.WSObveVikPagos {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EAcuerdo {
        
        private int idAcuerdoField;
        
        private string idClienteField;
        
        private System.Nullable<int> minimoDespachoValField;
        
        private System.Nullable<int> minimoDespachoKilField;
        
        private System.Nullable<int> minimoUnidadKilField;
        
        private System.Nullable<int> minimoPromedioKilField;
        
        private System.Nullable<int> valorPromUnidadField;
        
        private System.Nullable<int> kiloHastaField;
        
        private System.Nullable<int> valorKiloHastaField;
        
        private System.Nullable<int> kiloDesdeHastaField;
        
        private System.Nullable<int> valorKiloDesdeHastaField;
        
        private System.Nullable<int> kiloDesdeField;
        
        private System.Nullable<int> valorKiloDesdeField;
        
        private System.Nullable<decimal> tasaManejoField;
        
        private System.Nullable<int> cargoMinUnidadField;
        
        private System.Nullable<int> cargoMinDespachoField;
        
        private System.Nullable<int> factorField;
        
        private System.Nullable<int> minimoDespachoValNalField;
        
        private System.Nullable<int> minimoDespachoKilNalField;
        
        private System.Nullable<int> minimoUnidadKilNalField;
        
        private System.Nullable<int> minimoPromedioKilNalField;
        
        private System.Nullable<int> valorPromUnidadNalField;
        
        private System.Nullable<int> kiloHastaNalField;
        
        private System.Nullable<int> valorKiloHastaNalField;
        
        private System.Nullable<int> kiloDesdeHastaNalField;
        
        private System.Nullable<int> valorKiloDesdeHastaNalField;
        
        private System.Nullable<int> kiloDesdeNalField;
        
        private System.Nullable<int> valorKiloDesdeNalField;
        
        private System.Nullable<decimal> tasaManejoNalField;
        
        private System.Nullable<int> cargoMinUnidadNalField;
        
        private System.Nullable<int> cargoMinDespachoNalField;
        
        private System.Nullable<int> factorNalField;
        
        private System.Nullable<int> minimoDespachoValRegField;
        
        private System.Nullable<int> minimoDespachoKilRegField;
        
        private System.Nullable<int> minimoUnidadKilRegField;
        
        private System.Nullable<int> minimoPromedioKilRegField;
        
        private System.Nullable<int> valorPromUnidadRegField;
        
        private System.Nullable<int> kiloHastaRegField;
        
        private System.Nullable<int> valorKiloHastaRegField;
        
        private System.Nullable<int> kiloDesdeHastaRegField;
        
        private System.Nullable<int> valorKiloDesdeHastaRegField;
        
        private System.Nullable<int> kiloDesdeRegField;
        
        private System.Nullable<int> valorKiloDesdeRegField;
        
        private System.Nullable<decimal> tasaManejoRegField;
        
        private System.Nullable<int> cargoMinUnidadRegField;
        
        private System.Nullable<int> cargoMinDespachoRegField;
        
        private System.Nullable<int> factorRegField;
        
        private System.Nullable<int> descuentoFField;
        
        private System.Nullable<int> descuentoMField;
        
        private string listaPreciosField;

        public int IdAcuerdo {
            get {
                return this.idAcuerdoField;
            }
            set {
                this.idAcuerdoField = value;
            }
        }
        
        public string IdCliente {
            get {
                return this.idClienteField;
            }
            set {
                this.idClienteField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoDespachoVal {
            get {
                return this.minimoDespachoValField;
            }
            set {
                this.minimoDespachoValField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoDespachoKil {
            get {
                return this.minimoDespachoKilField;
            }
            set {
                this.minimoDespachoKilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoUnidadKil {
            get {
                return this.minimoUnidadKilField;
            }
            set {
                this.minimoUnidadKilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoPromedioKil {
            get {
                return this.minimoPromedioKilField;
            }
            set {
                this.minimoPromedioKilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorPromUnidad {
            get {
                return this.valorPromUnidadField;
            }
            set {
                this.valorPromUnidadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloHasta {
            get {
                return this.kiloHastaField;
            }
            set {
                this.kiloHastaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloHasta {
            get {
                return this.valorKiloHastaField;
            }
            set {
                this.valorKiloHastaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloDesdeHasta {
            get {
                return this.kiloDesdeHastaField;
            }
            set {
                this.kiloDesdeHastaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloDesdeHasta {
            get {
                return this.valorKiloDesdeHastaField;
            }
            set {
                this.valorKiloDesdeHastaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloDesde {
            get {
                return this.kiloDesdeField;
            }
            set {
                this.kiloDesdeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloDesde {
            get {
                return this.valorKiloDesdeField;
            }
            set {
                this.valorKiloDesdeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> TasaManejo {
            get {
                return this.tasaManejoField;
            }
            set {
                this.tasaManejoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CargoMinUnidad {
            get {
                return this.cargoMinUnidadField;
            }
            set {
                this.cargoMinUnidadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CargoMinDespacho {
            get {
                return this.cargoMinDespachoField;
            }
            set {
                this.cargoMinDespachoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> Factor {
            get {
                return this.factorField;
            }
            set {
                this.factorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoDespachoValNal {
            get {
                return this.minimoDespachoValNalField;
            }
            set {
                this.minimoDespachoValNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoDespachoKilNal {
            get {
                return this.minimoDespachoKilNalField;
            }
            set {
                this.minimoDespachoKilNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoUnidadKilNal {
            get {
                return this.minimoUnidadKilNalField;
            }
            set {
                this.minimoUnidadKilNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoPromedioKilNal {
            get {
                return this.minimoPromedioKilNalField;
            }
            set {
                this.minimoPromedioKilNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorPromUnidadNal {
            get {
                return this.valorPromUnidadNalField;
            }
            set {
                this.valorPromUnidadNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloHastaNal {
            get {
                return this.kiloHastaNalField;
            }
            set {
                this.kiloHastaNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloHastaNal {
            get {
                return this.valorKiloHastaNalField;
            }
            set {
                this.valorKiloHastaNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloDesdeHastaNal {
            get {
                return this.kiloDesdeHastaNalField;
            }
            set {
                this.kiloDesdeHastaNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloDesdeHastaNal {
            get {
                return this.valorKiloDesdeHastaNalField;
            }
            set {
                this.valorKiloDesdeHastaNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloDesdeNal {
            get {
                return this.kiloDesdeNalField;
            }
            set {
                this.kiloDesdeNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloDesdeNal {
            get {
                return this.valorKiloDesdeNalField;
            }
            set {
                this.valorKiloDesdeNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> TasaManejoNal {
            get {
                return this.tasaManejoNalField;
            }
            set {
                this.tasaManejoNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CargoMinUnidadNal {
            get {
                return this.cargoMinUnidadNalField;
            }
            set {
                this.cargoMinUnidadNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CargoMinDespachoNal {
            get {
                return this.cargoMinDespachoNalField;
            }
            set {
                this.cargoMinDespachoNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> FactorNal {
            get {
                return this.factorNalField;
            }
            set {
                this.factorNalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoDespachoValReg {
            get {
                return this.minimoDespachoValRegField;
            }
            set {
                this.minimoDespachoValRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoDespachoKilReg {
            get {
                return this.minimoDespachoKilRegField;
            }
            set {
                this.minimoDespachoKilRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoUnidadKilReg {
            get {
                return this.minimoUnidadKilRegField;
            }
            set {
                this.minimoUnidadKilRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MinimoPromedioKilReg {
            get {
                return this.minimoPromedioKilRegField;
            }
            set {
                this.minimoPromedioKilRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorPromUnidadReg {
            get {
                return this.valorPromUnidadRegField;
            }
            set {
                this.valorPromUnidadRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloHastaReg {
            get {
                return this.kiloHastaRegField;
            }
            set {
                this.kiloHastaRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloHastaReg {
            get {
                return this.valorKiloHastaRegField;
            }
            set {
                this.valorKiloHastaRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloDesdeHastaReg {
            get {
                return this.kiloDesdeHastaRegField;
            }
            set {
                this.kiloDesdeHastaRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloDesdeHastaReg {
            get {
                return this.valorKiloDesdeHastaRegField;
            }
            set {
                this.valorKiloDesdeHastaRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> KiloDesdeReg {
            get {
                return this.kiloDesdeRegField;
            }
            set {
                this.kiloDesdeRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ValorKiloDesdeReg {
            get {
                return this.valorKiloDesdeRegField;
            }
            set {
                this.valorKiloDesdeRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> TasaManejoReg {
            get {
                return this.tasaManejoRegField;
            }
            set {
                this.tasaManejoRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CargoMinUnidadReg {
            get {
                return this.cargoMinUnidadRegField;
            }
            set {
                this.cargoMinUnidadRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CargoMinDespachoReg {
            get {
                return this.cargoMinDespachoRegField;
            }
            set {
                this.cargoMinDespachoRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> FactorReg {
            get {
                return this.factorRegField;
            }
            set {
                this.factorRegField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> DescuentoF {
            get {
                return this.descuentoFField;
            }
            set {
                this.descuentoFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> DescuentoM {
            get {
                return this.descuentoMField;
            }
            set {
                this.descuentoMField = value;
            }
        }
        
        public string ListaPrecios {
            get {
                return this.listaPreciosField;
            }
            set {
                this.listaPreciosField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EClientes {
        
        private string idClienteField;
        
        private string razonSocialField;
        
        private string direccionField;
        
        private string telefonoField;
        
        private string celularField;
        
        private string contactoField;
        
        private string idCiudadField;
        
        private string obsField;
        
        private string identificacionField;
        
        private string idTipoCreditoField;
        
        private string[] productosField;
        
        private int smallBoxField;
        
        private string emailField;
        
        private bool habilitadoCarteraField;

        public string IdCliente {
            get {
                return this.idClienteField;
            }
            set {
                this.idClienteField = value;
            }
        }
        
        public string RazonSocial {
            get {
                return this.razonSocialField;
            }
            set {
                this.razonSocialField = value;
            }
        }
        
        public string Direccion {
            get {
                return this.direccionField;
            }
            set {
                this.direccionField = value;
            }
        }
        
        public string Telefono {
            get {
                return this.telefonoField;
            }
            set {
                this.telefonoField = value;
            }
        }
        
        public string Celular {
            get {
                return this.celularField;
            }
            set {
                this.celularField = value;
            }
        }
        
        public string Contacto {
            get {
                return this.contactoField;
            }
            set {
                this.contactoField = value;
            }
        }
        
        public string IdCiudad {
            get {
                return this.idCiudadField;
            }
            set {
                this.idCiudadField = value;
            }
        }
        
        public string Obs {
            get {
                return this.obsField;
            }
            set {
                this.obsField = value;
            }
        }
        
        public string Identificacion {
            get {
                return this.identificacionField;
            }
            set {
                this.identificacionField = value;
            }
        }
        
        public string IdTipoCredito {
            get {
                return this.idTipoCreditoField;
            }
            set {
                this.idTipoCreditoField = value;
            }
        }
        
        public string[] Productos {
            get {
                return this.productosField;
            }
            set {
                this.productosField = value;
            }
        }
        
        public int SmallBox {
            get {
                return this.smallBoxField;
            }
            set {
                this.smallBoxField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public bool HabilitadoCartera {
            get {
                return this.habilitadoCarteraField;
            }
            set {
                this.habilitadoCarteraField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EError {
        
        private int codigoField;
        
        private string descripcionField;
        
        private int facturaIdField;

        public int Codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }
        
        public string Descripcion {
            get {
                return this.descripcionField;
            }
            set {
                this.descripcionField = value;
            }
        }
        
        public int FacturaId {
            get {
                return this.facturaIdField;
            }
            set {
                this.facturaIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EUsuario {
        
        private string nombreField;
        
        private string apellidoField;
        
        private string emailField;
        
        private string rolesField;
        
        private string identifiacionField;
        
        private string codCiudadSurcursalField;

        public string Nombre {
            get {
                return this.nombreField;
            }
            set {
                this.nombreField = value;
            }
        }
        
        public string Apellido {
            get {
                return this.apellidoField;
            }
            set {
                this.apellidoField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public string Roles {
            get {
                return this.rolesField;
            }
            set {
                this.rolesField = value;
            }
        }
        
        public string Identifiacion {
            get {
                return this.identifiacionField;
            }
            set {
                this.identifiacionField = value;
            }
        }
        
        public string CodCiudadSurcursal {
            get {
                return this.codCiudadSurcursalField;
            }
            set {
                this.codCiudadSurcursalField = value;
            }
        }
    }
}
