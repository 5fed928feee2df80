// Stand-in for Xamarin.Forms: the element tree, resources, styles, behaviors and the views ObveVik uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

[assembly: InternalsVisibleTo("Xamarin.Forms.Platform.Android")]
[assembly: InternalsVisibleTo("XLabs.Forms")]

namespace Xamarin.Forms
{
    public class ResourceDictionary : IEnumerable<KeyValuePair<string, object>>
    {
        readonly Dictionary<string, object> _datos = new Dictionary<string, object>();
        /// <summary>
        /// A repeated key overwrites the earlier value here; Xamarin.Forms throws ArgumentException
        /// on a duplicate key.
        /// </summary>
        public void Add(string key, object value) => _datos[key] = value;
        public void Add(Style implicitStyle) => _datos[implicitStyle.TargetType.FullName] = implicitStyle;
        public bool TryGetValue(string key, out object value) => _datos.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _datos.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
    }

    public class Style
    {
        public Style(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();

        internal void Aplicar(BindableObject destino)
        {
            foreach (var s in Setters) destino.FijarDeEstilo(s.Property, s.Value);
        }
    }

    /// <summary>Colección de hijos que les pone el padre al agregarlos.</summary>
    public class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        readonly Element _dueño;
        internal ElementCollection(Element dueño) { _dueño = dueño; }
        /// <summary>
        /// Removing a child leaves its Parent set here; Xamarin.Forms clears the Parent of a
        /// removed child.
        /// </summary>
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); item.Parent = _dueño; }
    }

    public abstract class Element : BindableObject
    {
        Element _padre;
        ResourceDictionary _recursos;
        readonly Dictionary<BindableProperty, string> _dinamicos = new Dictionary<BindableProperty, string>();
        internal Dictionary<string, object> AmbitoNombres;

        public string StyleId { get; set; }

        public Element Parent
        {
            get => _padre;
            set
            {
                _padre = value;
                if (value != null && !ContextoPropio) FijarContexto(value.BindingContext);
                ResolverDinamicos();
            }
        }

        public ResourceDictionary Resources
        {
            get => _recursos ?? (_recursos = new ResourceDictionary());
            set { _recursos = value; ResolverDinamicos(); }
        }

        internal virtual IEnumerable<Element> Hijos => Enumerable.Empty<Element>();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var h in Hijos.ToList())
                if (h != null && !h.ContextoPropio) h.FijarContexto(BindingContext);
        }

        internal bool BuscarRecurso(string clave, out object valor)
        {
            for (var e = this; e != null; e = e.Parent)
                if (e._recursos != null && e._recursos.TryGetValue(clave, out valor)) return true;
            valor = null;
            var app = Application.Current;
            return app != null && app.RecursosApp.TryGetValue(clave, out valor);
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            // The key is read now, and again only when Parent or Resources of this element or an
            // ancestor is set; a later Add to a dictionary does not update the property, unlike
            // Xamarin.Forms, which follows changes to the resource.
            _dinamicos[property] = key;
            ResolverDinamico(property, key);
        }

        void ResolverDinamico(BindableProperty propiedad, string clave)
        {
            if (BuscarRecurso(clave, out var valor)) FijarDesdeEnlace(propiedad, valor);
        }

        internal void ResolverDinamicos()
        {
            foreach (var d in _dinamicos.ToList()) ResolverDinamico(d.Key, d.Value);
            foreach (var h in Hijos.ToList()) h?.ResolverDinamicos();
        }

        /// <summary>Recorre el árbol en orden.</summary>
        internal IEnumerable<Element> Descendientes()
        {
            foreach (var h in Hijos.ToList())
            {
                if (h == null) continue;
                yield return h;
                foreach (var n in h.Descendientes()) yield return n;
            }
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e.AmbitoNombres != null && e.AmbitoNombres.TryGetValue(name, out var o)) return (T)o;
            return default(T);
        }
    }

    public abstract class Behavior : BindableObject
    {
        internal abstract void Adjuntar(BindableObject b);
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected virtual void OnAttachedTo(T bindable) { }
        protected virtual void OnDetachingFrom(T bindable) { }
        /// <summary>
        /// Nothing here ever calls OnDetachingFrom, because removing from Behaviors does not
        /// detach; Xamarin.Forms calls it when a behavior is removed.
        /// </summary>
        internal override void Adjuntar(BindableObject b) => OnAttachedTo((T)b);
    }

    sealed class ListaComportamientos : Collection<Behavior>
    {
        readonly BindableObject _dueño;
        public ListaComportamientos(BindableObject dueño) { _dueño = dueño; }
        protected override void InsertItem(int index, Behavior item) { base.InsertItem(index, item); item.Adjuntar(_dueño); }
    }

    public interface IGestureRecognizer { }

    public class TapGestureRecognizer : Element, IGestureRecognizer
    {
        public event EventHandler Tapped;
        internal void Tocar(View vista) => Tapped?.Invoke(vista, EventArgs.Empty);
    }

    public class VisualElement : Element
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create("IsVisible", typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create("IsEnabled", typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create("Opacity", typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(VisualElement), Color.Default);
        /// <summary>
        /// Setting a new Style only applies its setters, so values from a replaced or cleared Style
        /// stay; Xamarin.Forms unapplies the previous style first.
        /// </summary>
        public static readonly BindableProperty StyleProperty = BindableProperty.Create("Style", typeof(Style), typeof(VisualElement),
            propertyChanged: (b, o, n) => ((Style)n)?.Aplicar(b));
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create("HeightRequest", typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create("WidthRequest", typeof(double), typeof(VisualElement), -1d);

        IList<Behavior> _comportamientos;

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        /// <summary>
        /// MinimumHeightRequest, InputTransparent and Scale are plain properties here, so bindings
        /// and style setters cannot reach them, unlike the bindable properties of the same names in
        /// Xamarin.Forms.
        /// </summary>
        public double MinimumHeightRequest { get; set; }
        public bool InputTransparent { get; set; }
        public double Scale { get; set; } = 1;
        public IList<Behavior> Behaviors => _comportamientos ?? (_comportamientos = new ListaComportamientos(this));

        public bool IsFocused { get; private set; }
        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;

        internal static VisualElement ConFoco;

        /// <summary>
        /// Always returns true and marks the element focused, with one static field holding the
        /// only focused element; in Xamarin.Forms the platform decides, and the result reports
        /// whether focus was taken.
        /// </summary>
        public bool Focus()
        {
            if (IsFocused) return true;
            ConFoco?.Unfocus();
            IsFocused = true;
            ConFoco = this;
            Focused?.Invoke(this, new FocusEventArgs());
            return true;
        }

        public void Unfocus()
        {
            if (!IsFocused) return;
            IsFocused = false;
            if (ConFoco == this) ConFoco = null;
            Unfocused?.Invoke(this, new FocusEventArgs());
        }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Create("Margin", typeof(Thickness), typeof(View));
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create("HorizontalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create("VerticalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
    }

    public static class ViewExtensions
    {
        /// <summary>
        /// Opacity jumps to the target at once and length is ignored; Xamarin.Forms animates over
        /// length milliseconds, and its task gives true only when the animation was cancelled.
        /// </summary>
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250)
        {
            view.Opacity = opacity;
            return Task.FromResult(true);
        }
    }

    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(Layout));
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
    }

    public abstract class Layout<T> : Layout where T : View
    {
        ElementCollection<T> _hijos;
        public IList<T> Children => HijosLayout;
        internal ElementCollection<T> HijosLayout => _hijos ?? (_hijos = new ElementCollection<T>(this));
        internal override IEnumerable<Element> Hijos => HijosLayout;
    }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;
    }

    public class RowDefinition { public GridLength Height { get; set; } = GridLength.Star; }
    public class ColumnDefinition { public GridLength Width { get; set; } = GridLength.Star; }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);

        public static void SetRow(BindableObject b, int value) => b.SetValue(RowProperty, value);
        public static void SetColumn(BindableObject b, int value) => b.SetValue(ColumnProperty, value);
        public static void SetRowSpan(BindableObject b, int value) => b.SetValue(RowSpanProperty, value);
        public static void SetColumnSpan(BindableObject b, int value) => b.SetValue(ColumnSpanProperty, value);

        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
        public double RowSpacing { get; set; } = 6;

        GridChildren _hijosGrid;
        public new GridChildren Children => _hijosGrid ?? (_hijosGrid = new GridChildren(this));

        public class GridChildren
        {
            readonly Grid _grid;
            internal GridChildren(Grid grid) { _grid = grid; }
            public void Add(View view) => _grid.HijosLayout.Add(view);
            public void Add(View view, int left, int top) { SetColumn(view, left); SetRow(view, top); Add(view); }
            /// <summary>
            /// There is no range check: right equal to left gives a span of 0 and a smaller right
            /// gives a negative one, where Xamarin.Forms throws ArgumentOutOfRangeException; for
            /// example, left 1 and right 3 give Column 1 and ColumnSpan 2.
            /// </summary>
            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetColumn(view, left); SetRow(view, top); SetColumnSpan(view, right - left); SetRowSpan(view, bottom - top); Add(view);
            }
        }
    }

    public sealed class RowDefinitionCollection : List<RowDefinition> { }
    public sealed class ColumnDefinitionCollection : List<ColumnDefinition> { }

    public class ContentView : Layout
    {
        View _contenido;
        public View Content { get => _contenido; set { _contenido = value; if (value != null) value.Parent = this; } }
        internal override IEnumerable<Element> Hijos { get { if (_contenido != null) yield return _contenido; } }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(Frame), Color.Default);
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public float CornerRadius { get; set; }
        public bool HasShadow { get; set; }
    }

    public class ScrollView : ContentView
    {
        public ScrollOrientation Orientation { get; set; }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
    }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Label));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Label), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(Label), 14d);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
    }

    public class Entry : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Entry), null, BindingMode.TwoWay,
            (b, o, n) => ((Entry)b).TextChanged?.Invoke(b, new TextChangedEventArgs((string)n)));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Entry), Color.Default);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create("Placeholder", typeof(string), typeof(Entry));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public Color PlaceholderColor { get; set; }
        public bool IsPassword { get; set; }
        public Keyboard Keyboard { get; set; }
        public int MaxLength { get; set; } = int.MaxValue;
        public int CursorPosition { get; set; }
        public double FontSize { get; set; } = 14;
        public TextAlignment HorizontalTextAlignment { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler Completed;
        internal void Completar() => Completed?.Invoke(this, EventArgs.Empty);
    }

    public class SearchBar : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(SearchBar), null, BindingMode.TwoWay,
            (b, o, n) => ((SearchBar)b).TextChanged?.Invoke(b, new TextChangedEventArgs((string)n)));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(SearchBar), Color.Default);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public string Placeholder { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;
    }

    public class Button : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Button));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(Button),
            propertyChanged: (b, o, n) => ((Button)b).CambioComando((ICommand)o, (ICommand)n));
        /// <summary>Lo fija el estilo buttonStyleBase de App.xaml.</summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Button), Color.Default);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public double FontSize { get; set; } = 14;
        public event EventHandler Clicked;

        void CambioComando(ICommand anterior, ICommand nuevo)
        {
            if (anterior != null) anterior.CanExecuteChanged -= AvisoComando;
            if (nuevo != null) nuevo.CanExecuteChanged += AvisoComando;
            // Only a change notice for IsEnabled is raised; the IsEnabled value itself stays as
            // set and CanExecute counts only through Habilitado, while in Xamarin.Forms IsEnabled
            // reads false whenever CanExecute is false.
            OnPropertyChanged("IsEnabled");
        }

        void AvisoComando(object s, EventArgs e) => OnPropertyChanged("IsEnabled");

        /// <summary>Habilitado como lo ve el usuario: IsEnabled y CanExecute del comando.</summary>
        internal bool Habilitado => IsEnabled && (Command == null || Command.CanExecute(null));

        public void SendClicked()
        {
            if (!Habilitado) return;
            // The command always gets null as its parameter, as there is no CommandParameter here;
            // Xamarin.Forms passes CommandParameter.
            Command?.Execute(null);
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(ImageSource), typeof(Image));
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get; set; }
    }

    public class ActivityIndicator : View
    {
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create("IsRunning", typeof(bool), typeof(ActivityIndicator));
        /// <summary>Lo fija el estilo LoadingDefault de App.xaml.</summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(ActivityIndicator), Color.Default);
        public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }
    }

    public class Picker : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IList), typeof(Picker),
            propertyChanged: (b, o, n) => ((Picker)b).CambioFuente());
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex", typeof(int), typeof(Picker), -1, BindingMode.TwoWay,
            (b, o, n) => ((Picker)b).CambioIndice());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(Picker), null, BindingMode.TwoWay,
            (b, o, n) => ((Picker)b).CambioElemento(n));
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(Picker));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Picker), Color.Default);

        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public IList<string> Items { get; } = new List<string>();
        public event EventHandler SelectedIndexChanged;

        internal IList Elementos => ItemsSource ?? (IList)Items;

        void CambioFuente()
        {
            if (SelectedIndex >= Elementos.Count) SelectedIndex = -1;
            else SelectedItem = SelectedIndex >= 0 ? Elementos[SelectedIndex] : null;
        }

        void CambioIndice()
        {
            var i = SelectedIndex;
            SelectedItem = i >= 0 && i < Elementos.Count ? Elementos[i] : null;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        void CambioElemento(object nuevo)
        {
            var i = nuevo == null ? -1 : Elementos.IndexOf(nuevo);
            if (i != SelectedIndex) SelectedIndex = i;
        }
    }

    public class DataTemplate
    {
        readonly Func<object> _crear;
        public DataTemplate(Type type) { _crear = () => Activator.CreateInstance(type); }
        public DataTemplate(Func<object> loadTemplate) { _crear = loadTemplate; }
        public object CreateContent() => _crear();
    }

    public abstract class Cell : Element { }

    public class ViewCell : Cell
    {
        View _vista;
        public View View { get => _vista; set { _vista = value; if (value != null) value.Parent = this; } }
        internal override IEnumerable<Element> Hijos { get { if (_vista != null) yield return _vista; } }
    }

    public class ListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(ListView));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(ListView), null, BindingMode.TwoWay);

        readonly Dictionary<object, Cell> _celdas = new Dictionary<object, Cell>();
        View _encabezado;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public DataTemplate ItemTemplate { get; set; }
        public int RowHeight { get; set; } = -1;
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        /// <summary>
        /// A Header that is not a View is dropped and reads back as null here; Xamarin.Forms keeps
        /// any object and can show it through HeaderTemplate.
        /// </summary>
        public object Header { get => _encabezado; set { _encabezado = value as View; if (_encabezado != null) _encabezado.Parent = this; } }
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        internal override IEnumerable<Element> Hijos { get { if (_encabezado != null) yield return _encabezado; } }

        internal List<object> ElementosActuales()
        {
            for (int intento = 0; ; intento++)
            {
                try { return ItemsSource == null ? new List<object>() : ItemsSource.Cast<object>().ToList(); }
                catch (InvalidOperationException) when (intento < 5) { System.Threading.Thread.Sleep(20); }
            }
        }

        /// <summary>La celda de un elemento, creada desde la plantilla y enlazada al elemento.</summary>
        internal Cell Celda(object item)
        {
            if (ItemTemplate == null || item == null) return null;
            if (!_celdas.TryGetValue(item, out var celda))
            {
                celda = ItemTemplate.CreateContent() as Cell;
                if (celda == null) return null;
                celda.Parent = this;
                celda.BindingContext = item;
                _celdas[item] = celda;
            }
            return celda;
        }

        internal void Tocar(object item)
        {
            SelectedItem = item;
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
        }
    }
}
