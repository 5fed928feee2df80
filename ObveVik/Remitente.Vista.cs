/*
 * Builds the whole page in code: a vertically scrolling stack holding a client frame of read-only
 * labels, a sender frame of editable entries and a message frame, all bound by property name to
 * whatever binding context the page gets. Which parts show is driven by bound booleans:
 * ConFacturacionAlternativa switches between the invoicing heading and the checkbox, Corretaje
 * shows the sender frame, and TGLiquidacion shows the message frame. The city list panel, its
 * search bar, the "+" button and the address abbreviation buttons are hooked to the class's own
 * event handlers. Colors and styles are looked up by resource key at run time, so they follow
 * whatever dictionary supplies those keys.
 */
using Xamarin.Forms;

namespace ObveVik
{
	public partial class Remitente : ContentPage
	{
		/// <summary>
		/// Creates every control and assigns the fields used by the rest of the partial class, so
		/// those fields hold no control until this has run.
		/// </summary>
		private void InitializeComponent ()
		{
			// A single converter instance serves two purposes. It is registered under a resource
			// key so it can be looked up by name, and it is also passed directly to the facElect
			// binding below.
			var inverseBooleanConverter = new InverseBooleanConverter ();
			// Assigning a new dictionary replaces any resources the page already had. The
			// converter must therefore be added after this line, or it would be lost.
			Resources = new ResourceDictionary ();
			Resources.Add ("inverseBooleanConverter", inverseBooleanConverter);
			Title = "Origen";

			// Named sizes are platform-dependent numbers, and they are resolved per control type.
			// Labels and entries can get different Medium values, so each is computed once here
			// and reused below.
			var labelMedium = Device.GetNamedSize (NamedSize.Medium, typeof(Label));
			var entryMedium = Device.GetNamedSize (NamedSize.Medium, typeof(Entry));

			// Spacing 0 means every vertical gap between sections comes from each child's own
			// padding or margin, not from the stack.
			var contenido = new StackLayout {
				Spacing = 0,
				VerticalOptions = LayoutOptions.StartAndExpand,
				Padding = new Thickness (0),
				Margin = new Thickness (10, 5, 10, 10)
			};

			// Electronic invoicing title
			facElect = new Label {
				Text = "Facturación Electronica",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				FontAttributes = FontAttributes.Bold
			};
			// The inverse converter hides this heading when ConFacturacionAlternativa is true.
			// CheckFE binds the same property without a converter, so for any boolean value
			// exactly one of the two is shown. For example, true becomes false here, so the
			// heading is hidden and the checkbox is visible.
			facElect.SetBinding (VisualElement.IsVisibleProperty, new Binding ("ConFacturacionAlternativa", converter: inverseBooleanConverter));
			// A dynamic resource keeps tracking the "Blu_oscuro" key, so replacing that resource
			// later recolors the text without rebuilding the page.
			facElect.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			contenido.Children.Add (facElect);

			// Client frame
			var datosCliente = new StackLayout ();

			// The negative left, top and right margins of 10 cancel the 10-unit padding the
			// enclosing frame gets later. The title band therefore reaches the frame's edges, with
			// a fixed requested height of 60.
			lblTituloCliente = new Label {
				Margin = new Thickness (-10, -10, -10, 0),
				Text = "Cliente",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				HeightRequest = 60,
				FontAttributes = FontAttributes.Bold
			};
			lblTituloCliente.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			// The style comes from the "LabelContenido" resource. The text color set directly on
			// this label is a local value, and a local value wins over any color setter in that
			// style.
			lblTituloCliente.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			datosCliente.Children.Add (lblTituloCliente);

			var gridCliente = new Grid ();
			gridCliente.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			gridCliente.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			// The two star columns split the width 0.6 to 0.4. On a 300-unit-wide grid, before
			// column spacing, that gives about 180 for the client label and 120 for the checkbox.
			gridCliente.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (0.6, GridUnitType.Star) });
			gridCliente.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (0.4, GridUnitType.Star) });

			lblCliente = new Label {
				Text = "Cliente",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			Grid.SetColumn (lblCliente, 0);
			Grid.SetRow (lblCliente, 0);
			lblCliente.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			gridCliente.Children.Add (lblCliente);

			CheckFE = new XLabs.Forms.Controls.CheckBox {
				CheckedText = "Fac. Electrónica",
				UncheckedText = "Fac. Electrónica"
			};
			Grid.SetColumn (CheckFE, 1);
			Grid.SetRow (CheckFE, 0);
			// Without a converter, the checkbox is visible exactly when ConFacturacionAlternativa
			// is true, which is the opposite of the facElect heading.
			CheckFE.SetBinding (VisualElement.IsVisibleProperty, new Binding ("ConFacturacionAlternativa"));
			CheckFE.SetDynamicResource (XLabs.Forms.Controls.CheckBox.TextColorProperty, "Blu_oscuro");
			// Checked is bound to TGLiquidacion, the same property that controls the message
			// frame's visibility near the end of this method.
			CheckFE.SetBinding (XLabs.Forms.Controls.CheckBox.CheckedProperty, new Binding ("TGLiquidacion"));
			gridCliente.Children.Add (CheckFE);

			txtCliente = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn (txtCliente, 0);
			// Spanning both columns of row 1 lets the client value use the full width under both
			// the label and the checkbox.
			Grid.SetColumnSpan (txtCliente, 2);
			Grid.SetRow (txtCliente, 1);
			// Client data are shown in Labels rather than Entries, so this frame is display-only.
			// Each value comes from the context property named in its binding path.
			txtCliente.SetBinding (Label.TextProperty, new Binding ("Cliente"));
			txtCliente.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			gridCliente.Children.Add (txtCliente);

			datosCliente.Children.Add (gridCliente);

			var stackNit = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			lblNit = new Label {
				Text = "Nit o Cédula",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			lblNit.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackNit.Children.Add (lblNit);
			txtNit = new Label ();
			txtNit.SetBinding (Label.TextProperty, new Binding ("Identificacion"));
			txtNit.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			txtNit.HorizontalOptions = LayoutOptions.FillAndExpand;
			stackNit.Children.Add (txtNit);
			datosCliente.Children.Add (stackNit);

			var stackContacto = new StackLayout {
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			lblContacto = new Label {
				Text = "Contacto",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			lblContacto.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackContacto.Children.Add (lblContacto);
			txtContacto = new Label ();
			txtContacto.SetBinding (Label.TextProperty, new Binding ("Contacto"));
			txtContacto.HorizontalOptions = LayoutOptions.FillAndExpand;
			txtContacto.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			stackContacto.Children.Add (txtContacto);
			datosCliente.Children.Add (stackContacto);

			// City and the button that shows the city list
			var filaCiudad = new StackLayout {
				Orientation = StackOrientation.Horizontal
			};
			// FillAndExpand lets the city column take all the horizontal space the fixed 45-wide
			// button column does not use.
			var stackCiudad = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			// The city caption uses the "LabelTitulo" style instead of the explicit size, bold and
			// color settings the other captions get. It and its value label are locals, so nothing
			// outside this method can reach them.
			var lblCiudad = new Label {
				HorizontalOptions = LayoutOptions.Start,
				Text = "Ciudad"
			};
			lblCiudad.SetDynamicResource (VisualElement.StyleProperty, "LabelTitulo");
			stackCiudad.Children.Add (lblCiudad);
			var txtCiudad = new Label ();
			txtCiudad.SetBinding (Label.TextProperty, new Binding ("Ciudad"));
			txtCiudad.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			stackCiudad.Children.Add (txtCiudad);
			filaCiudad.Children.Add (stackCiudad);

			var stackBoton = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 0,
				Padding = new Thickness (0, 10),
				WidthRequest = 45
			};
			btnVer = new Button {
				Text = "+"
			};
			// Clicking the "+" button invokes btnVer_Clicked.
			btnVer.Clicked += btnVer_Clicked;
			stackBoton.Children.Add (btnVer);
			filaCiudad.Children.Add (stackBoton);
			datosCliente.Children.Add (filaCiudad);

			// The city panel starts hidden. This method binds nothing to its IsVisible, so it
			// changes only when code sets the property directly through the LasCiudadesOrigen
			// field.
			LasCiudadesOrigen = new StackLayout {
				VerticalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				IsVisible = false
			};
			barraBusquedaCiudadesOrigen = new SearchBar {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				WidthRequest = 250,
				TextColor = Color.Black
			};
			// OnSearch runs on every text change of the search bar, including each keystroke and
			// clearing.
			barraBusquedaCiudadesOrigen.TextChanged += OnSearch;
			LasCiudadesOrigen.Children.Add (barraBusquedaCiudadesOrigen);
			// Rows are fixed at 25 units high. The minimum height request of 100 leaves room for
			// about four rows when layout squeezes the list.
			CiudadesOrigenListView = new ListView {
				BackgroundColor = Color.White,
				RowHeight = 25,
				MinimumHeightRequest = 100
			};
			// The list shows whatever collection ListaCiudadesOrigenFiltradas holds. The binding
			// refreshes when the context raises a change notification for that name, and a tapped
			// row reaches CiudadesOrigenListView_ItemTapped.
			CiudadesOrigenListView.SetBinding (ListView.ItemsSourceProperty, new Binding ("ListaCiudadesOrigenFiltradas", BindingMode.TwoWay));
			CiudadesOrigenListView.ItemTapped += CiudadesOrigenListView_ItemTapped;
			LasCiudadesOrigen.Children.Add (CiudadesOrigenListView);
			datosCliente.Children.Add (LasCiudadesOrigen);

			var stackDireccion = new StackLayout {
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			lblDireccion = new Label {
				Text = "Dirección",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			lblDireccion.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackDireccion.Children.Add (lblDireccion);
			txtDireccion = new Label ();
			txtDireccion.SetBinding (Label.TextProperty, new Binding ("Direccion"));
			txtDireccion.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			txtDireccion.HorizontalOptions = LayoutOptions.FillAndExpand;
			stackDireccion.Children.Add (txtDireccion);
			datosCliente.Children.Add (stackDireccion);

			var filaTelefonos = new StackLayout {
				Orientation = StackOrientation.Horizontal
			};
			var stackTelefono = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0)
			};
			lblTelefono = new Label {
				Text = "Teléfono",
				FontSize = labelMedium,
				FontAttributes = FontAttributes.Bold
			};
			lblTelefono.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackTelefono.Children.Add (lblTelefono);
			txtTelefono = new Label ();
			txtTelefono.SetBinding (Label.TextProperty, new Binding ("Telefono"));
			txtTelefono.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			stackTelefono.Children.Add (txtTelefono);
			filaTelefonos.Children.Add (stackTelefono);

			var stackCelular = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0)
			};
			lblCelular = new Label {
				Text = "Celular",
				FontSize = labelMedium,
				FontAttributes = FontAttributes.Bold
			};
			lblCelular.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackCelular.Children.Add (lblCelular);
			txtCelular = new Label ();
			txtCelular.SetBinding (Label.TextProperty, new Binding ("Celular"));
			txtCelular.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			stackCelular.Children.Add (txtCelular);
			filaTelefonos.Children.Add (stackCelular);
			datosCliente.Children.Add (filaTelefonos);

			var stackEmail = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			lblEmail = new Label {
				Text = "Email",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			lblEmail.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackEmail.Children.Add (lblEmail);
			txtEmail = new Label ();
			txtEmail.SetBinding (Label.TextProperty, new Binding ("Email"));
			txtEmail.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			txtEmail.HorizontalOptions = LayoutOptions.FillAndExpand;
			stackEmail.Children.Add (txtEmail);
			datosCliente.Children.Add (stackEmail);

			// The frame's padding of 10 is what the client title's negative margin offsets. The
			// frame's vertical margins separate it from the frames around it.
			frmRemitente = new Frame {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				CornerRadius = 15f
			};
			frmRemitente.SetDynamicResource (Frame.BorderColorProperty, "Blu_fondo");
			frmRemitente.Padding = new Thickness (10);
			frmRemitente.Margin = new Thickness (0, 10, 0, 10);
			frmRemitente.Content = datosCliente;
			contenido.Children.Add (frmRemitente);

			// Sender frame
			frmCorretaje = new Frame ();
			// The sender frame is shown only while Corretaje is true. Its entries stay bound while
			// it is hidden, since only visibility changes.
			frmCorretaje.SetBinding (VisualElement.IsVisibleProperty, new Binding ("Corretaje"));
			frmCorretaje.HorizontalOptions = LayoutOptions.FillAndExpand;
			frmCorretaje.CornerRadius = 15f;
			frmCorretaje.SetDynamicResource (Frame.BorderColorProperty, "Blu_fondo");
			frmCorretaje.Padding = new Thickness (10);
			frmCorretaje.Margin = new Thickness (0, 10, 0, 10);

			var datosRemitente = new StackLayout ();

			// This uses the same full-width title band as the client frame: negative margins
			// offset this frame's padding of 10.
			lblRemitente = new Label {
				Margin = new Thickness (-10, -10, -10, 0),
				Text = "Remitente",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				HeightRequest = 60,
				FontAttributes = FontAttributes.Bold
			};
			lblRemitente.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			lblRemitente.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			datosRemitente.Children.Add (lblRemitente);

			var stackNombre = new StackLayout {
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			lblNombreRemitente = new Label {
				Text = "Nombre",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			lblNombreRemitente.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackNombre.Children.Add (lblNombreRemitente);
			entNombreRemitente = new Entry ();
			// Entry.Text binds two-way by default, so typing writes back to NombreRemitente as
			// well as displaying it.
			entNombreRemitente.SetBinding (Entry.TextProperty, new Binding ("NombreRemitente"));
			entNombreRemitente.HorizontalOptions = LayoutOptions.FillAndExpand;
			entNombreRemitente.FontSize = entryMedium;
			entNombreRemitente.SetDynamicResource (Entry.TextColorProperty, "Blu_oscuro");
			stackNombre.Children.Add (entNombreRemitente);
			datosRemitente.Children.Add (stackNombre);

			var stackCedula = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			lblCedulaRemitente = new Label {
				Text = "Cédula o Nit",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			lblCedulaRemitente.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackCedula.Children.Add (lblCedulaRemitente);
			entCedulaRemitente = new Entry ();
			entCedulaRemitente.SetBinding (Entry.TextProperty, new Binding ("IdentificacionRemitente"));
			// Numeric only selects the on-screen keyboard layout and does not by itself reject
			// other characters. MaxLength caps the entry at 10 characters, and CedulaValidator
			// adds its own checks on top.
			entCedulaRemitente.Keyboard = Keyboard.Numeric;
			entCedulaRemitente.MaxLength = 10;
			entCedulaRemitente.HorizontalOptions = LayoutOptions.FillAndExpand;
			entCedulaRemitente.FontSize = entryMedium;
			entCedulaRemitente.SetDynamicResource (Entry.TextColorProperty, "Blu_oscuro");
			entCedulaRemitente.Behaviors.Add (new CedulaValidator ());
			stackCedula.Children.Add (entCedulaRemitente);
			datosRemitente.Children.Add (stackCedula);

			var stackDireccionRemitente = new StackLayout {
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			lblDireccionRemitente = new Label {
				Text = "Dirección",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			lblDireccionRemitente.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackDireccionRemitente.Children.Add (lblDireccionRemitente);
			dirRem = new Entry ();
			dirRem.SetBinding (Entry.TextProperty, new Binding ("DireccionRemitente"));
			dirRem.HorizontalOptions = LayoutOptions.FillAndExpand;
			dirRem.FontSize = entryMedium;
			dirRem.SetDynamicResource (Entry.TextColorProperty, "Blu_oscuro");
			stackDireccionRemitente.Children.Add (dirRem);

			// Address abbreviation buttons
			var scrollBotones = new ScrollView {
				InputTransparent = false,
				Orientation = ScrollOrientation.Horizontal,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Never
			};
			var botones = new StackLayout {
				Orientation = StackOrientation.Horizontal
			};
			// Each abbreviation button has its own click handler, so adding a button means
			// creating it, wiring its handler and adding it to the stack.
			btnCr = new Button { Text = "Cr", WidthRequest = 60 };
			btnCr.Clicked += btnCr_Clicked;
			botones.Children.Add (btnCr);
			btnCll = new Button { Text = "Cll", WidthRequest = 60 };
			btnCll.Clicked += btnCll_Clicked;
			botones.Children.Add (btnCll);
			btnGuion = new Button { Text = "-", WidthRequest = 60 };
			btnGuion.Clicked += btnGuion_Clicked;
			botones.Children.Add (btnGuion);
			btnNo = new Button { Text = "#", WidthRequest = 60 };
			btnNo.Clicked += btnNo_Clicked;
			botones.Children.Add (btnNo);
			btnAv = new Button { Text = "Av", WidthRequest = 60 };
			btnAv.Clicked += btnAv_Clicked;
			botones.Children.Add (btnAv);
			btnTr = new Button { Text = "Tr", WidthRequest = 60 };
			btnTr.Clicked += btnTr_Clicked;
			botones.Children.Add (btnTr);
			btnInt = new Button { Text = "Int", WidthRequest = 60 };
			btnInt.Clicked += btnInt_Clicked;
			botones.Children.Add (btnInt);
			btnApto = new Button { Text = "Apto", WidthRequest = 60 };
			btnApto.Clicked += btnApto_Clicked;
			botones.Children.Add (btnApto);
			scrollBotones.Content = botones;
			stackDireccionRemitente.Children.Add (scrollBotones);
			datosRemitente.Children.Add (stackDireccionRemitente);

			var stackTelefonoRemitente = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0)
			};
			lblTelefonoRemitente = new Label {
				Text = "Teléfono",
				FontSize = labelMedium,
				FontAttributes = FontAttributes.Bold
			};
			lblTelefonoRemitente.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackTelefonoRemitente.Children.Add (lblTelefonoRemitente);
			entTelefonoRemitente = new Entry ();
			entTelefonoRemitente.SetBinding (Entry.TextProperty, new Binding ("TelefonoRemitente"));
			entTelefonoRemitente.Keyboard = Keyboard.Numeric;
			entTelefonoRemitente.HorizontalOptions = LayoutOptions.FillAndExpand;
			entTelefonoRemitente.FontSize = entryMedium;
			entTelefonoRemitente.SetDynamicResource (Entry.TextColorProperty, "Blu_oscuro");
			// The 10-character limit for the phone is set on the attached behavior, not on the
			// entry's own MaxLength as for the ID entry.
			entTelefonoRemitente.Behaviors.Add (new EntryLengthValidatorBehavior { MaxLength = 10 });
			stackTelefonoRemitente.Children.Add (entTelefonoRemitente);
			datosRemitente.Children.Add (stackTelefonoRemitente);

			var stackEmailRemitente = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};
			lblEmailRemitente = new Label {
				Text = "Email",
				FontSize = labelMedium,
				HorizontalOptions = LayoutOptions.Start,
				FontAttributes = FontAttributes.Bold
			};
			lblEmailRemitente.SetDynamicResource (Label.TextColorProperty, "Blu_oscuro");
			stackEmailRemitente.Children.Add (lblEmailRemitente);
			entEmailRemitente = new Entry ();
			entEmailRemitente.SetBinding (Entry.TextProperty, new Binding ("EmailRemitente"));
			// The Email keyboard changes only the input layout. EmailValidator is the behavior
			// attached to check what is typed.
			entEmailRemitente.Keyboard = Keyboard.Email;
			entEmailRemitente.HorizontalOptions = LayoutOptions.FillAndExpand;
			entEmailRemitente.FontSize = entryMedium;
			entEmailRemitente.SetDynamicResource (Entry.TextColorProperty, "Blu_oscuro");
			entEmailRemitente.Behaviors.Add (new EmailValidator ());
			stackEmailRemitente.Children.Add (entEmailRemitente);
			datosRemitente.Children.Add (stackEmailRemitente);

			frmCorretaje.Content = datosRemitente;
			contenido.Children.Add (frmCorretaje);

			// Electronic invoicing message
			lblMensaje = new Frame ();
			// With OneWay mode, the frame only reads TGLiquidacion and is visible while it is
			// true. That is the same property the client checkbox's Checked is bound to.
			lblMensaje.SetBinding (VisualElement.IsVisibleProperty, new Binding ("TGLiquidacion", BindingMode.OneWay));
			lblMensaje.HorizontalOptions = LayoutOptions.FillAndExpand;
			lblMensaje.CornerRadius = 15f;
			lblMensaje.BorderColor = Color.Gray;
			lblMensaje.Padding = new Thickness (10);
			var txtMensaje = new Label ();
			txtMensaje.SetBinding (Label.TextProperty, new Binding ("MensajeFE"));
			txtMensaje.SetDynamicResource (VisualElement.StyleProperty, "LabelContenido");
			// The white background and red text are local values, so they win over any color the
			// "LabelContenido" style sets.
			txtMensaje.BackgroundColor = Color.White;
			txtMensaje.TextColor = Color.Red;
			txtMensaje.HorizontalOptions = LayoutOptions.FillAndExpand;
			lblMensaje.Content = txtMensaje;
			contenido.Children.Add (lblMensaje);

			// The whole stack sits in a vertical ScrollView, so forms taller than the screen, such
			// as when the city list or the sender frame is shown, can be scrolled.
			var scroll = new ScrollView {
				InputTransparent = false,
				Orientation = ScrollOrientation.Vertical,
				Content = contenido
			};
			// The page content is assigned last, after the full tree and all bindings are in
			// place.
			Content = scroll;
		}
	}
}
