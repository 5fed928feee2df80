using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace ObveVik
{
    public class EmailValidator : Behavior<Entry>
    {
        public static string emailRegex =
              @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            // Empty text is skipped, so the colour from the last non-empty text stays after the
            // field is cleared.
            if (!string.IsNullOrEmpty(entry.Text))
            {
                entry.TextColor = Regex.IsMatch(entry.Text, emailRegex) ? Color.FromHex("#004C99") : Color.Red;
            }
        }
    }
}
