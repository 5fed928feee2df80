/*
 * Value converter that turns a boolean into a text color: true gives hex 005279 and false gives
 * white.
 */
using System;
using Xamarin.Forms;
using System.Globalization;

namespace ObveVik
{
	public class ColorTextoConverter :IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{ 
			// A null or non-bool value throws here.
			bool resaltado = (bool)value;
			if (resaltado){
				return Color.FromHex("005279");
			}else{
				return Color.White;
			} 
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only one-way use is supported.
			throw new System.NotImplementedException ();
		}	
	}
}
