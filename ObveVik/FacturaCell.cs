/*
 * Builds a list row whose labels are bound by property name to the item in the cell's
 * BindingContext, arranged in a grid of fixed-height rows and fixed-width columns.
 */
using Xamarin.Forms;

namespace ObveVik
{
	public class FacturaCell : ViewCell
	{
		public FacturaCell ()
		{
			var IDFactura = new Label {
				FontSize = 12
			};
			IDFactura.SetBinding (Label.TextProperty, "IdFactura");
			var NombreEmpresa = new Label{ FontSize = 12 };
			NombreEmpresa.SetBinding (Label.TextProperty, "NombreCliente");
			var FormaPago = new Label{ FontSize = 12 };
			FormaPago.SetBinding (Label.TextProperty, "FormaPago");
			var Total = new Label {
				FontSize = 12,
				FontAttributes=FontAttributes.Bold,
			};
			// The "{0:C0}" format shows the value as currency with no decimals, using the current
			// culture, so 1234.5 shows as "$1,235" under en-US.
			Total.SetBinding (Label.TextProperty, "Total", BindingMode.Default, null, "{0:C0}");
			Total.HorizontalTextAlignment=TextAlignment.End;
			var Cantidad=new Label{ FontSize=12 };
			Cantidad.SetBinding (Label.TextProperty, "Cantidad");

			var grid = new Grid {
				VerticalOptions=LayoutOptions.FillAndExpand,
			};
			// The 1-unit first and last rows and columns act as thin borders, leaving content in
			// rows 1–3 and columns 1–5.
			grid.RowDefinitions.Add (new RowDefinition{ Height = new GridLength(1, GridUnitType.Absolute)});
			grid.RowDefinitions.Add (new RowDefinition{ Height = 20});
			grid.RowDefinitions.Add (new RowDefinition{ Height = 20});
			grid.RowDefinitions.Add (new RowDefinition{ Height = 20});
			grid.RowDefinitions.Add (new RowDefinition{ Height = new GridLength(1, GridUnitType.Absolute)});
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (1, GridUnitType.Absolute) });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = 120 });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = 50 });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = 70 });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = 70 });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = 70 });
			grid.ColumnDefinitions.Add (new ColumnDefinition{ Width = new GridLength (1, GridUnitType.Absolute) });

			grid.Children.Add (IDFactura, 1, 1);
			// Arguments are left, right (exclusive), top, bottom (exclusive), so the name spans
			// columns 1–3 on row 2.
			grid.Children.Add (NombreEmpresa, 1, 4, 2, 3);
			// Row 3 holds the payment form, quantity and total side by side.
			grid.Children.Add (FormaPago, 1, 3);
			grid.Children.Add (Cantidad, 3, 3);
			grid.Children.Add (Total, 4, 3);
			View = grid;
		}
	}
}
