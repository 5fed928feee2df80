/*
 * UI-driven tests of the client list, client creation, offline queueing and partial sync. Each
 * test drives a Sesion with text commands through Hacer and asserts on the rendered Pantalla text,
 * while the class-wide ServicioWeb fixture records what the app sends. That fixture is shared by
 * every test in the class, so its records add up across tests. The offline test builds its own
 * ServicioWeb instances, so the one RegistrarCliente expected in the creation test comes only from
 * that test.
 */
using Xunit;

namespace ObveVik.Tests
{
    public class ClientesTests : IClassFixture<ServicioWeb>
    {
        readonly ServicioWeb _servicio;
        public ClientesTests(ServicioWeb servicio) { _servicio = servicio; }

        [Fact]
        public void ListaBuscaBloqueaPorCarteraYEligeParaUnaLiquidacion()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                app.Hacer("tap LClientes");
                Assert.Contains("Distribuidora Andina S.A.S.", app.Pantalla);
                Assert.Contains("Cliente Esporadico", app.Pantalla);
                Assert.DoesNotContain("Cliente Natural", app.Pantalla);
                app.Hacer("type barraBusqueda lago");
                // The lower-case query finds "Lago", and the missing "[1]" entry shows the search
                // leaves exactly one match, at index 0.
                Assert.Contains("[0] Comercial El Lago Ltda.", app.Pantalla);
                Assert.DoesNotContain("[1]", app.Pantalla);
                app.Hacer("item ClientesListView 0");
                // Choosing a client blocked by its portfolio raises an alert instead of opening a
                // liquidation; the next step dismisses it with Ok before picking another client.
                Assert.Contains("ALERT Aviso: La cuenta se encuentra suspendida por Cartera", app.Pantalla);
                app.Hacer("answer Ok", "type barraBusqueda Esporadico", "item ClientesListView 0");
                Assert.Contains("== Liquidación (Liquidacion) ==", app.Pantalla);
                // The bracketed tab is the selected one, so a new liquidation starts on Origen.
                Assert.Contains("Tabs: [Origen] | Paquetes | Destino | Costos", app.Pantalla);
                Assert.Contains("Label: Cliente Esporadico", app.Pantalla);
            }
        }

        [Fact]
        public void CreaUnClienteNuevoQueElServicioRegistraYDevuelve()
        {
            using (var otro = Sesion.Ingresada(_servicio))   // otro teléfono, con los clientes de antes
            using (var app = Sesion.Ingresada(_servicio))
            {
                app.Hacer("tap LClientes", "tap Nuevo Cliente");
                Assert.Contains("== Nuevo Cliente (NvoCliente) ==", app.Pantalla);
                app.Hacer("type entNit 1015000111", "tap Guardar");
                // With only the NIT filled in, saving is refused and the form stays open.
                Assert.Contains("Se debe completar toda la información antes de enviar", app.Pantalla);
                app.Hacer("type barraBusquedaCiudades MEDE", "item CiudadesListView 0", "type entNombre Ferretería Norte",
                    "type entContacto Ana Ruiz", "type entDireccion Cl 50 # 40-10", "type entTelefono 6044440000", "tap Guardar");
                Assert.Contains("== Clientes (ClientesView) ==", app.Pantalla);
                Assert.Contains("TOAST: Cliente creado correctamente.", app.Pantalla);
                Assert.Contains("Ferretería Norte", app.Pantalla);
                // El teléfono va como lo deja el límite de 7 caracteres de la pantalla.
                var registrado = Assert.Single(_servicio.Registrado("RegistrarCliente"));
                Assert.Contains("\"Identificacion\":\"1015000111\"", registrado);
                Assert.Contains("\"Telefono\":\"6044440\"", registrado);
                // El siguiente cliente pide otra vez la ciudad.
                app.Hacer("tap Nuevo Cliente", "type entNit 1015000333", "type entNombre Otro", "type entContacto Ana", "type entDireccion Cl 1",
                    "type entTelefono 6044440001", "tap Guardar");
                Assert.Contains("Se debe completar toda la información antes de enviar", app.Pantalla);
                app.Hacer("back");
                // Si el servicio lo rechaza, el otro teléfono no lo guarda.
                otro.Hacer("tap LClientes");
                // The second phone submits the identification the first one already registered;
                // the service rejects it and the form shows the rejection text.
                Pasos.CrearCliente(otro, "1015000111");
                Assert.Contains("Label: Ya existe un cliente con identificación 1015000111.", otro.Pantalla);
                otro.Hacer("tap Guardar");
                // Retrying the same rejected data gives the same message, and the form stays on
                // screen.
                Assert.Contains("Label: Ya existe un cliente con identificación 1015000111.", otro.Pantalla);

                app.Hacer("back", "tap LSincro", "tap Sincronizar todo");
                // The pattern [1-9][0-9]* demands at least one inserted row for each of the nine
                // tables, so an empty download of any table fails the test.
                foreach (var tabla in new[] { "Acuerdos", "Ciudades", "Clientes", "Descuentos", "OrigenDestino", "Tablas", "ResolucionFactura", "Destinatarios", "NumerosGuia" })
                    Assert.Matches("Se insertaron [1-9][0-9]* " + tabla, app.Pantalla);
                Assert.Contains("La sincronización terminó correctamente.", app.Pantalla);
                app.Hacer("back", "tap LClientes", "type barraBusqueda Norte");
                // After the full sync, the client created through the service appears in this
                // phone's list and opens a liquidation.
                Assert.Contains("[0] Ferretería Norte", app.Pantalla);
                app.Hacer("item ClientesListView 0");
                Assert.Contains("== Liquidación (Liquidacion) ==", app.Pantalla);
            }
        }

        [Fact]
        public void SinConexionElClienteQuedaEnColaYSeEnviaDesdeElCierre()
        {
            var dispositivo = Sesion.Terminal();
            int puerto;
            using (var servicio = new ServicioWeb())
            using (Sesion.Ingresada(servicio, dispositivo: dispositivo)) puerto = servicio.Puerto;
            using (var app = new Sesion(dispositivo))
            {
                // Login and client creation go ahead with no service listening.
                app.Hacer("type txtUsuario operador", "type txtClave 1234", "tap Ingresar", "tap LClientes");
                Pasos.CrearCliente(app, "1015000222");
                app.Hacer("back", "tap LCierre");
                // The unsent client waits in the pending queue, listed by its type name.
                Assert.Contains("Label: Transacciones Pendientes: 1", app.Pantalla);
                Assert.Contains("ObveVik.Clientes", app.Pantalla);
                // A new service on the same port is reachable again. Sending the pending items
                // empties the queue and produces exactly one registration.
                using (var servicio = new ServicioWeb(puerto))
                {
                    app.Hacer("tap Enviar pendientes");
                    Assert.Contains("Label: Transacciones Pendientes: 0", app.Pantalla);
                    Assert.Contains("\"Identificacion\":\"1015000222\"", Assert.Single(servicio.Registrado("RegistrarCliente")));
                }
            }
        }

        [Fact]
        public void SincronizaSoloLosDestinatarios()
        {
            using (var app = Sesion.Ingresada(_servicio))
            {
                app.Hacer("tap LSincro", "tap Sincronizar destinatarios");
                Assert.Contains("Iniciando sincronización de Destinatarios...", app.Pantalla);
                // Only the Destinatarios table is synchronized; the absence of Ciudades shows the
                // other tables were not touched.
                Assert.Contains("Se insertaron 2 Destinatarios", app.Pantalla);
                Assert.DoesNotContain("Ciudades", app.Pantalla);
            }
        }
    }
}
