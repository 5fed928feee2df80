using System.Collections.Generic;

namespace ObveVik
{
	/// <summary>
	/// Type-keyed database contract. The new() constraint requires T to have a public parameterless
	/// constructor so implementations can instantiate it. InsertarX, Actualizar and InsertarLigero
	/// do not carry that constraint.
	/// </summary>
	public interface IPersistencia
	{
		/// <summary>
		/// Busque un objeto de tipo T en la BD
		/// </summary>
		/// <returns>Objeto encontrado.</returns>
		/// <param name="primaryKey">Texto o Entero que indica el Id.</param>
		/// <param name="T">Validar que el tipo sea soportado.</param>
		T BuscarX<T> (object primaryKey) where T:new();

		/// <summary>
		/// Limpia toda la tabla
		/// </summary>
		/// <returns><c>true</c>, if successfully clearing, <c>false</c> otherwise.</returns>
		/// <param name="T">Validar que el tipo sea soportado.</param>
		bool LimpiarX <T> ();


        /// <summary>
        /// Takes no type parameter, unlike the other deletions, and reports its outcome through a
        /// Respuesta rather than a bool.
        /// </summary>
        Respuesta BorrarTodo();

		/// <summary>
		/// Borrar un elemento de tipo T de la BD que tenga el id = idobjeto
		/// </summary>
		/// <returns><c>true</c>, if successfully deletin, <c>false</c> otherwise.</returns>
		/// <param name="idObjeto">Id objeto a borrar</param>
		/// <param name="T">Validar que el tipo sea soportado.</param>
		bool BorrarX <T> (string idObjeto) where T:new();

		/// <summary>
		/// Cargar objetos de tipo T desde la BD 
		/// </summary>
		/// <returns>lista cargada</returns>
		/// <param name="T">Validar que el tipo sea soportado.</param>
		List<T> Cargar<T> () where T:new();

		/// <summary>
		/// Insertar el objeto T en la BD
		/// </summary>
		/// <param name="objeto">Objeto.</param>
		/// <param name="T">Validar que el tipo sea soportado.</param>
		Respuesta InsertarX <T> (T objeto);

        /// <summary>
        /// Actualizar el objeto T en la BD
        /// </summary>
        /// <param name="objeto">Objeto.</param>
        /// <param name="T">Validar que el tipo sea soportado.</param>
        Respuesta Actualizar<T>(T objeto);

		/// <summary>
		/// Insertar en la BD cualquier dato del que se sospecha que su tipo es T
		/// </summary>
		/// <param name="objeto">Objeto .</param>
		/// <param name="T">Validar que el tipo sea soportado.</param>
		bool InsertarLigero <T> (T objeto);

		/// <summary>
		/// Insertar en bloque los objetos indicados 
		/// </summary>
		/// <param name="objetos">Objetos.</param>
		/// <param name="itemsXCiclo">iInidca el tamaño del bloqueo</param>
		/// <param name="T">Validar que el tipo sea soportado.</param>
		Respuesta InsertarBloque <T> (object[] objetos, int itemsXCiclo) where T : new();

		/// <summary>
		/// Buscars the atributos.
		/// </summary>
		/// <returns>The atributos.</returns>
		/// <param name="atributo">Atributo.</param>
		List<T> BuscarAtributos<T> (object[,] atributo)where T:new();

		/// <summary>
		/// Cuantoses the hay.
		/// </summary>
		/// <returns>The hay.</returns>
		int CuantosHay <T>() where T:new();

	}
}
