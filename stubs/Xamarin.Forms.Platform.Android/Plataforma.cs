// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init, FormsAppCompatActivity and the AppCompat NavigationPageRenderer.
using System;
using System.Linq;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        [Obsolete("Context está obsoleto")]
        public static Android.Content.Context Context { get; private set; }

        /// <summary>
        /// Init only keeps the activity as Context; the real Forms.Init also sets up the platform
        /// services and device information, which this stub skips.
        /// </summary>
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { Context = activity; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        /// <summary>El elemento de Xamarin.Forms (handler) y el renderer que lo muestra (target).</summary>
        public ExportRendererAttribute(Type handler, Type target) { HandlerType = handler; TargetType = target; }
        public Type HandlerType { get; }
        public Type TargetType { get; }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        internal static FormsAppCompatActivity Actual { get; private set; }
        internal global::Android.Support.V7.Widget.Toolbar Barra { get; private set; }
        internal AppCompat.NavigationPageRenderer Renderer { get; private set; }
        internal Application Aplicacion { get; private set; }

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState) { Actual = this; }

        /// <summary>Muestra la aplicación: infla la barra, crea el renderer exportado para su página principal y la hace aparecer.</summary>
        protected void LoadApplication(Application application)
        {
            Aplicacion = application;
            Barra = Inflar(ToolbarResource) as global::Android.Support.V7.Widget.Toolbar;
            Inflar(TabLayoutResource);
            if (application.MainPage is NavigationPage navegacion)
            {
                var tipo = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => a.GetCustomAttributes(typeof(ExportRendererAttribute), false).Cast<ExportRendererAttribute>())
                    .Where(r => r.HandlerType.IsAssignableFrom(navegacion.GetType()))
                    .OrderByDescending(r => Profundidad(r.HandlerType)).Select(r => r.TargetType).FirstOrDefault() ?? typeof(AppCompat.NavigationPageRenderer);
                Renderer = (AppCompat.NavigationPageRenderer)Activator.CreateInstance(tipo);
                Renderer.Element = navegacion;
                navegacion.Navego += (s, e) => Renderer.Disponer();
                Renderer.Disponer();
            }
            application.Iniciar();
        }

        static int Profundidad(Type t) { int n = 0; for (; t != null; t = t.BaseType) n++; return n; }

        /// <summary>La flecha de regreso de la barra.</summary>
        internal void Regresar()
        {
            if (Barra == null || !Barra.PerformNavigationClick())
                if (!(Aplicacion.MainPage?.SendBackButtonPressed() ?? false)) Finish();
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer
    {
        [Obsolete("Use NavigationPageRenderer(Context)")]
        public NavigationPageRenderer() { Context = Forms.Context; }

        public global::Android.Content.Context Context { get; }
        public NavigationPage Element { get; internal set; }

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }

        /// <summary>
        /// Layout runs only when called here, always with changed true and a fixed 0, 0, 1080, 1920
        /// box, not the real bounds of the view as on Android.
        /// </summary>
        internal void Disponer() => OnLayout(true, 0, 0, 1080, 1920);
    }
}
