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
    }
}
