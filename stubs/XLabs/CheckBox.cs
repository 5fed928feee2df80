// Stand-in for XLabs.Forms: XLabs.Forms.Controls.CheckBox, and the namespaces ObveVik imports.
using System;
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
    public class CheckBox : View
    {
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create("Checked", typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay,
            (b, o, n) => ((CheckBox)b).CheckedChanged?.Invoke(b, new EventArgs<bool>((bool)n)));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(CheckBox), Color.Default);

        public bool Checked { get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public string CheckedText { get; set; }
        public string UncheckedText { get; set; }
        public string DefaultText { get; set; }
        public double FontSize { get; set; } = 14;
        public event EventHandler<EventArgs<bool>> CheckedChanged;

        /// <summary>El texto que muestra según su estado.</summary>
        public string Texto => (Checked ? CheckedText : UncheckedText) ?? DefaultText;
    }
}

namespace XLabs
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value) { Value = value; }
        public T Value { get; }
    }
}

namespace XLabs.Forms { static class Espacio { } }
namespace XLabs.Forms.Services { static class Espacio { } }
