// Stand-in for Android views, the layout inflater and the support library's AppCompatActivity and Toolbar.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Views
{
    public class View
    {
        public View(Android.Content.Context context) { }
        public int Id { get; set; }
    }

    /// <summary>
    /// Infla un layout de Resources/layout/&lt;nombre&gt;.axml (copiado junto a la aplicación); los ids salen de la clase
    /// Resource de la aplicación, como los generó aapt.
    /// </summary>
    public static class LayoutInflater
    {
        static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        internal static View Inflar(Assembly aplicacion, int layoutId, Android.Content.Context contexto)
        {
            var recursos = aplicacion.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            var nombre = Constante(recursos?.GetNestedType("Layout"), layoutId);
            var ruta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "layout", nombre + ".axml");
            if (nombre == null || !File.Exists(ruta)) return null;
            var raiz = XDocument.Load(ruta).Root;
            var tipo = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.FullName.Equals(raiz.Name.LocalName, StringComparison.OrdinalIgnoreCase)) ?? typeof(View);
            var vista = (View)Activator.CreateInstance(tipo, contexto);
            var id = (string)raiz.Attribute(Android + "id");
            if (id != null)
            {
                var campo = recursos.GetNestedType("Id")?.GetField(id.Substring(id.IndexOf('/') + 1));
                if (campo != null) vista.Id = (int)campo.GetValue(null);
            }
            return vista;
        }

        static string Constante(Type tipo, int valor) =>
            tipo?.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == valor)?.Name;
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity { }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : Android.Views.View
    {
        public Toolbar(Android.Content.Context context) : base(context) { }

        public class NavigationClickEventArgs : EventArgs { }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        /// <summary>El usuario toca la flecha de regreso; devuelve false si nadie la escucha.</summary>
        public bool PerformNavigationClick()
        {
            var manejador = NavigationClick;
            if (manejador == null) return false;
            manejador(this, new NavigationClickEventArgs());
            return true;
        }
    }
}
