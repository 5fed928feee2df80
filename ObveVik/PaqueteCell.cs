/*
 * A list row that lays out six equal-width, centered labels in a single grid row, each bound by
 * name to one package property.
 */
using Xamarin.Forms;

namespace ObveVik
{
	public class PaqueteCell : ViewCell
	{
		public PaqueteCell ()
		{
			var grid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
			string[] campos = { "IdPaquete", "Alto", "Ancho", "Largo", "Peso", "KilosVolumen" };
			for (int i = 0; i < campos.Length; i++)
			{
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				var etiqueta = new Label { FontSize = 12, HorizontalTextAlignment = TextAlignment.Center };
				// Binding paths are plain strings, so a property the bound item lacks leaves that
				// column blank instead of failing.
				etiqueta.SetBinding (Label.TextProperty, campos[i]);
				grid.Children.Add (etiqueta, i, 0);
			}
			View = grid;
		}
	}
}
