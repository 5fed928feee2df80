namespace ObveVik.Tests
{
    /// <summary>Los recorridos del usuario que varias pruebas repiten.</summary>
    static class Pasos
    {
        /// <summary>Desde el Menú: un envío de dos cajas de Distribuidora Andina a Medellín, de contado, hasta la Factura.</summary>
        public static string Liquidar(Sesion app, string formaPago = "Contado")
        {
            // Every value here feeds the totals FacturacionTests asserts, such as 151,920. "MED"
            // takes the first city match, and picDestinatarios 0 takes the first saved recipient.
            app.Hacer("tap LClientes", "item ClientesListView 0", "tab Paquetes",
                "pick sugerenciaContenido CALZADO", "type entValorDeclarado 100000", "pick TipodeUnidad CAJA",
                "type entAlto 30", "type entAncho 40", "type entLargo 50", "type entPeso 12", "type entCant 2", "tap +",
                "tab Destino", "type barraBusquedaCiudades MED", "item CiudadesListView 0", "pick picDestinatarios 0",
                "type entNit 71234567", "type txtEmail destino@correo.example",
                "tab Costos", "pick picFormaPago " + formaPago, "pick picModalidad Efectivo");
            return app.Hacer("tap Liquidar");
        }

        /// <summary>Desde Clientes: un cliente nuevo de Cali con esa identificación, hasta Guardar.</summary>
        public static string CrearCliente(Sesion app, string nit)
        {
            return app.Hacer("tap Nuevo Cliente", "type barraBusquedaCiudades CALI", "item CiudadesListView 0", "type entNit " + nit,
                "type entNombre Taller Sur", "type entContacto Luis", "type entDireccion Cr 5 # 6-7", "type entCelular 3001112233", "tap Guardar");
        }

        /// <summary>Configura la impresora vinculada desde el Menú y vuelve a él.</summary>
        public static void ConfigurarImpresora(Sesion app)
        {
            // Ends with back so callers are on the Menu again.
            app.Hacer("tap LTools", "pick picImpresoras ZEBRA-01", "tap Configurar impresora", "back");
        }
    }
}
