/*
 * Drives the Login screen against one ServicioWeb process shared by the class. It covers saving
 * the service URL and keeping it across restarts of the same device folder, login checked by the
 * service, and the validation messages. It also covers the menu shown for each role and offline
 * login with the user kept from an earlier session.
 */
using Xunit;

namespace ObveVik.Tests
{
    public class LoginTests : IClassFixture<ServicioWeb>
    {
        readonly ServicioWeb _servicio;
        public LoginTests(ServicioWeb servicio) { _servicio = servicio; }

        [Fact]
        public void LaUrlGuardadaEnElLoginSeUsaYSobreviveAlReinicio()
        {
            // Both Sesion instances below use this one folder, so the second acts as a restart of
            // the same phone.
            var dispositivo = Sesion.Terminal();
            using (var app = new Sesion(dispositivo))
            {
                // Until a URL is saved, the screen offers only the URL entry and not the user
                // fields.
                Assert.Contains("Entry txtUrl", app.Pantalla);
                Assert.DoesNotContain("Entry txtUsuario", app.Pantalla);
                app.Hacer("type txtUrl " + _servicio.Url, "tap Guardar Url");
                Assert.Contains("TOAST: Se ha configurado la URL Correctamente", app.Pantalla);
                Assert.DoesNotContain("Entry txtUrl", app.Pantalla);
            }
            using (var app = new Sesion(dispositivo))
            {
                Assert.DoesNotContain("Entry txtUrl", app.Pantalla);
                // El administrador nunca entró en este teléfono: sólo el servicio lo conoce.
                app.Hacer("type txtUsuario admin", "type txtClave 4321", "tap Ingresar");
                Assert.Contains("== Menú (Menu) ==", app.Pantalla);
            }
        }

        [Fact]
        public void RechazaClaveErradaYCamposVacios()
        {
            using (var app = new Sesion(Sesion.Terminal()))
            {
                // Ingresar is tapped while user and password are still empty.
                app.Hacer("type txtUrl " + _servicio.Url, "tap Guardar Url", "tap Ingresar");
                Assert.Contains("Label: Debe completar los datos para ingreso", app.Pantalla);
                app.Hacer("type txtUsuario operador", "type txtClave 9999", "tap Ingresar");
                Assert.Contains("Label: Usuario o clave incorrectos.", app.Pantalla);
                Assert.Contains("== Login (Login) ==", app.Pantalla);
            }
        }

        [Fact]
        public void ElMenuDependeDelRol()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                Assert.Contains("Label: CLIENTES", app.Pantalla);
                Assert.Contains("Label: SINCRONIZAR", app.Pantalla);
                Assert.Contains("Label: RESUMEN REMISIONES", app.Pantalla);
            }
            // The admin menu has no clients option and shows the closing and tools images instead.
            using (var app = Sesion.Ingresada(_servicio, "admin", "4321"))
            {
                Assert.DoesNotContain("CLIENTES", app.Pantalla);
                Assert.Contains("Image L1Cierre", app.Pantalla);
                Assert.Contains("Image L1Tools", app.Pantalla);
            }
        }

        [Fact]
        public void SinConexionIngresaConElUsuarioGuardado()
        {
            var dispositivo = Sesion.Terminal();
            // A private service is used here so it can be shut down: the first session logs in
            // once and quits, then the service process is killed before the restart below.
            using (var servicio = new ServicioWeb())
            using (Sesion.Ingresada(servicio, dispositivo: dispositivo)) { }
            using (var app = new Sesion(dispositivo))
            {
                app.Hacer("type txtUsuario operador", "type txtClave 1234", "tap Ingresar");
                Assert.Contains("== Menú (Menu) ==", app.Pantalla);
            }
        }
    }
}
