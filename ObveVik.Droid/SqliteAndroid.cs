/*
 * Hands out one SQLite connection to a database file in the app's private files folder; it is
 * created on the first call and shared by every later caller.
 */
using System.IO;
using SQLite;

[assembly: Xamarin.Forms.Dependency(typeof(ObveVik.Droid.SqliteAndroid))]

namespace ObveVik.Droid
{
    public class SqliteAndroid : ISqlite
    {
        static SQLiteConnection _conexion;

        public SQLiteConnection GetConnection()
        {
            if (_conexion == null)
            {
                var ruta = Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, "ObveVik.db3");
                _conexion = new SQLiteConnection(ruta);
            }
            return _conexion;
        }
    }
}
