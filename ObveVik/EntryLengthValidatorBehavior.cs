/*
 * Behavior that cuts an Entry's text back to MaxLength characters whenever it grows past that
 * length.
 */
using Xamarin.Forms;

namespace ObveVik
{
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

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
            if (entry.Text != null && entry.Text.Length > MaxLength)
            {
                // Setting Text raises TextChanged again, and that second pass finds the length
                // within bounds and stops. With the default MaxLength of 0, every typed character
                // is removed.
                entry.Text = entry.Text.Substring(0, MaxLength);
            }
        }
    }
}
