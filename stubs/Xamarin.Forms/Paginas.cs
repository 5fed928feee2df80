// Stand-in for Xamarin.Forms: Application, pages, navigation and alerts (only the members ObveVik calls).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>Una alerta u hoja de acciones abierta, que espera la respuesta del usuario.</summary>
    public sealed class Alerta
    {
        internal Alerta(string titulo, string mensaje, string[] botones, bool esHoja, Action<string> responder)
        { Titulo = titulo; Mensaje = mensaje; Botones = botones; EsHoja = esHoja; _responder = responder; }

        readonly Action<string> _responder;
        public string Titulo { get; }
        public string Mensaje { get; }
        public string[] Botones { get; }
        public bool EsHoja { get; }

        public static readonly List<Alerta> Abiertas = new List<Alerta>();

        public void Responder(string boton)
        {
            lock (Abiertas) Abiertas.Remove(this);
            _responder(boton);
        }

        internal static void Abrir(Alerta a) { lock (Abiertas) Abiertas.Add(a); }
    }

    /// <summary>
    /// This has only three members. The INavigation in Xamarin.Forms also covers modal pages,
    /// PopToRootAsync and the navigation stack.
    /// </summary>
    public interface INavigation
    {
        Task PushAsync(Page page);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(Page));
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        internal bool Visible;

        public INavigation Navigation
        {
            get
            {
                // This returns null when no NavigationPage encloses the page and MainPage is not
                // one either. In Xamarin.Forms, Navigation is never null.
                for (Element e = this; e != null; e = e.Parent)
                    if (e is NavigationPage np) return np;
                return Application.Current?.MainPage as NavigationPage;
            }
        }

        /// <summary>
        /// Nothing is shown on screen. The task stays pending until some code calls Responder on
        /// the matching entry in Alerta.Abiertas.
        /// </summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var tcs = new TaskCompletionSource<bool>();
            Alerta.Abrir(new Alerta(title, message, new[] { accept, cancel }, false, b => tcs.TrySetResult(b == accept)));
            return tcs.Task;
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            var tcs = new TaskCompletionSource<bool>();
            Alerta.Abrir(new Alerta(title, message, new[] { cancel }, false, b => tcs.TrySetResult(false)));
            return tcs.Task;
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            var tcs = new TaskCompletionSource<string>();
            var opciones = new[] { destruction }.Concat(buttons ?? new string[0]).Concat(new[] { cancel }).Where(b => b != null).ToArray();
            Alerta.Abrir(new Alerta(title, null, opciones, true, b => tcs.TrySetResult(b)));
            return tcs.Task;
        }

        protected virtual void OnAppearing() { }
        protected virtual bool OnBackButtonPressed() => false;

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        internal virtual void Aparecer()
        {
            if (Visible) return;
            Visible = true;
            OnAppearing();
        }

        /// <summary>
        /// Only the flag is cleared here. Xamarin.Forms would also call OnDisappearing and raise
        /// the Disappearing event.
        /// </summary>
        internal virtual void Desaparecer() => Visible = false;

        /// <summary>La página que el usuario ve dentro de ésta.</summary>
        internal virtual Page PaginaVisible => this;
    }

    public class ContentPage : Page
    {
        View _contenido;
        public View Content { get => _contenido; set { _contenido = value; if (value != null) value.Parent = this; } }
        internal override IEnumerable<Element> Hijos { get { if (_contenido != null) yield return _contenido; } }
    }

    public class NavigationPage : Page, INavigation
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        readonly List<Page> _pila = new List<Page>();

        public NavigationPage(Page root) { Empujar(root); }

        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);

        public Page CurrentPage => _pila.LastOrDefault();

        /// <summary>Avisa a la plataforma (el renderer) de cada cambio de página.</summary>
        internal event EventHandler Navego;

        internal override IEnumerable<Element> Hijos => _pila.ToList();
        internal override Page PaginaVisible => CurrentPage?.PaginaVisible;

        void Empujar(Page p) { _pila.Add(p); p.Parent = this; }

        Task EnHiloPrincipal(Action accion)
        {
            if (!HiloPrincipal.EsOtroHilo) { accion(); return Task.CompletedTask; }
            var tcs = new TaskCompletionSource<bool>();
            HiloPrincipal.Publicar(() => { accion(); tcs.SetResult(true); });
            return tcs.Task;
        }

        public Task PushAsync(Page page) => EnHiloPrincipal(() =>
        {
            // A page already in the stack is silently ignored here. Xamarin.Forms throws
            // InvalidOperationException for a page that already has a parent.
            if (_pila.Contains(page)) return;
            var anterior = CurrentPage;
            if (Visible) anterior?.Desaparecer();
            Empujar(page);
            if (Visible) page.Aparecer();
            Navego?.Invoke(this, EventArgs.Empty);
        });

        public Task<Page> PopAsync() => PopAsync(true);

        public async Task<Page> PopAsync(bool animated)
        {
            Page sacada = null;
            await EnHiloPrincipal(() =>
            {
                if (_pila.Count < 2) return;
                sacada = CurrentPage;
                if (Visible) sacada.Desaparecer();
                _pila.RemoveAt(_pila.Count - 1);
                if (Visible) CurrentPage.Aparecer();
                Navego?.Invoke(this, EventArgs.Empty);
            });
            return sacada;
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed()) return true;
            if (_pila.Count > 1) { PopAsync(); return true; }
            return false;
        }

        internal override void Aparecer() { base.Aparecer(); CurrentPage?.Aparecer(); }
        internal override void Desaparecer() { CurrentPage?.Desaparecer(); base.Desaparecer(); }
    }

    public abstract class MultiPage<T> : Page where T : Page
    {
        readonly ElementCollection<T> _hijos;
        T _actual;
        protected MultiPage() { _hijos = new ElementCollection<T>(this); }
        public IList<T> Children => _hijos;

        public T CurrentPage
        {
            get => _actual ?? _hijos.FirstOrDefault();
            // Setting this raises neither PropertyChanged nor CurrentPageChanged, unlike
            // Xamarin.Forms.
            set
            {
                var anterior = CurrentPage;
                if (ReferenceEquals(anterior, value)) return;
                if (Visible) anterior?.Desaparecer();
                _actual = value;
                if (Visible) value?.Aparecer();
            }
        }

        internal override IEnumerable<Element> Hijos => _hijos.ToList();
        internal override Page PaginaVisible => this;
        internal override void Aparecer() { base.Aparecer(); CurrentPage?.Aparecer(); }
        internal override void Desaparecer() { CurrentPage?.Desaparecer(); base.Desaparecer(); }
    }

    public class TabbedPage : MultiPage<Page> { }

    public class Application : Element
    {
        static Application _actual;
        Page _principal;
        internal ResourceDictionary RecursosApp => Resources;

        public Application() { _actual = this; }

        public static Application Current { get => _actual; set => _actual = value; }

        public Page MainPage
        {
            get => _principal;
            set { _principal = value; if (value != null) value.Parent = this; }
        }

        internal override IEnumerable<Element> Hijos { get { if (_principal != null) yield return _principal; } }

        internal void Iniciar() => _principal?.Aparecer();
    }
}
