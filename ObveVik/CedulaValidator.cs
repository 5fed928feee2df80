/*
 * Xamarin.Forms behavior that recolors an Entry as its text changes. The text turns #004C99 when
 * it matches cedulaRegex, when it equals nitFenmebex after trimming, or when it starts with "0"
 * after trimming; otherwise it turns red. OnAttachedTo and OnDetachingFrom add and remove the
 * TextChanged handler.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace ObveVik
{
    public class CedulaValidator : Behavior<Entry>
    {

        /// <summary>
        /// Rejects any digit repeated five or more times in a row, then needs one or more
        /// characters followed by six to ten trailing digits. For example, "1234567" passes and
        /// "123456" fails.
        /// </summary>
        public static string cedulaRegex =
              @"^(?!.*?([0123456789])\1{4,}).+([0-9]){6,10}$";

        public static string nitFenmebex = "830051440";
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
            // Empty text leaves the current color unchanged.
            if (entry.Text.Length > 0)
            {
                if (Regex.IsMatch(entry.Text, cedulaRegex))
                {
                    entry.TextColor = Color.FromHex("#004C99");
                }
                else if (entry.Text.Trim().Equals(nitFenmebex))
                {
                    entry.TextColor = Color.FromHex("#004C99");
                }
                else if (entry.Text.Trim().StartsWith("0"))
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
