/*
 * Wraps one SQLite connection behind the generic IPersistencia operations: look up, list, count,
 * insert, update, delete and bulk load rows of the app's tables. Callers reach it through the
 * static Instancia, since the constructor is private. Each public method connects lazily: when the
 * connection field is still null it calls Conectar, which obtains the platform connection through
 * DependencyService and creates every table. Every database call then runs inside the single
 * static lock, so calls from different threads never use the connection at the same time. Errors
 * are mostly logged with Debug.WriteLine and reported through a Respuesta code of -1 or a
 * false/empty result.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SQLite;
using Xamarin.Forms;

#endregion

namespace ObveVik
{
  public class ConectorBD : IPersistencia
  {

    /// <summary>
    /// Static lock shared by all methods that touch the connection; it serializes every read and
    /// write on the one SQLite connection.
    /// </summary>
    private static readonly object bloqueo = new object ();

    /// <summary>
    /// Null until the first call that needs it; the null checks before each lock decide whether
    /// Conectar runs.
    /// </summary>
    private SQLiteConnection database;

    private ConectorBD ()
    {
    }

    /// <summary>
    /// Creates each table in order on the platform connection, so later queries find their tables;
    /// failures are logged and rethrown to the caller.
    /// </summary>
    private void Conectar ()
    {
      try 
      {
        database = DependencyService.Get<ISqlite> ().GetConnection ();
        database.CreateTable<Usuarios> ();
        database.CreateTable<Clientes> ();
        database.CreateTable<Acuerdos> ();
        database.CreateTable<Ciudades> ();
        database.CreateTable<Destinatarios> ();
        database.CreateTable<Descuentos> ();
        database.CreateTable<OrigenDestino> ();
        database.CreateTable<ResolucionFactura> ();
        database.CreateTable<Tablas> ();
        database.CreateTable<Paquetes> ();
        database.CreateTable<GestionPedido> ();
        database.CreateTable<NumerosGuia> ();
        database.CreateTable<AlmacenTransacciones> ();
        database.CreateTable<Facturas> ();
        database.CreateTable<ParametrosLiquidacion> ();
        database.CreateTable<Parametros> ();
      } 
      catch (Exception ex) 
      {
        Debug.WriteLine ("ERROR {0}", ex.Message);
        throw;
      }
    }

    /// <summary>
    /// Empties all sixteen tables under the lock; it fetches a new connection itself without
    /// creating tables, so a missing table throws, is logged, and the result keeps Codigo -1.
    /// </summary>
    public Respuesta BorrarTodo ()
    {
      var resultado = new Respuesta { Codigo = -1, Error = "Insersión  con errores" };
      try 
      {
        lock (bloqueo) 
        {
          // This also replaces the shared connection field, so later calls see a non-null
          // connection and skip Conectar.
          database = DependencyService.Get<ISqlite> ().GetConnection ();
          database.DeleteAll<Usuarios> ();
          database.DeleteAll<Clientes> ();
          database.DeleteAll<Acuerdos> ();
          database.DeleteAll<Ciudades> ();
          database.DeleteAll<Destinatarios> ();
          database.DeleteAll<Descuentos> ();
          database.DeleteAll<OrigenDestino> ();
          database.DeleteAll<ResolucionFactura> ();
          database.DeleteAll<Tablas> ();
          database.DeleteAll<Paquetes> ();
          database.DeleteAll<GestionPedido> ();
          database.DeleteAll<NumerosGuia> ();
          database.DeleteAll<AlmacenTransacciones> ();
          database.DeleteAll<Facturas> ();
          database.DeleteAll<ParametrosLiquidacion> ();
          database.DeleteAll<Parametros> ();
        }

        resultado.Codigo = 1;
        resultado.Error = "";
        resultado.Mensaje = "Fue borrada la BD.";

      } 
      catch (Exception ex) 
      {
        Debug.WriteLine ("ERROR {0}", ex.Message);
      }
      return resultado;
    }

    #region Abstracción de base de datos SQLite

    /// <summary>
    /// Looks a row up by its primary key through sqlite-net Find, which returns the type's default
    /// (null for classes) when no row matches.
    /// </summary>
    public T BuscarX<T> (object primaryKey) where T : new()
    {

      if (database == null) Conectar ();

      lock (bloqueo) 
      {
        return database.Find <T> (primaryKey);
      }
    }

    /// <summary>
    /// Returns true only when at least one row was deleted, so an already empty table yields false.
    /// </summary>
    public bool LimpiarX<Tipo> ()
    {
      if (database == null) Conectar ();
      lock (bloqueo) 
      {
        return (database.DeleteAll<Tipo> () > 0);
      }
    }

    /// <summary>
    /// Deletes by primary key; a failed delete is logged and reported as false, as is a key that
    /// matched no row.
    /// </summary>
    public bool BorrarX<T> (string idObjeto) where T : new()
    {
      if (database == null) Conectar ();

      lock (bloqueo) 
      {
        try 
        {
          return database.Delete<T> (idObjeto) > 0;

        }
        catch (Exception ex) 
        {
          Debug.WriteLine ("ERROR {0}", ex.Message);
          return false;

        }
      }
    }

    /// <summary>
    /// Reads the whole table into memory; an empty table gives an empty list.
    /// </summary>
    public List<T> Cargar<T> () where T : new()
    {

      if (database == null) Conectar ();

      lock (bloqueo) 
      {
        return database.Table<T> ().ToList ();        
      }
    }


    /// <summary>
    /// Inserts, or replaces the row with the same primary key; exceptions are not caught here, so
    /// the -1 defaults are only overwritten on success.
    /// </summary>
    public Respuesta InsertarX<T> (T objeto)
    {
      
      var resultado = new Respuesta { Codigo = -1, Error = "Insersión  con errores" };  

      if (database == null) Conectar ();
      lock (bloqueo) 
      {
        var n = database.InsertOrReplace (objeto);

        resultado.Codigo = 1;
        resultado.Error = "";
        resultado.Mensaje = string.Format ("Se insertó {0} {1}.", n, typeof (T).Name);
        return resultado;
      }
    }


    /// <summary>
    /// Updates the row matched by the object's primary key; n is the affected row count, 0 when no
    /// row matched.
    /// </summary>
    public Respuesta Actualizar<T> (T objeto)
    {

      var resultado = new Respuesta { Codigo = -1, Error = "Actualización  con errores" };  

      if (database == null) Conectar ();
      lock (bloqueo) 
      {
        var n = database.Update (objeto);

        resultado.Codigo = 1;
        resultado.Error = "";
        resultado.Mensaje = string.Format ("Se actualizó {0} {1}.", n, typeof (T).Name);
        return resultado;
      }
    }


    /// <summary>
    /// Plain insert, without replace, so a duplicate primary key makes Insert throw to the caller.
    /// </summary>
    public bool InsertarLigero <T> (T objeto)
    {
      
      if (database == null) Conectar ();      
      lock (bloqueo) 
      {
        return (database.Insert (objeto) > 0);
      }
    }

    /// <summary>
    /// Replaces the whole content of table T with the given objects in one transaction; if the
    /// delete or any insert throws, the transaction rolls back, the old rows remain, and the result
    /// keeps Codigo -1.
    /// </summary>
    public Respuesta InsertarBloque <T> (object[] objetos, int itemsXCiclo) where T : new()
    {
      var resultado = new Respuesta { Codigo = -1, Error = "Error en Insertar Bloque." };

      if (database == null) Conectar ();      
      lock (bloqueo) 
      { 
        try 
        {
          var n = 0;
          database.RunInTransaction (() => 
          {
            database.DeleteAll<T> ();
            // runInTransaction is false because the surrounding RunInTransaction already covers
            // these inserts.
            n = database.InsertAll (objetos, runInTransaction: false);
          });

          resultado.Codigo = 1;
          resultado.Error = "";
          resultado.Mensaje = "Se insertaron " + n + " " + typeof (T).Name;
        }
        catch (SQLiteException ex) { Debug.WriteLine (string.Format ("Error: " + ex.Message + " con " + typeof (T).Name)); }
        catch (Exception ex) { Debug.WriteLine (string.Format ("Error: " + ex.Message + " con " + typeof (T).Name)); }
        return resultado;  
      }

    }

    /// <summary>
    /// Buscar una tabla asociada a un objeto con atributos iguales a los pasados por parámetro
    /// </summary>
    /// <param name="atributo">Tabla2D [Nombre_Atributo, Valor_Atributo]</param>
    /// <returns></returns>
    public List<T> BuscarAtributos<T> (object[,] atributo) where T : new()
    {
      if (database == null) Conectar ();
      lock (bloqueo) 
      {
        var tipo = typeof (T);

        var registros = new List<T> ();

        string query = "";
        string concat = " WHERE ";
        var parametros = new List<object> ();

        try 
        {
          query = "SELECT * FROM " + tipo.Name + " ";

          // Length of an [n,2] array is 2n, so this visits each of the n name/value pairs; with no
          // pairs the query has no WHERE and returns every row.
          for (int i = 0; i < atributo.Length / 2; i++) 
          {
            // Column names are concatenated into the SQL while values go in as ? parameters; e.g.
            // {{"Ciudad","X"},{"Activo",1}} gives "... WHERE Ciudad = ? AND Activo = ?" with
            // parameters "X" and "1".
            query += concat + (string) atributo [i, 0] + " = ?";
            // Every value is sent as text, and null becomes the empty string.
            parametros.Add (atributo [i, 1] == null ? "" : atributo [i, 1].ToString ());

            if (concat == " WHERE ")        
              concat = " AND ";
          }

          try 
          {
            // A failing query is logged and the empty list is returned.
            registros = database.Query<T> (query, parametros.ToArray ()).ToList ();
          }
          catch (Exception ex2) 
          {
            Debug.WriteLine ("ERROR {0}", ex2.Message);
          }

        }
        catch (Exception ex) 
        {
          Debug.WriteLine ("ERROR {0}", ex.Message);
        }

        return registros; 
      }        
    }


    /// <summary>
    /// Insertar casteando de un objeto a otro.
    /// </summary>
    /// <typeparam name="T">Objeto de destino.</typeparam>
    /// <param name="objetosE">Datos de lista original.</param>
    /// <param name="itemsXCiclo">Cantidad de Ciclos.</param>
    /// <returns></returns>
    public Respuesta InsertarCast <T,M> (object[] objetosE, int itemsXCiclo) where T : new ()
    {
      if (database == null) Conectar ();

      var resultado = new Respuesta{ Codigo = -1, Error = "Insersión en bloque con errores" };

      int contador = 0;
      int registrosConErrores = 0;

      bool hayError = false;


      // With no objects, the method returns Codigo -1 and the default error without touching the
      // database.
      if (objetosE.Count () > 0)
      {
        var tipoDestino = typeof (T);

        // Column names come from the runtime type of the first object, so all objects are read
        // with that type's properties while rows go into the table named after T.
        var tipoHijo = objetosE[0].GetType();
        var propertiesHijo = tipoHijo.GetRuntimeProperties() as PropertyInfo[];

        string query = "";
        string cadena = "";
        try 
        {
          cadena = "INSERT INTO " + tipoDestino.Name + "(";
          var cantPropiedadesHijo = propertiesHijo.Count ();

          // Builds "INSERT INTO Destino(A , B) VALUES (" for properties A and B.
          for (int i = 0; i < cantPropiedadesHijo; i++)
          {
            if (i < cantPropiedadesHijo - 1)
              cadena += propertiesHijo [i].Name + " , ";
            else
              cadena += propertiesHijo [i].Name + ") VALUES (";
          }

          /// Desde un enumerable donde se recibe cualquier objeto que tenga propiedades, se recorre y guarda cada objeto en la BD.
          var cantItems = objetosE.Count ();
          for (int i = 0; i < cantItems; i++)
          { 
            query = cadena;

            for (int ip = 0; ip < cantPropiedadesHijo; ip++)
            {
              // A null property becomes the SQL literal null; other values are turned into
              // literals by SentenciaGetValue.
              if (propertiesHijo [ip].GetValue (objetosE [i], null) != null)
                query += SentenciaGetValue (objetosE [i], propertiesHijo [ip]);
              else
                query += "null";

              if (ip < cantPropiedadesHijo - 1)
                query += " , ";
              else
                query += ")";
            }

            // A failing statement only counts as an error and skips that row, while an exception
            // when reading a property ends the loop through the outer catch.
            try 
            {
              database.Query<T> (query);
              contador++;
            }
            catch (Exception ex2) 
            {
              hayError = true;
              registrosConErrores++;
              Debug.WriteLine ("ERROR {0}", ex2.Message);
            }
          }         
        }
        catch (Exception ex) 
        {
          hayError = true;
          Debug.WriteLine ("ERROR {0}", ex.Message);
        }
        finally
        {
          if (hayError)
          {
            resultado.Codigo = -1;
            // The message drops the first two characters of the table type's name.
            resultado.Datos = "Actualizados " + contador + " " + tipoDestino.Name.Substring(2,tipoDestino.Name.Length-2) + ". se presentaron (" + registrosConErrores + ") errores al guardar.";
          }
          else
          {
            resultado.Codigo = 1;
            resultado.Datos = "Actualizados " + contador + " "+ tipoDestino.Name.Substring(2,tipoDestino.Name.Length-2);
          }
        }       
      }     
      return resultado;
    }


    /// <summary>
    /// Turns one property value into a quoted SQL literal for InsertarCast, which only calls it for
    /// non-null values.
    /// </summary>
    private string SentenciaGetValue(object objeto,PropertyInfo propiedad)
    {
      string Valor = string.Empty;          
      var tipo = propiedad.PropertyType;
      var tipoString = tipo.FullName;

      // For Nullable types FullName looks like "System.Nullable`1[[System.Int32, ..."; cutting the
      // 19 characters of "System.Nullable`1[[" from the part before the first comma leaves
      // "System.Int32", so nullable and plain types share the cases below.
      if (tipo.FullName.Contains("System.Nullable`1"))
      {
        var par = tipo.FullName.Split(',');
        if (par.Count() > 0)
        {
          tipoString = par[0].Substring(19, par[0].Length - 19);
        }
      }

      // Puede no llegarse ningún valor en los Objetos y debe quedar Null el campo con el ir se insertar por esta razón su lectura
      // arrojaría una excepción y el proceso se detiene.
      if (propiedad.GetValue (objeto, null) == null)
      {
        Valor += " null ";
      }
     
      switch (tipoString)
      {
        case "System.Int32":	
          // Numbers are quoted and formatted with the invariant culture, so the decimal separator
          // is always a dot whatever the device culture.
          Valor += " '" + ((int)propiedad.GetValue (objeto, null)).ToString (CultureInfo.InvariantCulture) + "' ";	 
          break;								

        case "System.Int16":	
          Valor += " '" + ((short)propiedad.GetValue (objeto, null)).ToString (CultureInfo.InvariantCulture) + "' ";
          break;								
		
        case "System.DateTime":
          Valor += " '" + ((DateTime)propiedad.GetValue (objeto, null)).ToString (CultureInfo.InvariantCulture) + "' ";	  
          break;
		  
        case "System.Decimal":	
          Valor += " '" + ((decimal)propiedad.GetValue (objeto, null)).ToString (CultureInfo.InvariantCulture) + "' ";	
          break;		

        case "System.Boolean":	
          // Booleans are stored as '1' or '0'.
          Valor += " '" + (((bool)propiedad.GetValue(objeto, null)) ? 1 : 0) + "' ";
          break;								

        case "System.String":	
          // Single quotes are doubled to keep the literal valid.
          Valor += " '" + ((string)propiedad.GetValue (objeto, null) ?? string.Empty).Replace ("'", "''") + "' ";	

          // An empty string produces " '' " (4 characters) and is stored as null; a one-character
          // string " 'a' " has 5 and is kept.
          if (Valor.Length < 5)
          {
            Valor = " null ";
          }
          break;								

        case "System.Double":
          Valor += " '" + ((double)propiedad.GetValue (objeto, null)).ToString (CultureInfo.InvariantCulture) + "' ";	
          break;
		
        case "System.Single":
          Valor += " '" + ((float)propiedad.GetValue (objeto, null)).ToString (CultureInfo.InvariantCulture) + "' ";	
          break;								
		
        case "System.Guid":	
          // Guid.Empty is stored as null instead of the all-zero text.
          if ((Guid)propiedad.GetValue (objeto, null) != Guid.Empty)
          {
            Valor += " '" + propiedad.GetValue (objeto, null) + "' ";
          }
          else
          {
            Valor += " null ";
          }
          break;								
        case "System.String[]":	
          var cadenaArreglo = (String[])propiedad.GetValue (objeto, null);
          string unidos = string.Empty;
          // Each element is prefixed with "|", so {"a","b"} becomes "|a|b".
          foreach (string llave in cadenaArreglo)
          {
            unidos += "|" + llave;
          }

          Valor += " '" + unidos.Replace ("'", "''") + "' ";
          break;	
        case "System.Byte":	
          Valor += " '" + ((byte)propiedad.GetValue (objeto, null)).ToString (CultureInfo.InvariantCulture) + "' ";	
          break;		

        // Any type not listed, such as long, is written as null.
        default:
          Valor += " null ";
          break;	
      }

      return Valor;
    }

    /// <summary>
    /// Counts the rows of table T without loading them.
    /// </summary>
    public int CuantosHay<T> () where T : new()
    {
      if (database == null) Conectar ();

      lock (bloqueo) 
      {
        return database.Table<T> ().Count ();
      }
    }
    #endregion


    /// <summary>
    /// Created when the class is first used; only the connection inside it is opened lazily.
    /// </summary>
    public static ConectorBD Instancia = new ConectorBD ();
  }
}
