namespace ObveVik
{
     /// <summary>
     /// Generic response envelope: the sign of Codigo tells success from error, and Datos carries
     /// any payload untyped.
     /// </summary>
     public class Respuesta{

        /// <summary>
        /// Código asociado con la respuesta, deben ser igual o mayor a 0 cuando es positiva, negativo cuando hay error
        /// </summary>
        public int Codigo { get; set;}
        /// <summary>
        /// Mensaje del proceso de error o aviso, para mostrar al usuario
        /// </summary>
        public string Error { get; set; }

        public string Mensaje { get; set; }

        /// <summary>
        /// Datos que retorna la respuesta utilizado para retornar listas de resultados
        /// </summary>
        public object Datos { get; set; }
    }
}
