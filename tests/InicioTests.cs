/*
 * Checks that the app, started in a new device folder, opens on the Login screen with a 15-digit
 * device ID and the version label. It also checks that Login still appears within a minute when
 * the device's sdk file holds 22 or 33.
 */
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace ObveVik.Tests
{
    public class InicioTests
    {
        [Fact]
        public void ArrancaEnLoginConIdDelDispositivoYVersion()
        {
            using (var app = new Sesion())
            {
                Assert.Contains("== Login (Login) ==", app.Pantalla);
                Assert.Matches(@"Label: ID: \d{15}", app.Pantalla);
                Assert.Contains("Label: Versión: 1.2.2", app.Pantalla);
            }
        }

        [Theory]
        [InlineData(22)]   // sin permisos en tiempo de ejecución
        [InlineData(33)]   // nunca concede escribir en el almacenamiento
        public async Task ArrancaEnLoginEnAndroid5YEnAndroid13(int sdk)
        {
            var dispositivo = Sesion.NuevoDispositivo();
            File.WriteAllText(Path.Combine(dispositivo, "sdk"), sdk.ToString());
            // The Sesion constructor blocks until the first prompt, so it runs on a task that
            // WhenAny races against a 60-second delay.
            var inicio = Task.Run(() => new Sesion(dispositivo));
            Assert.True(await Task.WhenAny(inicio, Task.Delay(60000)) == inicio, "la aplicación no terminó de arrancar");
            using (var app = await inicio) Assert.Contains("== Login (Login) ==", app.Pantalla);
        }
    }
}
