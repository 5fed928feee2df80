// Stand-in for Xamarin.Forms: Device, DependencyService, Command, attributes and event args (only the members ObveVik calls).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public static class Device
    {
        public static void BeginInvokeOnMainThread(Action action) => HiloPrincipal.Publicar(action);

        /// <summary>
        /// Sizes are fixed whatever the platform or element type, and Medium shares Default's 17.
        /// Xamarin.Forms asks the platform, and its NamedSize also has Micro.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Small: return 14;
                case NamedSize.Large: return 22;
                default: return 17;
            }
        }
    }

    public enum NamedSize { Default, Small, Medium, Large }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType) { Implementor = implementorType; }
        public Type Implementor { get; }
    }

    public static class DependencyService
    {
        static readonly List<Type> _tipos = new List<Type>();
        static readonly Dictionary<Type, object> _instancias = new Dictionary<Type, object>();
        static bool _buscado;

        public static void Register<T>() where T : class
        {
            lock (_tipos) if (!_tipos.Contains(typeof(T))) _tipos.Add(typeof(T));
        }

        public static T Get<T>() where T : class
        {
            lock (_tipos)
            {
                if (!_buscado)
                {
                    _buscado = true;
                    foreach (var ensamblado in AppDomain.CurrentDomain.GetAssemblies())
                        foreach (var atributo in ensamblado.GetCustomAttributes<DependencyAttribute>())
                            if (!_tipos.Contains(atributo.Implementor)) _tipos.Add(atributo.Implementor);
                }
                var tipo = _tipos.FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                if (tipo == null) return null;
                if (!_instancias.TryGetValue(tipo, out var instancia))
                {
                    instancia = Activator.CreateInstance(tipo, true);
                    _instancias[tipo] = instancia;
                }
                return (T)instancia;
            }
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> _ejecutar;
        readonly Func<object, bool> _puede;

        public Command(Action execute) : this(o => execute()) { }
        public Command(Action<object> execute) { _ejecutar = execute; }
        public Command(Action execute, Func<bool> canExecute) : this(o => execute()) { _puede = o => canExecute(); }

        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => _puede == null || _puede(parameter);
        public void Execute(object parameter) => _ejecutar(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string newTextValue) { NewTextValue = newTextValue; }
        public string NewTextValue { get; }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object item) { Item = item; }
        public object Item { get; }
    }

    public class FocusEventArgs : EventArgs { }

    public class BackButtonPressedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The option is discarded. Xamarin.Forms keeps it in the XamlCompilationOptions property,
        /// and its enum also has Skip.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { }
    }
}
