/*
 * Completes the Remitente page with one shared instance and a routine that loads the page's XAML
 * and copies each named element into a field of the same name. The fields are declared in the
 * other part of this partial class. Every lookup has to run after LoadFromXaml, because the names
 * exist only once the XAML tree is built. Each lookup states the control type its field expects.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObveVik.Interfaces;

namespace ObveVik
{
    public partial class Remitente : ContentPage
    {

        /// <summary>
        /// Created once, when the type is first used, so every navigation to this page shows the
        /// same object with whatever its fields and controls last held.
        /// </summary>
        public static readonly Remitente Instancia = new Remitente();
        private void __InitComponentRuntime()
        {
            // Builds the visual tree from the XAML tied to Remitente, which all the lookups below
            // depend on.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::ObveVik.Remitente));
            // Here and below, most lbl names pair with a txt or ent name that shares the rest of
            // the name, such as lblNit with txtNit.
            facElect = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "facElect");
            frmRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frmRemitente");
            lblTituloCliente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblTituloCliente");
            lblCliente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCliente");
            // CheckFE is a CheckBox from XLabs.Forms, not from Xamarin.Forms, so that library has
            // to be referenced for this lookup to compile.
            CheckFE = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::XLabs.Forms.Controls.CheckBox>(this, "CheckFE");
            txtCliente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "txtCliente");
            lblNit = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblNit");
            txtNit = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "txtNit");
            lblContacto = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblContacto");
            txtContacto = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "txtContacto");
            // btnVer is a Button, and the three lookups after it fetch a StackLayout, a SearchBar
            // and a ListView whose names all end in CiudadesOrigen.
            btnVer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnVer");
            LasCiudadesOrigen = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "LasCiudadesOrigen");
            barraBusquedaCiudadesOrigen = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.SearchBar>(this, "barraBusquedaCiudadesOrigen");
            CiudadesOrigenListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "CiudadesOrigenListView");
            lblDireccion = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblDireccion");
            txtDireccion = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "txtDireccion");
            lblTelefono = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblTelefono");
            txtTelefono = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "txtTelefono");
            lblCelular = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCelular");
            txtCelular = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "txtCelular");
            lblEmail = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblEmail");
            txtEmail = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "txtEmail");
            // This is the second Frame. The lookups after it pair Labels with Entry controls,
            // which accept typed input, unlike the txt Labels above.
            frmCorretaje = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frmCorretaje");
            lblRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblRemitente");
            lblNombreRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblNombreRemitente");
            entNombreRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "entNombreRemitente");
            lblCedulaRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCedulaRemitente");
            entCedulaRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "entCedulaRemitente");
            lblDireccionRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblDireccionRemitente");
            dirRem = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "dirRem");
            // Eight Buttons, btnCr through btnApto, are looked up between dirRem and
            // entTelefonoRemitente. Each one needs a XAML element with exactly the same name, case
            // included.
            btnCr = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnCr");
            btnCll = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnCll");
            btnGuion = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnGuion");
            btnNo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnNo");
            btnAv = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnAv");
            btnTr = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnTr");
            btnInt = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnInt");
            btnApto = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "btnApto");
            // The remaining pairs follow the same lbl and ent pattern as the fields above.
            lblTelefonoRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblTelefonoRemitente");
            entTelefonoRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "entTelefonoRemitente");
            lblEmailRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblEmailRemitente");
            entEmailRemitente = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "entEmailRemitente");
            // lblMensaje is fetched as a Frame, not a Label, despite its prefix, so its field has
            // to be typed Frame.
            lblMensaje = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "lblMensaje");
        }
    }
}
