/*
 * A list cell that displays the CiudadDestino value of each row's bound object as a small,
 * left-aligned label placed in a single fixed-size grid cell.
 */
using Xamarin.Forms;

namespace ObveVik
{
    public class OrigenDestinoCell : ViewCell
    {
        public OrigenDestinoCell()
        {
            var etiquetaCiudadDestino = new Label
            {
                FontSize = 12,
						HorizontalTextAlignment = TextAlignment.Start
            };
            // The path is resolved against the cell's BindingContext, so a row object without a
            // CiudadDestino property leaves the label blank.
            etiquetaCiudadDestino.SetBinding (Label.TextProperty, "CiudadDestino");

            var GridPrincipal = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,

                RowDefinitions =
                {
                    new RowDefinition
                    {
                        // With one 20-unit row and one 220-unit column, long text gets no extra
                        // room.
                        Height = 20
                    }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width = 220
                    }
                }
            };
            GridPrincipal.Children.Add (etiquetaCiudadDestino, 0, 0);

            View = GridPrincipal;
        }
    }
}
