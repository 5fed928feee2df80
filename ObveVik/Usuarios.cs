using SQLite;

namespace ObveVik
{
    public class Usuarios
    {
        [PrimaryKey]
        public string Login { get; set; }
        public string Password { get; set; }
        public string Nombre { get; set; }
        public string IdCiudad { get; set; }
        public string Roles { get; set; }

        /// <summary>
        /// Copia de los datos del usuario para guardar en BD local (sin los datos de la sesión).
        /// </summary>
        public Usuarios Copia()
        {
            return new Usuarios() { Login = Login, Password = Password, Nombre = Nombre, IdCiudad = IdCiudad, Roles = Roles };
        }
    }

    /// <summary>
    /// Copia on this type yields a plain Usuarios, so Serial and VersionApp are dropped from the
    /// copy.
    /// </summary>
    public class UsuarioSesion : Usuarios
    {
        public string Serial { get; set; }
        public string VersionApp { get; set; }
    }
}
