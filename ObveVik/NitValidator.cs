/*
 * Entry behavior like CedulaValidator, but with five to ten trailing digits and no exceptions:
 * matching text turns #004C99, anything else red.
 */
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace ObveVik
{
    public class NitValidator :Behavior<Entry>
    {

        /// <summary>
        /// Needs at least six characters ending in five digits; "123456" passes, while "1111123"
        /// fails because of the five repeated ones.
        /// </summary>
        public static string nitRegex =
              @"^(?!.*?([0123456789])\1{4,}).+([0-9]){5,10}$";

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
            // Empty text keeps the previous color.
            if (entry.Text.Length > 0)
            {
                if(Regex.IsMatch(entry.Text, nitRegex))
                {
                    entry.TextColor = Color.FromHex("#004C99");
                }
                else
                {
                    entry.TextColor = Color.Red;
                }
            }
         }
    }
}
