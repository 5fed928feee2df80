namespace ObveVik.Droid.WSObveVikPagos {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ActualizarFechaHoraCompletedEventHandler(object sender, ActualizarFechaHoraCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void AutenticarCompletedEventHandler(object sender, AutenticarCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetGeoreferenciacionCompletedEventHandler(object sender, GetGeoreferenciacionCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void RegistrarCierreCompletedEventHandler(object sender, RegistrarCierreCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void RegistrarClienteCompletedEventHandler(object sender, RegistrarClienteCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void RegistrarFacturaCompletedEventHandler(object sender, RegistrarFacturaCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarAcuerdosCompletedEventHandler(object sender, SolicitarAcuerdosCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarCiudadesCompletedEventHandler(object sender, SolicitarCiudadesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarClientesCompletedEventHandler(object sender, SolicitarClientesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarConsecutivosGuiaCompletedEventHandler(object sender, SolicitarConsecutivosGuiaCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarDescuentosCompletedEventHandler(object sender, SolicitarDescuentosCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarDestinatariosCompletedEventHandler(object sender, SolicitarDestinatariosCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarResolucionesFacturacionCompletedEventHandler(object sender, SolicitarResolucionesFacturacionCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarTablasCompletedEventHandler(object sender, SolicitarTablasCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SolicitarTarifasRutaCompletedEventHandler(object sender, SolicitarTarifasRutaCompletedEventArgs e);
}
