// Stand-in for the Android screen: prints the current page as text once the main thread is idle, and takes the
// user's gestures as typed commands (type, enter, tap, item, pick, check, answer, tab, back, show, quit).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using XLabs.Forms.Controls;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class Pantalla
    {
        readonly HiloPrincipal _hilo;
        public static int EsperaMaxima = 120000;

        Pantalla(HiloPrincipal hilo) { _hilo = hilo; }

        /// <summary>Arranca el hilo principal con la acción del sistema (crear la actividad) y espera a que quede quieto.</summary>
        public static Pantalla Iniciar(Action inicio)
        {
            var p = new Pantalla(HiloPrincipal.Iniciar(inicio));
            p.EsperarQuieto();
            return p;
        }

        public bool Terminada => FormsAppCompatActivity.Actual?.IsFinishing ?? false;

        /// <summary>Espera a que no haya trabajo en cola ni manejadores async void en curso (salvo los que esperan una alerta).</summary>
        public void EsperarQuieto()
        {
            var limite = DateTime.Now.AddMilliseconds(EsperaMaxima);
            int quieto = 0;
            while (quieto < 5 && DateTime.Now < limite)
            {
                Thread.Sleep(20);
                quieto = _hilo.ColaVacia && (_hilo.EnCurso == 0 || HayAlerta) ? quieto + 1 : 0;
            }
        }

        static bool HayAlerta { get { lock (Alerta.Abiertas) return Alerta.Abiertas.Count > 0; } }

        /// <summary>Ejecuta un comando del usuario y devuelve la pantalla resultante.</summary>
        public string Ejecutar(string linea)
        {
            var partes = (linea ?? "").Trim().Split(new[] { ' ' }, 2);
            var orden = partes[0].ToLowerInvariant();
            var resto = partes.Length > 1 ? partes[1].Trim() : "";
            if (orden == "" || orden == "show") return Mostrar();
            string error = null;
            _hilo.Send(_ =>
            {
                try { Orden(orden, resto); }
                catch (Exception ex) { error = "ERROR: " + ex.Message; }
            }, null);
            EsperarQuieto();
            return (error != null ? error + Environment.NewLine : "") + Mostrar();
        }

        void Orden(string orden, string resto)
        {
            string objetivo = resto, texto = "";
            var espacio = resto.IndexOf(' ');
            if (espacio > 0) { objetivo = resto.Substring(0, espacio); texto = resto.Substring(espacio + 1); }
            if (HayAlerta && orden != "answer" && orden != "quit") throw new InvalidOperationException("hay una alerta abierta: responda con answer");
            if (orden != "type" && orden != "enter" && orden != "item" && orden != "answer") VisualElement.ConFoco?.Unfocus();
            switch (orden)
            {
                case "type":
                    var e = Buscar<View>(objetivo, v => v is Entry en ? en.Placeholder : v is SearchBar sb ? sb.Placeholder : null);
                    e.Focus();
                    if (e is Entry entrada) entrada.Text = texto.Length > entrada.MaxLength ? texto.Substring(0, entrada.MaxLength) : texto;
                    else if (e is SearchBar barra) barra.Text = texto;
                    else throw new InvalidOperationException(objetivo + " no recibe texto");
                    break;
                case "enter":
                    Buscar<Entry>(resto, v => ((Entry)v).Placeholder).Completar();
                    break;
                case "tap":
                    var t = Buscar<View>(resto, v => v is Button b ? b.Text : v is Label l ? l.Text?.Trim() : null);
                    for (Element v = t; v != null; v = v.Parent)   // InputTransparent también vale para lo que contiene
                        if (v is VisualElement ve && ve.InputTransparent) throw new InvalidOperationException(resto + " no recibe toques");
                    if (t is Button boton)
                    {
                        if (!boton.Habilitado) throw new InvalidOperationException("el botón está deshabilitado");
                        boton.SendClicked();
                        break;
                    }
                    for (Element v = t; ; v = v.Parent)
                    {
                        if (!(v is View vista)) throw new InvalidOperationException(resto + " no se puede tocar");
                        var gesto = vista.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                        if (gesto != null) { gesto.Tocar(vista); break; }
                    }
                    break;
                case "item":
                    var lista = Buscar<ListView>(objetivo, v => null);
                    var items = lista.ElementosActuales();
                    var n = int.Parse(texto);
                    if (n < 0 || n >= items.Count) throw new InvalidOperationException("no hay elemento " + n);
                    lista.Tocar(items[n]);
                    break;
                case "pick":
                    var picker = Buscar<Picker>(objetivo, v => v is Picker p ? p.Title : null);
                    var opciones = picker.Elementos.Cast<object>().Select(o => Convert.ToString(o)).ToList();
                    var indice = int.TryParse(texto, out var i) ? i : opciones.IndexOf(texto);
                    if (indice < 0 || indice >= opciones.Count) throw new InvalidOperationException("no hay opción " + texto);
                    picker.SelectedIndex = indice;
                    break;
                case "check":
                    var caja = Buscar<CheckBox>(resto, v => null);
                    caja.Checked = !caja.Checked;
                    break;
                case "answer":
                    Alerta alerta;
                    lock (Alerta.Abiertas) alerta = Alerta.Abiertas.FirstOrDefault() ?? throw new InvalidOperationException("no hay alerta abierta");
                    if (!alerta.Botones.Contains(resto)) throw new InvalidOperationException("la alerta no tiene el botón " + resto);
                    alerta.Responder(resto);
                    break;
                case "tab":
                    var tabs = PaginaActual() as TabbedPage ?? throw new InvalidOperationException("la página no tiene pestañas");
                    tabs.CurrentPage = tabs.Children.FirstOrDefault(p => p.Title == resto) ?? throw new InvalidOperationException("no hay pestaña " + resto);
                    break;
                case "back":
                    FormsAppCompatActivity.Actual.Regresar();
                    break;
                case "quit":
                    FormsAppCompatActivity.Actual?.Finish();
                    break;
                default:
                    throw new InvalidOperationException("comando desconocido: " + orden);
            }
        }

        static Page PaginaActual() => Application.Current?.MainPage?.PaginaVisible;

        static Page Contenido()
        {
            var p = PaginaActual();
            return p is TabbedPage tp ? tp.CurrentPage : p;
        }

        /// <summary>Un elemento visible de la página por su x:Name o por el texto que muestra.</summary>
        static T Buscar<T>(string nombre, Func<View, string> texto) where T : View
        {
            var visibles = Visibles(Contenido()).Select(x => x.Item1).OfType<T>().ToList();
            return visibles.FirstOrDefault(v => NombreDe(v) == nombre) ?? visibles.FirstOrDefault(v => texto(v) == nombre)
                   ?? throw new InvalidOperationException("no hay en pantalla: " + nombre);
        }

        static IEnumerable<Tuple<Element, int>> Visibles(Element raiz, int nivel = 0)
        {
            foreach (var h in raiz.Hijos.ToList())
            {
                if (h is VisualElement ve && !ve.IsVisible) continue;
                yield return Tuple.Create(h, nivel);
                if (h is ListView) continue;
                foreach (var n in Visibles(h, h is Layout ? nivel + 1 : nivel)) yield return n;
            }
        }

        /// <summary>La pantalla como texto.</summary>
        public string Mostrar()
        {
            string salida = null;
            _hilo.Send(_ => salida = Dibujar(), null);
            return salida;
        }

        static string Dibujar()
        {
            var sb = new StringBuilder();
            var pagina = PaginaActual();
            if (FormsAppCompatActivity.Actual?.IsFinishing ?? false) sb.AppendLine("== (la aplicación terminó) ==");
            else if (pagina != null)
            {
                sb.AppendLine("== " + pagina.Title + " (" + pagina.GetType().Name + ") ==");
                if (pagina is TabbedPage tp)
                    sb.AppendLine("Tabs: " + string.Join(" | ", tp.Children.Select(c => c == tp.CurrentPage ? "[" + c.Title + "]" : c.Title)));
                foreach (var par in Visibles(Contenido()))
                {
                    var linea = Linea(par.Item1);
                    if (linea != null) sb.AppendLine(new string(' ', 2 * par.Item2) + linea);
                }
            }
            while (global::Android.Widget.Toast.Mostrados.TryDequeue(out var toast)) sb.AppendLine("TOAST: " + toast);
            lock (Alerta.Abiertas)
                foreach (var a in Alerta.Abiertas)
                    sb.AppendLine(a.EsHoja ? "ACTIONS " + a.Titulo + ": [" + string.Join("/", a.Botones) + "]"
                                           : "ALERT " + a.Titulo + ": " + a.Mensaje + " [" + string.Join("/", a.Botones) + "]");
            return sb.ToString();
        }

        /// <summary>El x:Name del elemento o, en una página hecha por código, el campo de la página que lo guarda.</summary>
        static string NombreDe(Element e)
        {
            if (!string.IsNullOrEmpty(e.StyleId)) return e.StyleId;
            var pagina = Contenido();
            return pagina.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(c => ReferenceEquals(c.GetValue(pagina), e))?.Name;
        }

        static string Nombre(Element e) => NombreDe(e) is string n ? " " + n : "";

        static string Linea(Element e)
        {
            switch (e)
            {
                case Label l: return string.IsNullOrEmpty(l.Text) ? null : "Label: " + l.Text;
                case Entry en: return "Entry" + Nombre(e) + ": \"" + en.Text + "\" (" + en.Placeholder + ")";
                case SearchBar sb: return "SearchBar" + Nombre(e) + ": \"" + sb.Text + "\"";
                case Button b: return "Button: " + b.Text + (b.Habilitado ? "" : " (disabled)");
                case Picker p:
                    return "Picker" + Nombre(e) + ": " + Convert.ToString(p.SelectedItem) + " {" + string.Join("|", p.Elementos.Cast<object>().Select(Convert.ToString)) + "}";
                case Image i: return "Image" + Nombre(e) + ": " + i.Source;
                case CheckBox c: return "CheckBox" + Nombre(e) + ": [" + (c.Checked ? "x" : " ") + "] " + c.Texto;
                case ListView lv:
                    var sb2 = new StringBuilder("ListView" + Nombre(e) + ":");
                    var items = lv.ElementosActuales();
                    for (int k = 0; k < items.Count; k++)
                    {
                        var celda = lv.Celda(items[k]);
                        var textos = celda == null ? new List<string> { Convert.ToString(items[k]) }
                            : celda.Descendientes().OfType<Label>().Where(x => x.IsVisible && !string.IsNullOrEmpty(x.Text)).Select(x => x.Text).ToList();
                        sb2.Append(Environment.NewLine + "  [" + k + "] " + string.Join(" | ", textos));
                    }
                    return sb2.ToString();
                default: return null;
            }
        }
    }
}
