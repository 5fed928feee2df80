/*
 * Binding converter from bool to colour: true gives white and false gives hex F8D7DA. A non-bool
 * value throws on the cast, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObveVik.Converters
{
	public class BooleanoToAlertaColorConverter : IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (bool)value ? Color.White : Color.FromHex("F8D7DA");
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException ();
		}
	}
}
