/*
 * List cell for a customer row: an image on the left, with RazonSocial, Contacto and Direccion
 * stacked beside it and IdCliente placed in the last row. The whole row's background color is
 * bound to HabilitadoCartera through BooleanoToAlertaColorConverter.
 */
using ObveVik.Converters;
using Xamarin.Forms;

namespace ObveVik
{
	public class ClientesCell :ViewCell
	{
		public ClientesCell ()
		{
			Label razonSocial = new Label {
				FontSize=16,
			};
			razonSocial.SetBinding (Label.TextProperty, "RazonSocial");

			Label contacto = new Label { 
				FontSize = 12,
			};
			contacto.SetBinding (Label.TextProperty, "Contacto");

			Label direccion = new Label {
				FontSize = 10,
			};
			direccion.SetBinding (Label.TextProperty, "Direccion");

			Label id = new Label {
				FontSize = 10,
			};
			id.SetBinding (Label.TextProperty, "IdCliente");


			var imagen = new Image {Source = "userBlancos.jpeg"};

			// The 1-unit first row and the 1-unit first and last columns frame the content. The
			// three fixed rows (20, 18, 18) hold the three text lines.
			var grid = new Grid{ 
				VerticalOptions = LayoutOptions.FillAndExpand, 
				RowDefinitions =
				{
					new RowDefinition{ Height = new GridLength(1, GridUnitType.Absolute)},
					new RowDefinition{ Height = new GridLength(20, GridUnitType.Absolute) },
					new RowDefinition{ Height = new GridLength(18, GridUnitType.Absolute) },
					new RowDefinition{ Height = new GridLength(18, GridUnitType.Absolute) },
					new RowDefinition{ Height = GridLength.Auto}
				},
				ColumnDefinitions=
				{
					new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Absolute)},
					new ColumnDefinition{ Width = new GridLength(70, GridUnitType.Absolute) },
					new ColumnDefinition{ Width = GridLength.Auto},
					new ColumnDefinition{ Width = GridLength.Auto},
					new ColumnDefinition{ Width = GridLength.Auto},
					new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Absolute)},

				}
			};
			grid.SetBinding(VisualElement.BackgroundColorProperty,new Binding("HabilitadoCartera", converter: new BooleanoToAlertaColorConverter  ()));
			// This overload takes left, right, top and bottom, with right and bottom exclusive, so
			// the image fills column 1 across rows 1 to 3.
			grid.Children.Add (imagen, 1, 2, 1, 4);
			grid.Children.Add (razonSocial, 2, 3, 1, 2);
			grid.Children.Add (contacto, 2, 3, 2, 3);
			grid.Children.Add (direccion, 2, 3, 3, 4);
			// This two-index overload takes the column, then the row, so id goes in column 5, row
			// 4, the Auto-height row.
			grid.Children.Add (id, 5, 4);

			View = grid;
		}
	}
}
