/*
 * A list row that shows an item's Tipo in the left half and its Mensaje, smaller and in red, in
 * the right half of a two-column grid.
 */
using Xamarin.Forms;

namespace ObveVik
{
	public class PendientesCell : ViewCell
	{
		public PendientesCell ()
		{
			var tipo = new Label { FontSize = 12 };
			tipo.SetBinding (Label.TextProperty, "Tipo");
			var mensaje = new Label { FontSize = 10, TextColor = Color.Red };
			mensaje.SetBinding (Label.TextProperty, "Mensaje");

			var grid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
			// Two 0.5-star columns split the width equally, because only the ratio between star
			// values matters.
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (0.5, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (0.5, GridUnitType.Star) });
			grid.Children.Add (tipo, 0, 0);
			grid.Children.Add (mensaje, 1, 0);
			View = grid;
		}
	}
}
