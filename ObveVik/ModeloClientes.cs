/*
 * Holds the selected client and its origin city, and creates new clients through the persistence
 * and communications module. SetCliente also hands the client to the liquidation model and asks it
 * to load its content.
 */
using System;

namespace ObveVik
{
    public class ModeloClientes
    {
        public Clientes ClienteSeleccionado { get; private set; }
        public Ciudades CiudadOrigen { get; private set; }

        public Respuesta CrearCliente(Clientes cli)
        {
            Respuesta res = new Respuesta() { Codigo = -1, Mensaje = "", Error = "Ejecución de método CrearCliente con errores." };
            try
            {
                // Duplicates are detected only by Identificacion; any match stops creation with an
                // error, and nothing is saved.
                var existentes = App.ModeloBlu.MPC.BuscarAtributos<Clientes>(new object[,] { { "Identificacion", cli.Identificacion } });
                if (existentes.Count == 0)
                {
                    // The new id and the Creado flag are set before GuardarEnviar, which saves
                    // locally and then sends or queues; on failure its own response is returned
                    // unchanged.
                    cli.IdCliente = GeneradorNumRaiz.GenIdCliente();
                    cli.Creado = true;
                    res = App.ModeloBlu.MPC.GuardarEnviar(cli);
                    if (res.Codigo > 0)
                    {
                        res.Mensaje = "Cliente creado correctamente.";
                        res.Error = string.Empty;                        
                    }
                }
                else
                {
                    res.Error = "Ya existe un cliente con ese número de identificación.";
                }
            }
            catch (Exception ex)
            {
                res.Error = "No se pudo crear el cliente." + ex?.ToString();
            }
            return res;
        }

        internal bool HayClienteActual()
        {
            if(ClienteSeleccionado != null)
            {
                // A selected client whose IdCliente is "111" counts as no current client.
                return ClienteSeleccionado.IdCliente != "111";
            }
            return false;
        }

        public void SetCliente(Clientes cli)
        {
            // Assigned before the city lookup, so the selection holds even if that lookup throws.
            ClienteSeleccionado = cli;

            // colocar la ciudad de origen en un objeto aparte
            try
            {
                string idSubciudad = cli.IdCiudad;

                // Adds one leading zero to ids shorter than five characters: "5001" becomes
                // "05001", while "501" becomes only "0501".
                if (cli.IdCiudad.Length < 5) idSubciudad = "0" + cli.IdCiudad;
                var res = App.ModeloBlu.MPC.BuscarAtributos<Ciudades>(new object[,] { { "IdCiudad", idSubciudad } });
                if (res.Count > 0)
                {
                    // When no city matches, CiudadOrigen keeps its previous value.
                    CiudadOrigen = res[0];
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error> en SetCliente: " + ex.Message);
            }
            // Runs after the city step whether that step succeeded or not.
            App.ModeloBlu.Liquidador.SetCliente(cli);
            App.ModeloBlu.Liquidador.GetContenido();
        }

        internal void LimpiarValores()
        {
            ClienteSeleccionado = null;
            CiudadOrigen = null;
        }
    }
}
