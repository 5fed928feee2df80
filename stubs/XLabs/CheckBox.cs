// Stand-in for XLabs.Forms: XLabs.Forms.Controls.CheckBox, and the namespaces ObveVik imports.
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
    public class CheckBox : View
    {
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create("Checked", typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(CheckBox), Color.Default);

        public bool Checked { get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value); }
        public string CheckedText { get; set; }
        public string UncheckedText { get; set; }

        /// <summary>El texto que muestra según su estado.</summary>
        public string Texto => Checked ? CheckedText : UncheckedText;
    }
}

namespace XLabs.Forms { static class Espacio { } }
namespace XLabs.Forms.Services { static class Espacio { } }
