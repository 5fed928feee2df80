/*
 * List cell that shows an item's Nombre left-aligned in a 180-unit column and its Departamento
 * right-aligned in a 90-unit column, both on a single 20-unit row.
 */
using Xamarin.Forms;

namespace ObveVik
{
	class CiudadesCell : ViewCell
	{
		public CiudadesCell()
		{
			var lblNombre = new Label
			{
				FontSize = 12,
				HorizontalTextAlignment = TextAlignment.Start,
			};
			// Bindings resolve against the cell's BindingContext, which is the list item for that
			// row.
			lblNombre.SetBinding(Label.TextProperty, "Nombre");

			var lblDepartamento = new Label
			{
				FontSize = 12,
				HorizontalTextAlignment = TextAlignment.End,
			};
			lblDepartamento.SetBinding(Label.TextProperty, "Departamento");
			var grid = new Grid()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) }
				},
				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength(180, GridUnitType.Absolute) },
					new ColumnDefinition { Width = new GridLength(90, GridUnitType.Absolute) }
				},
			};

			grid.Children.Add(lblNombre, 0, 0);
			grid.Children.Add(lblDepartamento, 1, 0);
			View = grid;
		}
	}
}
