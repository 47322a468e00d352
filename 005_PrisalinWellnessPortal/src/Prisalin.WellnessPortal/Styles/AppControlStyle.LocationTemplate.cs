/*
 * Builds, in code, one list row that shows a place as a card. The card holds its name, vicinity, a
 * tappable website line, a read-only star rating, an open-status line, and two round buttons whose
 * clicks go to handlers on the owning AppControlStyle. LoadDataTemplate assembles the tree and
 * returns the ViewCell, using the static helpers for the shared button shell and its icon content,
 * and GetStaticResource for the card style. Every shown value is bound to a property path on the
 * cell's binding context. root and parentValues must be set before LoadDataTemplate runs, because
 * handlers attach to root and style lookup walks parentValues.
 */
using Syncfusion.SfRating.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Cards;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Prisalin.WellnessPortal.Styles {

	public partial class AppControlStyle : ResourceDictionary {

		private sealed partial class ParentValueScope {
			/// <summary>
			/// root supplies the tap and click handlers, and parentValues is searched front to back
			/// for resources, where the first dictionary holding the key wins.
			/// </summary>
			internal AppControlStyle root; internal object[] parentValues;

			/// <summary>
			/// Each call creates a new ViewCell with its own controls, so no control is shared
			/// between rows; only the handlers on root are common to all rows.
			/// </summary>
			internal object LoadDataTemplate() {
				// The name scope is attached to this cell, so the name "rating" resolves only
				// within the cell it was built for.
				var nameScope = new NameScope();
				var viewCell = new ViewCell();
				NameScope.SetNameScope(viewCell, nameScope);

				var rating = new SfRating();
				((INameScope)nameScope).RegisterName("rating", rating);
				// StyleId takes the registered name only when nothing has set it already.
				if (rating.StyleId == null)
				{
					rating.StyleId = "rating";
				}

				var card = new SfCardView();
				card.SetValue(SfCardView.CornerRadiusProperty, new Thickness(10d));
				// IsOpen is bound here with no converter, and the same path also drives the status
				// label's text colour.
				card.SetBinding(SfCardView.IndicatorColorProperty, new Binding("IsOpen"));
				card.SetValue(SfCardView.IndicatorThicknessProperty, 4d);
				// The style is looked up once, while the cell is built, and is not a dynamic
				// reference, so a later swap of CardViewStyle does not reach cells that already
				// exist.
				card.Style = (Style)GetStaticResource("CardViewStyle");

				var cardGrid = new Grid
				{
					Padding = new Thickness(5d),
					BackgroundColor = Color.White,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					RowSpacing = 1d,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var detailsGrid = new Grid
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					RowSpacing = 3d,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				// Rows 0 to 4 are declared. The children below go to rows 0, 2, 3, 4 and 5, so row
				// 1 has no child.
				for (int i = 0; i < 5; i++)
				{
					detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				}

				var nameLabel = new Label
				{
					Margin = new Thickness(4d, 8d, 4d, 4d),
					FontAttributes = FontAttributes.Bold,
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Opacity = 1d,
					TextColor = Color.Black
				};
				// A dynamic resource lets the font family follow whatever the key maps to at run
				// time.
				nameLabel.SetDynamicResource(Label.FontFamilyProperty, "HelveticaRoundedLTStd-Bd");
				nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
				detailsGrid.Children.Add(nameLabel);

				var vicinityLabel = new Label
				{
					Margin = new Thickness(4d, 1d, 4d, 4d),
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetRow(vicinityLabel, 2);
				vicinityLabel.SetBinding(Label.TextProperty, new Binding("Vicinity"));
				detailsGrid.Children.Add(vicinityLabel);

				var websiteLabel = new Label
				{
					Margin = new Thickness(4d, 1d, 4d, 4d),
					HorizontalOptions = LayoutOptions.StartAndExpand,
					TextColor = Color.FromRgb(0, 0, 238),
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetRow(websiteLabel, 3);
				websiteLabel.SetBinding(Label.TextProperty, new Binding("Website"));
				var websiteTap = new TapGestureRecognizer();
				// Taps from every row go to the same handler on root, and the tapped label is the
				// sender.
				websiteTap.Tapped += root.OnTapWebSite;
				websiteLabel.GestureRecognizers.Add(websiteTap);
				detailsGrid.Children.Add(websiteLabel);

				Grid.SetRow(rating, 4);
				rating.SetValue(SfRating.EnableViewRangeSelectionProperty, false);
				rating.SetValue(SfRating.ItemSizeProperty, 20);
				// Half precision with a read-only control means a bound Rating such as 3.5 shows
				// three and a half filled items, and the user cannot change it.
				rating.SetValue(SfRating.PrecisionProperty, Precision.Half);
				rating.SetValue(SfRating.ReadOnlyProperty, true);
				rating.VerticalOptions = LayoutOptions.Center;
				rating.SetBinding(SfRating.ValueProperty, new Binding("Rating"));
				var ratingSettings = new SfRatingSettings();
				((IDynamicResourceHandler)ratingSettings).SetDynamicResource(SfRatingSettings.RatedFillProperty, "PrimaryAppColor");
				ratingSettings.SetValue(SfRatingSettings.UnRatedFillProperty, Color.LightGray);
				rating.SetValue(SfRating.RatingSettingsProperty, ratingSettings);
				detailsGrid.Children.Add(rating);

				var statusLabel = new Label
				{
					Margin = new Thickness(4d, 8d, 4d, 4d),
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetRow(statusLabel, 5);
				statusLabel.SetBinding(Label.TextProperty, new Binding("OpenStatus"));
				statusLabel.SetBinding(Label.TextColorProperty, new Binding("IsOpen"));
				detailsGrid.Children.Add(statusLabel);

				cardGrid.Children.Add(detailsGrid);

				var buttonGrid = new Grid
				{
					Padding = new Thickness(5d),
					ColumnSpacing = 6d,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					RowSpacing = 0d,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetRow(buttonGrid, 1);
				buttonGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisible", BindingMode.TwoWay));
				// The two equal star weights split the grid width in half after the 6 column
				// spacing. The call button sits in column 0 and the directions button in column 1.
				buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50d, GridUnitType.Star) });
				buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50d, GridUnitType.Star) });

				var callButton = CreateRoundButton();
				callButton.Clicked += root.CallPharmacy;
				var callContent = CreateButtonContent("\uE7CB");
				var phoneLabel = new Label { VerticalOptions = LayoutOptions.Center };
				phoneLabel.SetBinding(Label.TextProperty, new Binding("PhoneNumber"));
				callContent.Children.Add(phoneLabel);
				// The content is the icon label followed by the bound phone number.
				callButton.SetValue(SfButton.ContentProperty, callContent);
				buttonGrid.Children.Add(callButton);

				var directionsButton = CreateRoundButton();
				Grid.SetColumn(directionsButton, 1);
				directionsButton.Clicked += root.ShowDirections;
				var directionsContent = CreateButtonContent("\uE7E0");
				directionsContent.Children.Add(new Label { Text = "Show Direction", VerticalOptions = LayoutOptions.Center });
				directionsButton.SetValue(SfButton.ContentProperty, directionsContent);
				buttonGrid.Children.Add(directionsButton);

				cardGrid.Children.Add(buttonGrid);

				card.SetValue(SfCardView.ContentProperty, cardGrid);
				viewCell.View = card;
				return viewCell;
			}

			/// <summary>
			/// The height is 45 on Android and 35 on iOS, and it stays unset on any other platform.
			/// </summary>
			private static SfButton CreateRoundButton() {
				var button = new SfButton();
				button.SetValue(SfButton.BackgroundColorProperty, Color.White);
				button.SetValue(SfBorder.CornerRadiusProperty, new Thickness(45d));
				button.SetValue(SfBorder.HasShadowProperty, true);
				if (Device.RuntimePlatform == Device.Android)
				{
					button.HeightRequest = 45d;
				}
				else if (Device.RuntimePlatform == Device.iOS)
				{
					button.HeightRequest = 35d;
				}
				button.HorizontalOptions = LayoutOptions.FillAndExpand;
				button.VerticalOptions = LayoutOptions.Center;
				return button;
			}

			/// <summary>
			/// Only the icon label is added here. Callers append their text label after it, so the
			/// icon comes first in the horizontal row.
			/// </summary>
			private static StackLayout CreateButtonContent(string icon) {
				var content = new StackLayout
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.Center
				};
				var iconLabel = new Label
				{
					BackgroundColor = Color.Transparent,
					Text = icon,
					VerticalOptions = LayoutOptions.Center
				};
				iconLabel.SetDynamicResource(VisualElement.StyleProperty, "IconLabelStyle");
				content.Children.Add(iconLabel);
				return content;
			}

			/// <summary>
			/// Entries that are not ResourceDictionary instances are skipped. When no parent holds
			/// the key, the lookup falls back to Application.Current.Resources.
			/// </summary>
			private object GetStaticResource(string key) {
				foreach (var parent in parentValues)
				{
					if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var value))
					{
						return value;
					}
				}
				return Application.Current.Resources[key];
			}
		}
	}
}
