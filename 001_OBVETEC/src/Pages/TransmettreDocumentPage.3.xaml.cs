using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using OBVETEC.Control;
using OBVETEC.Converters;

namespace OBVETEC.Pages
{
    public partial class TransmettreDocumentPage : ContentPage
	{
		/// <summary>
		/// Fields hold controls that event handlers in the other part of this partial class reach
		/// directly; the rest of the tree lives only in locals.
		/// </summary>
		private CustomPicker pickerDomaines;
		private CustomPicker pickerTypeDocument;
		private CustomPicker pickerAyantDroit;
		private StackLayout StackSelectType1;
		private Image ImgtakePicture1;
		private Image ImgPieceJointe1;
		private Image Imgdelete1;
		private MyImage ImgResult1;
		private PdfWebView pdfWebView;

		private static object GetAppResource(string key)
		{
			return Application.Current.Resources[key];
		}

		private static string Translate(string key)
		{
			// The extension is asked for its value directly with no service provider, so the key
			// resolves once when the page is built.
			return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
		}

		private static Label CreateFieldLabel(string key)
		{
			return new Label
			{
				Text = Translate(key),
				Margin = new Thickness(15, 5),
				TextColor = (Color)GetAppResource("VioletLegerOBVETEC"),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Start
			};
		}

		/// <summary>
		/// Chevron and padding go through SimpleCustomPicker's attached properties, since
		/// CustomPicker exposes no setters for them.
		/// </summary>
		private static CustomPicker CreatePicker()
		{
			var picker = new CustomPicker
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(15, 0),
				TextColor = (Color)GetAppResource("VioletOBVETEC"),
				BackgroundColor = Color.White
			};
			picker.SetValue(SimpleCustomPicker.ChevronNameProperty, "down_arrow_violet");
			picker.SetValue(SimpleCustomPicker.PaddingProperty, new Thickness(15, 20, 15, 20));
			return picker;
		}

		private static Label CreateInfoLabel(string key)
		{
			return new Label
			{
				Text = Translate(key),
				FontAttributes = FontAttributes.Italic,
				FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				TextColor = (Color)GetAppResource("VioletLegerOBVETEC")
			};
		}

		/// <summary>
		/// Builds the page in code; every binding path resolves against the BindingContext set
		/// elsewhere.
		/// </summary>
		private void InitializeComponent()
		{
			var inverter = new NegateBooleanConverter();
			Resources = new ResourceDictionary();
			Resources.Add("inverter", inverter);
			Shell.SetTitleView(this, new HeaderTitleView());

			// Header
			var headerGrid = new Grid { RowSpacing = 0 };
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			var imgBack = new Image
			{
				AutomationId = "imgBack",
				Source = "fleche_precedent.png",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(10, 10, 0, 10)
			};
			headerGrid.Children.Add(imgBack, 0, 0);

			var backTap = new TapGestureRecognizer();
			backTap.Tapped += Click_Back;
			var backArea = new BoxView
			{
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			backArea.GestureRecognizers.Add(backTap);
			headerGrid.Children.Add(backArea, 0, 0);

			var titleLabel = new Label
			{
				Text = Translate("TransmettreUnJustificatifTitre"),
				Style = (Style)GetAppResource("TitlePageStyle")
			};
			headerGrid.Children.Add(titleLabel, 0, 3, 0, 1);

			var headerLine = new BoxView
			{
				BackgroundColor = (Color)GetAppResource("JauneOBVETEC"),
				HeightRequest = 3,
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			headerGrid.Children.Add(headerLine, 0, 3, 0, 1);

			var indisponibiliteView = new IndisponibiliteView();
			indisponibiliteView.SetBinding(VisualElement.IsVisibleProperty, "IsTransmissionJustificatifIndisponible");

			// Warning
			var warningGrid = new Grid();
			warningGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			warningGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
			var warningImage = new Image
			{
				Source = "attention.png",
				Margin = new Thickness(20, 5, 5, 5),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			warningGrid.Children.Add(warningImage, 0, 0);
			var warningLabel = new Label
			{
				Text = Translate("TransmettreDocumentPageAttentionTexte"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = Color.Gray,
				Margin = new Thickness(5),
				FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
				FontAttributes = FontAttributes.Italic
			};
			warningGrid.Children.Add(warningLabel, 1, 0);
			var warningStack = new StackLayout();
			warningStack.Children.Add(warningGrid);

			// Form
			var formStack = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };

			formStack.Children.Add(CreateFieldLabel("TransmettreUnJustificatifDomaineLabel"));

			pickerDomaines = CreatePicker();
			pickerDomaines.SelectedIndexChanged += pickerDomaines_SelectedIndexChanged;
			pickerDomaines.SetBinding(CustomPicker.ItemsSourceProperty, "ListDomaines");
			formStack.Children.Add(pickerDomaines);

			var typeDocumentLabel = CreateFieldLabel("TransmettreUnJustificatifTypeDocumentLabel");
			typeDocumentLabel.SetBinding(VisualElement.IsVisibleProperty, "HasTypeDocument");
			formStack.Children.Add(typeDocumentLabel);

			pickerTypeDocument = CreatePicker();
			pickerTypeDocument.SetBinding(VisualElement.IsEnabledProperty, "IsDomaineSelected");
			pickerTypeDocument.SelectedIndexChanged += pickerTypeDocument_SelectedIndexChanged;
			pickerTypeDocument.SetBinding(CustomPicker.ItemsSourceProperty, "ListTypeDocument");
			pickerTypeDocument.SetBinding(VisualElement.IsVisibleProperty, "HasTypeDocument");
			formStack.Children.Add(pickerTypeDocument);

			formStack.Children.Add(CreateFieldLabel("TransmettreUnJustificatifAyantDroitLabel"));

			pickerAyantDroit = CreatePicker();
			pickerAyantDroit.SelectedIndexChanged += pickerBeneficiaire_SelectedIndexChanged;
			pickerAyantDroit.SetBinding(CustomPicker.ItemsSourceProperty, "Beneficiaires");
			pickerAyantDroit.SetBinding(CustomPicker.SelectedItemProperty, "SelectedAyantDroit");
			formStack.Children.Add(pickerAyantDroit);

			var fichierLabel = CreateFieldLabel("TransmettreUnJustificatifFichierLabel");
			fichierLabel.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelected", converter: inverter);
			formStack.Children.Add(fichierLabel);

			// Attachment selector
			var attachmentGrid = new Grid
			{
				Margin = new Thickness(15, 0),
				ColumnSpacing = 0
			};
			attachmentGrid.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelectable");
			attachmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
			attachmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			attachmentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });

			var attachmentFieldStack = new StackLayout
			{
				Padding = new Thickness(1, 1, 0, 1),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = (Color)GetAppResource("VioletLegerOBVETEC")
			};
			var attachmentFieldTap = new TapGestureRecognizer();
			attachmentFieldTap.Tapped += Button_Pj1_Clicked;
			attachmentFieldStack.GestureRecognizers.Add(attachmentFieldTap);

			var attachmentEditor = new MyEditor
			{
				BackgroundColor = Color.White,
				HeightRequest = 43,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = (Color)GetAppResource("VioletLegerChampNonSelectionneOBVETEC"),
				Text = Translate("TransmettreDocumentPagePlaceholderFichier"),
				IsEnabled = false
			};
			attachmentEditor.SetValue(MyEditor.LeftPaddingProperty, 15);
			attachmentFieldStack.Children.Add(attachmentEditor);
			attachmentGrid.Children.Add(attachmentFieldStack, 0, 0);

			var attachmentImage = new Image
			{
				Source = "joindre_fichier.png",
				Aspect = Aspect.AspectFill,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			var attachmentImageTap = new TapGestureRecognizer();
			attachmentImageTap.Tapped += Button_Pj1_Clicked;
			attachmentImage.GestureRecognizers.Add(attachmentImageTap);
			attachmentGrid.Children.Add(attachmentImage, 1, 0);
			formStack.Children.Add(attachmentGrid);

			// Source choice: camera or files
			StackSelectType1 = new StackLayout { VerticalOptions = LayoutOptions.Start };
			StackSelectType1.SetBinding(VisualElement.IsVisibleProperty, "SelectWherePicture1");
			var selectTypeGrid = new Grid();
			selectTypeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
			selectTypeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			selectTypeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			ImgtakePicture1 = new Image
			{
				Source = "Icone_Appareil_Enable.png",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End
			};
			ImgtakePicture1.SetBinding(VisualElement.IsVisibleProperty, "NotShowImageResult1");
			var takePictureTap = new TapGestureRecognizer();
			takePictureTap.Tapped += PieceJointes1_Tapped;
			ImgtakePicture1.GestureRecognizers.Add(takePictureTap);
			selectTypeGrid.Children.Add(ImgtakePicture1, 0, 0);

			ImgPieceJointe1 = new Image
			{
				Source = "ico_dossier.png",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End
			};
			ImgPieceJointe1.SetBinding(VisualElement.IsVisibleProperty, "NotShowImageResult1");
			var pieceJointeTap = new TapGestureRecognizer();
			pieceJointeTap.Tapped += PieceJointesLib1_Tapped;
			ImgPieceJointe1.GestureRecognizers.Add(pieceJointeTap);
			selectTypeGrid.Children.Add(ImgPieceJointe1, 1, 0);

			StackSelectType1.Children.Add(selectTypeGrid);
			formStack.Children.Add(StackSelectType1);

			// File size and type notes
			var fileInfoStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Margin = new Thickness(15, 5, 15, 0)
			};
			fileInfoStack.Children.Add(CreateInfoLabel("TransmettreUnJustificatifTailleFichierLabel"));
			fileInfoStack.Children.Add(CreateInfoLabel("TransmettreUnJustificatifTypeFichierLabel"));
			formStack.Children.Add(fileInfoStack);

			// Preview
			Imgdelete1 = new Image
			{
				Source = "delete_pj.png",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End
			};
			Imgdelete1.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelected");
			var deleteTap = new TapGestureRecognizer();
			deleteTap.Tapped += PieceJointes1_Remove;
			Imgdelete1.GestureRecognizers.Add(deleteTap);

			ImgResult1 = new MyImage
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(15)
			};
			ImgResult1.SetBinding(Image.SourceProperty, "Picture1.Picture");
			ImgResult1.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelectedImage");

			pdfWebView = new PdfWebView
			{
				Margin = new Thickness(10, 5),
				HeightRequest = 500,
				WidthRequest = 500,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			pdfWebView.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelectedPDF");

			var scrollContent = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
			scrollContent.Children.Add(warningStack);
			scrollContent.Children.Add(formStack);
			scrollContent.Children.Add(Imgdelete1);
			scrollContent.Children.Add(ImgResult1);
			scrollContent.Children.Add(pdfWebView);

			var scrollView = new ScrollView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Content = scrollContent
			};

			// Buttons
			var buttonsGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
			buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			var retourButton = new Button
			{
				Text = Translate("TransmettreUnJustificatifAnnulerBoutonLabel"),
				TextColor = (Color)GetAppResource("VioletLegerOBVETEC"),
				BackgroundColor = (Color)GetAppResource("GrisLegerOBVETEC"),
				Style = (Style)GetAppResource("RoundedButton")
			};
			retourButton.Clicked += Button_Retour_Clicked;
			buttonsGrid.Children.Add(retourButton, 0, 0);

			var validerButton = new Button
			{
				Text = Translate("TransmettreUnJustificatifValiderBoutonLabel"),
				TextColor = (Color)GetAppResource("ColorFFF"),
				BackgroundColor = (Color)GetAppResource("VioletLegerOBVETEC"),
				Style = (Style)GetAppResource("RoundedButton")
			};
			validerButton.Clicked += Button_Valider_Clicked;
			buttonsGrid.Children.Add(validerButton, 1, 0);

			var buttonsRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			buttonsRow.Children.Add(buttonsGrid);

			var buttonsStack = new StackLayout
			{
				Margin = new Thickness(10),
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			buttonsStack.Children.Add(buttonsRow);

			var barView = new ContentView { Content = new BarPage { IsMessagerie = true } };

			// Page
			var mainStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0
			};
			AbsoluteLayout.SetLayoutFlags(mainStack, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(mainStack, new Rectangle(0, 0, 1, 1));
			mainStack.Children.Add(headerGrid);
			mainStack.Children.Add(indisponibiliteView);
			mainStack.Children.Add(scrollView);
			mainStack.Children.Add(buttonsStack);
			mainStack.Children.Add(barView);

			var activityIndicator = new ActivityIndicatorApp();
			activityIndicator.SetBinding(ActivityIndicatorApp.IsBusyProperty, "IsBusy");

			var rootLayout = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : default(Thickness)
			};
			rootLayout.Children.Add(mainStack);
			rootLayout.Children.Add(activityIndicator);

			Content = rootLayout;
		}
	}
}
