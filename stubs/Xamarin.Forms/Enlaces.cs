// Stand-in for Xamarin.Forms: bindable properties, BindableObject and bindings (only the members ObveVik calls).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    /// <summary>
    /// Only three modes exist here. Xamarin.Forms also defines OneWayToSource and OneTime.
    /// </summary>
    public enum BindingMode { Default, TwoWay, OneWay }

    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

    public sealed class BindableProperty
    {
        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }
        internal BindingPropertyChangedDelegate AlCambiar;

        /// <summary>
        /// The declaring type is ignored and no argument is checked. Xamarin.Forms throws
        /// ArgumentNullException for a null name or type, rejects a default value that does not
        /// match the return type, and its Create also takes validation, coercion and
        /// propertyChanging callbacks.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, BindingPropertyChangedDelegate propertyChanged = null)
        {
            if (defaultValue == null && returnType.IsValueType) defaultValue = Activator.CreateInstance(returnType);
            return new BindableProperty { PropertyName = propertyName, ReturnType = returnType,
                DefaultValue = defaultValue, DefaultBindingMode = defaultBindingMode, AlCambiar = propertyChanged };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, BindingPropertyChangedDelegate propertyChanged = null)
            => Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, propertyChanged);

        internal static object Convertir(object valor, Type tipo)
        {
            if (tipo == null || tipo == typeof(object)) return valor;
            var nulable = Nullable.GetUnderlyingType(tipo);
            if (valor == null) return tipo.IsValueType && nulable == null ? Activator.CreateInstance(tipo) : null;
            if (tipo.IsInstanceOfType(valor)) return valor;
            if (tipo == typeof(string)) return Convert.ToString(valor, CultureInfo.CurrentCulture);
            var destino = nulable ?? tipo;
            try
            {
                if (valor is string s)
                {
                    if (s.Length == 0 && nulable != null) return null;
                    if (destino.IsEnum) return Enum.Parse(destino, s, true);
                }
                return Convert.ChangeType(valor, destino, CultureInfo.CurrentCulture);
            }
            catch (Exception) { throw new InvalidCastException("No se puede convertir '" + valor + "' a " + tipo.Name); }
        }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public Binding() { }

        /// <summary>
        /// In this stub the fourth positional argument is stringFormat; in Xamarin.Forms it is
        /// converterParameter. There is no Source or ConverterParameter here, so converters always
        /// receive a null parameter.
        /// </summary>
        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null)
        {
            Path = path; Mode = mode; Converter = converter; StringFormat = stringFormat;
        }

        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
    }

    /// <summary>Un enlace aplicado a una propiedad de un objeto: sigue a la fuente y, en TwoWay, la actualiza.</summary>
    internal sealed class EnlaceActivo
    {
        readonly BindableObject _destino;
        readonly BindableProperty _propiedad;
        internal readonly Binding Enlace;
        INotifyPropertyChanged _fuenteObservada;
        object _fuente;
        bool _aplicando;

        internal EnlaceActivo(BindableObject destino, BindableProperty propiedad, Binding enlace)
        {
            _destino = destino; _propiedad = propiedad; Enlace = enlace;
        }

        internal BindingMode Modo => Enlace.Mode == BindingMode.Default ? _propiedad.DefaultBindingMode : Enlace.Mode;

        string Ruta => string.IsNullOrEmpty(Enlace.Path) ? "." : Enlace.Path.Trim();

        internal void Conectar(object contexto)
        {
            Desconectar();
            _fuente = contexto;
            _fuenteObservada = _fuente as INotifyPropertyChanged;
            if (_fuenteObservada != null) _fuenteObservada.PropertyChanged += FuenteCambio;
            Aplicar();
        }

        internal void Desconectar()
        {
            if (_fuenteObservada != null) _fuenteObservada.PropertyChanged -= FuenteCambio;
            _fuenteObservada = null;
            _fuente = null;
        }

        void FuenteCambio(object sender, PropertyChangedEventArgs e)
        {
            // A reapply happens only when the first path segment changes on the context object
            // itself. Objects further along the path are not observed, unlike Xamarin.Forms, which
            // listens at every level.
            var primero = Ruta.Split('.')[0];
            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != primero) return;
            if (HiloPrincipal.EsOtroHilo) HiloPrincipal.Publicar(Aplicar);
            else Aplicar();
        }

        bool Leer(out object valor, out PropertyInfo ultima, out object dueño)
        {
            valor = _fuente; ultima = null; dueño = null;
            if (Ruta == ".") return _fuente != null;
            foreach (var parte in Ruta.Split('.'))
            {
                if (valor == null) return false;
                // Segments are matched only as public instance property names. Indexer segments
                // such as [0] are not understood here, unlike Xamarin.Forms.
                var info = valor.GetType().GetProperty(parte, BindingFlags.Public | BindingFlags.Instance);
                if (info == null) return false;
                dueño = valor; ultima = info;
                valor = info.GetValue(valor);
            }
            return true;
        }

        internal void Aplicar()
        {
            if (_aplicando) return;
            _aplicando = true;
            try
            {
                if (_fuente == null || !Leer(out var valor, out _, out _)) return;
                if (Enlace.Converter != null)
                    valor = Enlace.Converter.Convert(valor, _propiedad.ReturnType, null, CultureInfo.CurrentUICulture);
                if (!string.IsNullOrEmpty(Enlace.StringFormat) && valor != null)
                    valor = string.Format(CultureInfo.CurrentCulture, Enlace.StringFormat, valor);
                _destino.FijarDesdeEnlace(_propiedad, BindableProperty.Convertir(valor, _propiedad.ReturnType));
            }
            catch (Exception ex) { System.Diagnostics.Debug.WriteLine("Binding " + Ruta + ": " + ex.Message); }
            finally { _aplicando = false; }
        }

        internal void ActualizarFuente(object valor)
        {
            if (_aplicando || Modo != BindingMode.TwoWay) return;
            if (_fuente == null || Ruta == "." || !Leer(out _, out var info, out var dueño) || info == null || !info.CanWrite) return;
            _aplicando = true;
            try
            {
                if (Enlace.Converter != null)
                    valor = Enlace.Converter.ConvertBack(valor, info.PropertyType, null, CultureInfo.CurrentUICulture);
                info.SetValue(dueño, BindableProperty.Convertir(valor, info.PropertyType));
            }
            catch (Exception ex) { System.Diagnostics.Debug.WriteLine("Binding " + Ruta + " (hacia la fuente): " + ex.Message); }
            finally { _aplicando = false; }
        }
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<BindableProperty, object> _valores = new Dictionary<BindableProperty, object>();
        readonly Dictionary<BindableProperty, EnlaceActivo> _enlaces = new Dictionary<BindableProperty, EnlaceActivo>();
        object _contexto;
        internal bool ContextoPropio;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get => _contexto;
            set { ContextoPropio = value != null; FijarContexto(value); }
        }

        internal void FijarContexto(object contexto)
        {
            if (ReferenceEquals(_contexto, contexto) && contexto != null) return;
            _contexto = contexto;
            foreach (var e in new List<EnlaceActivo>(_enlaces.Values)) e.Conectar(contexto);
            OnBindingContextChanged();
            OnPropertyChanged("BindingContext");
        }

        protected virtual void OnBindingContextChanged() { }

        public object GetValue(BindableProperty property)
            => _valores.TryGetValue(property, out var v) ? v : property.DefaultValue;

        /// <summary>Valor puesto por código: como en Xamarin.Forms, quita los enlaces OneWay y alimenta los TwoWay.</summary>
        public void SetValue(BindableProperty property, object value)
        {
            if (_enlaces.TryGetValue(property, out var e) && e.Modo != BindingMode.TwoWay)
                RemoveBinding(property);
            Fijar(property, value, true);
        }

        internal void FijarDesdeEnlace(BindableProperty property, object value) => Fijar(property, value, false);

        internal void FijarDeEstilo(BindableProperty property, object value)
        {
            if (!_enlaces.ContainsKey(property)) Fijar(property, value, false);
        }

        void Fijar(BindableProperty property, object value, bool haciaFuente)
        {
            value = BindableProperty.Convertir(value, property.ReturnType);
            var anterior = GetValue(property);
            _valores[property] = value;
            if (Equals(anterior, value)) return;
            if (haciaFuente && _enlaces.TryGetValue(property, out var e)) e.ActualizarFuente(value);
            property.AlCambiar?.Invoke(this, anterior, value);
            OnPropertyChanged(property.PropertyName);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            RemoveBinding(targetProperty);
            // Because of this cast, only Binding works here. Xamarin.Forms accepts any
            // BindingBase.
            var activo = new EnlaceActivo(this, targetProperty, (Binding)binding);
            _enlaces[targetProperty] = activo;
            activo.Conectar(_contexto);
        }

        public void RemoveBinding(BindableProperty property)
        {
            if (_enlaces.TryGetValue(property, out var e)) { e.Desconectar(); _enlaces.Remove(property); }
        }


        /// <summary>
        /// There is no CallerMemberName here, so a bare OnPropertyChanged() raises a null name.
        /// Xamarin.Forms fills in the calling member's name.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path,
            BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null)
            => self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat));
    }
}
