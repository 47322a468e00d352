/*
 * Builds a ResourceDictionary's named styles in code, registering Label, Grid, BoxView and
 * FlexLayout styles under string keys with Add. Each setter is made by Set. Font sizes come from
 * FontSizeForIdiom, which picks the phone or tablet value once, at build time. Colors and fonts
 * come from FindResource, which looks first in this dictionary and then in the application's
 * resources, and throws if neither has the key. So every key passed to FindResource must already
 * be present in one of them before InitializeCodeStyles runs, or style building stops at that
 * point.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace AppThemes
{
	public partial class ControlThemes : ResourceDictionary
	{
		/// <summary>
		/// Adds every style in sequence, each under a distinct key, so this dictionary must not
		/// already hold any of them. If a FindResource call throws partway through, the styles
		/// before it stay added and the ones after it are never created.
		/// </summary>
		void InitializeCodeStyles ()
		{
			// A LineHeight of -1 is Label's default, meaning no override, so only Android gets the
			// 1.25 multiplier here.
			Add ("LabelStyle", new Style (typeof (Label)) {
				Setters = {
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.LineHeightProperty, Device.RuntimePlatform == Device.Android ? 1.25 : -1d),
					Set (Label.TextColorProperty, Color.Gray)
				}
			});

			// Each FindResource call resolves its value once, now; the style keeps that object and
			// does not follow later changes to the resource.
			Add ("HeaderLabelStyle", new Style (typeof (Label)) {
				Setters = {
					Set (Label.TextColorProperty, FindResource ("Gray-Black")),
					Set (Label.FontFamilyProperty, FindResource ("HelveticaRoundedLTStd-Bd")),
					Set (Label.FontSizeProperty, 14d),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.LineHeightProperty, 1.25),
					Set (View.MarginProperty, new Thickness (0, 16, 0, 8))
				}
			});

			// Phone and tablet both get 20, but any other idiom, such as desktop or TV, falls back
			// to Label's default font size.
			Add ("IconLabelStyle", new Style (typeof (Label)) {
				Setters = {
					Set (View.MarginProperty, new Thickness (0)),
					Set (Label.FontSizeProperty, FontSizeForIdiom (20, 20)),
					Set (Label.VerticalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.TextColorProperty, Color.Gray),
					Set (VisualElement.HeightRequestProperty, 100d),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.FontFamilyProperty, FindResource ("MedIcons"))
				}
			});

			Add ("DescriptionLabelStyle", new Style (typeof (Label)) {
				Setters = {
					Set (Label.TextColorProperty, Color.LightGray),
					Set (Label.FontFamilyProperty, FindResource ("Montserrat-Medium")),
					Set (Label.FontSizeProperty, 16d),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (Label.LineHeightProperty, 1.25)
				}
			});

			Add ("LargeIconLabelStyle", new Style (typeof (Label)) {
				Setters = {
					Set (View.MarginProperty, new Thickness (0)),
					Set (Label.FontSizeProperty, FontSizeForIdiom (50, 100)),
					Set (Label.VerticalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.TextColorProperty, Color.Gray),
					Set (VisualElement.HeightRequestProperty, 100d),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.FontFamilyProperty, FindResource ("MedIcons"))
				}
			});

			// The font family is a literal family name, not a resource key, so unlike
			// HeaderLabelStyle it needs no matching resource. On iOS the line height stays at the
			// default (-1), and other platforms get 1.5.
			Add ("ProfileLabelStyle", new Style (typeof (Label)) {
				Setters = {
					Set (Label.FontFamilyProperty, "HelveticaRoundedLTStd-Bd"),
					Set (Label.FontSizeProperty, FontSizeForIdiom (13, 20)),
					Set (Label.FontAttributesProperty, FontAttributes.Bold),
					Set (Label.TextColorProperty, Color.Maroon),
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Start),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
					Set (Label.LineHeightProperty, Device.RuntimePlatform == Device.iOS ? -1d : 1.5)
				}
			});

			Add ("SeparatorStyle", new Style (typeof (BoxView)) {
				Setters = {
					Set (VisualElement.HeightRequestProperty, 1d),
					Set (VisualElement.BackgroundColorProperty, FindResource ("Gray-F0"))
				}
			});

			Add ("CardFlex", new Style (typeof (FlexLayout)));

			Add ("ProfileLabelhHeadingStyle", new Style (typeof (Label)) {
				Setters = {
					Set (Label.FontFamilyProperty, "HelveticaRoundedLTStd-Bd"),
					Set (Label.FontSizeProperty, FontSizeForIdiom (13, 20)),
					Set (Label.LineBreakModeProperty, LineBreakMode.WordWrap),
					Set (View.MarginProperty, new Thickness (0, 2, 0, 0)),
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Start),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
					Set (Label.LineHeightProperty, Device.RuntimePlatform == Device.iOS ? -1d : 1.5)
				}
			});

			Add ("ListViewTemplateGrid", new Style (typeof (Grid)) {
				Setters = {
					Set (Grid.RowSpacingProperty, 6d),
					Set (View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand),
					Set (Layout.PaddingProperty, new Thickness (3, 1, 1, 1))
				}
			});

			Add ("ReadingLarge", new Style (typeof (Label)) {
				Setters = {
					Set (View.HorizontalOptionsProperty, LayoutOptions.Start),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
					Set (Label.FontFamilyProperty, "HelveticaRoundedLTStd-Bd"),
					Set (Label.FontSizeProperty, FontSizeForIdiom (18, 24)),
					Set (View.MarginProperty, new Thickness (1, 3, 1, 1)),
					Set (Label.TextColorProperty, Color.Black)
				}
			});

			Add ("SmallMedium", new Style (typeof (Label)) {
				Setters = {
					Set (View.HorizontalOptionsProperty, LayoutOptions.Start),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
					Set (Label.FontSizeProperty, FontSizeForIdiom (12, 15)),
					Set (View.MarginProperty, new Thickness (1, 3, 1, 1)),
					Set (Label.TextColorProperty, Color.Black)
				}
			});

			Add ("ReadingMedium", new Style (typeof (Label)) {
				Setters = {
					Set (View.HorizontalOptionsProperty, LayoutOptions.Start),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
					Set (Label.FontFamilyProperty, "HelveticaforTargetBold"),
					Set (Label.FontSizeProperty, FontSizeForIdiom (17, 20)),
					Set (View.MarginProperty, new Thickness (1, 3, 1, 1)),
					Set (Label.TextColorProperty, Color.Black)
				}
			});

			Add ("LargeStatement", new Style (typeof (Label)) {
				Setters = {
					Set (View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.FontFamilyProperty, "HelveticaNeue"),
					Set (Label.FontSizeProperty, FontSizeForIdiom (16, 25)),
					Set (View.MarginProperty, new Thickness (1, 3, 1, 1)),
					Set (Label.TextColorProperty, Color.Maroon)
				}
			});

			Add ("LargeStatementMiddle", new Style (typeof (Label)) {
				Setters = {
					Set (View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.FontFamilyProperty, "HelveticaNeue"),
					Set (Label.FontSizeProperty, FontSizeForIdiom (20, 25)),
					Set (View.MarginProperty, new Thickness (1)),
					Set (Label.FontAttributesProperty, FontAttributes.Bold),
					Set (Label.TextColorProperty, Color.Black)
				}
			});

			Add ("SmallStatement", new Style (typeof (Label)) {
				Setters = {
					Set (View.MarginProperty, new Thickness (2)),
					Set (View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.FontSizeProperty, FontSizeForIdiom (10, 20))
				}
			});

			Add ("SmallestStatement", new Style (typeof (Label)) {
				Setters = {
					Set (View.MarginProperty, new Thickness (2)),
					Set (View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.FontSizeProperty, FontSizeForIdiom (12, 17))
				}
			});

			// Both values come from resources, so "TitleFontSize" must hold a double for FontSize
			// to accept it when the style is applied.
			Add ("ProfileNameLabel", new Style (typeof (Label)) {
				Setters = {
					Set (Label.TextColorProperty, FindResource ("HeaderTextColor")),
					Set (Label.FontSizeProperty, FindResource ("TitleFontSize")),
					Set (Label.HorizontalTextAlignmentProperty, TextAlignment.Center)
				}
			});

			Add ("CardViewGridStyle", new Style (typeof (Grid)) {
				Setters = {
					Set (Layout.PaddingProperty, new Thickness (5)),
					Set (VisualElement.BackgroundColorProperty, Color.White)
				}
			});

			// Unlike ReadingMedium, which passes the same name as a literal family, this one looks
			// it up as a resource key, so a resource named "HelveticaforTargetBold" must exist or
			// FindResource throws here.
			Add ("HeaderLabel", new Style (typeof (Label)) {
				Setters = {
					Set (Label.FontAttributesProperty, FontAttributes.Bold),
					Set (Label.FontAttributesProperty, FontAttributes.Bold),
					Set (Label.FontSizeProperty, 15d),
					Set (Label.TextColorProperty, Color.Black),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (View.MarginProperty, new Thickness (10)),
					Set (Label.FontFamilyProperty, FindResource ("HelveticaforTargetBold"))
				}
			});

			Add ("RoundFlax", new Style (typeof (FlexLayout)) {
				Setters = {
					Set (View.MarginProperty, new Thickness (0)),
					Set (VisualElement.BackgroundColorProperty, Color.Transparent),
					Set (FlexLayout.DirectionProperty, FlexDirection.Column),
					Set (FlexLayout.JustifyContentProperty, FlexJustify.SpaceEvenly)
				}
			});

			// Grid.Column is an attached property, so any label with this style lands in column 2
			// of its parent Grid. The value is a plain int because Column is an int property.
			Add ("VitalSignUnit", new Style (typeof (Label)) {
				Setters = {
					Set (Label.FontSizeProperty, 14d),
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (Grid.ColumnProperty, 2)
				}
			});

			Add ("TextHeading", new Style (typeof (Label)) {
				Setters = {
					Set (Label.FontSizeProperty, 14d),
					Set (Label.TextColorProperty, Color.White),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (Label.VerticalTextAlignmentProperty, TextAlignment.Center)
				}
			});

			// The text binds to ReadingDate on the label's BindingContext. The format uses HH, a
			// 24-hour hour, yet still appends the tt AM/PM designator after a colon.
			Add ("DateHeading", new Style (typeof (Label)) {
				Setters = {
					Set (Label.FontSizeProperty, 14d),
					Set (Label.TextColorProperty, Color.White),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (Label.VerticalTextAlignmentProperty, TextAlignment.Center),
					Set (Label.TextProperty, new Binding ("ReadingDate", stringFormat: "Recorded On: {0:MMM,dd yyyy HH:mm:tt}"))
				}
			});

			Add ("HeaderTitleStyle", new Style (typeof (Label)) {
				Setters = {
					Set (Label.FontSizeProperty, 14d),
					Set (VisualElement.HeightRequestProperty, 20d),
					Set (Label.TextColorProperty, Color.White),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (Label.VerticalTextAlignmentProperty, TextAlignment.Center)
				}
			});

			// With a decimal Value1, G29 drops trailing zeros, so 98.60m shows as "98.6". Compare
			// VitalSingleDecimalValue, which does not.
			Add ("VitalSingleValue", new Style (typeof (Label)) {
				Setters = {
					Set (Grid.ColumnProperty, 1),
					Set (Label.FontAttributesProperty, FontAttributes.Bold),
					Set (Label.FontSizeProperty, 28d),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (Label.TextProperty, new Binding ("Value1", stringFormat: "{0:G29}")),
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (Label.TextColorProperty, Color.Black),
					Set (Label.VerticalTextAlignmentProperty, TextAlignment.Center)
				}
			});

			// With no string format, the value's default text is shown, so a decimal 98.60m keeps
			// its trailing zero as "98.60".
			Add ("VitalSingleDecimalValue", new Style (typeof (Label)) {
				Setters = {
					Set (Grid.ColumnProperty, 1),
					Set (Label.FontAttributesProperty, FontAttributes.Bold),
					Set (Label.FontSizeProperty, 28d),
					Set (View.HorizontalOptionsProperty, LayoutOptions.Center),
					Set (Label.TextProperty, new Binding ("Value1")),
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (Label.TextColorProperty, Color.Black),
					Set (Label.VerticalTextAlignmentProperty, TextAlignment.Center)
				}
			});

			Add ("VitalSignGrid", new Style (typeof (Grid)) {
				Setters = {
					Set (View.MarginProperty, new Thickness (4, 2, 4, 2)),
					Set (VisualElement.BackgroundColorProperty, Color.White),
					Set (Layout.PaddingProperty, new Thickness (3))
				}
			});

			// hh with tt gives a 12-hour clock with AM/PM. DateHeading, by contrast, uses a
			// 24-hour clock.
			Add ("VitalSingleReadingDate", new Style (typeof (Label)) {
				Setters = {
					Set (Label.FontAttributesProperty, FontAttributes.Bold),
					Set (Label.FontSizeProperty, 15d),
					Set (Label.TextColorProperty, Color.Black),
					Set (Label.TextProperty, new Binding ("ReadingDate", stringFormat: "{0:hh:mm tt}")),
					Set (View.VerticalOptionsProperty, LayoutOptions.Center),
					Set (Label.VerticalTextAlignmentProperty, TextAlignment.Center)
				}
			});
		}

		/// <summary>
		/// Wraps a property and a value into a Setter. Nothing here checks that the value suits the
		/// property. This is why numeric literals for double properties are written as 14d and the
		/// like, so the boxed value is a double.
		/// </summary>
		static Setter Set (BindableProperty property, object value)
		{
			return new Setter { Property = property, Value = value };
		}

		/// <summary>
		/// Returns object so the result can go straight into a Setter and can also carry the
		/// property's own default. Traced: FontSizeForIdiom(13, 20) gives 13 on a phone, 20 on a
		/// tablet, and Label.FontSizeProperty.DefaultValue on any other idiom.
		/// </summary>
		static object FontSizeForIdiom (double phone, double tablet)
		{
			switch (Device.Idiom) {
			case TargetIdiom.Phone:
				return phone;
			case TargetIdiom.Tablet:
				return tablet;
			default:
				return Label.FontSizeProperty.DefaultValue;
			}
		}

		/// <summary>
		/// Finds a value this dictionary or the application may define, so styles can refer to
		/// colors and fonts declared elsewhere. A local entry with the same key takes precedence
		/// over the application's.
		/// </summary>
		object FindResource (string key)
		{
			object value;
			if (TryGetValue (key, out value))
				return value;
			// Application.Current or its Resources may be null, for example if this dictionary is
			// built before an Application exists. In that case only the local lookup counts and a
			// missing key falls through to the throw.
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			// The exception carries the missing key in its message.
			throw new KeyNotFoundException ("StaticResource not found for key " + key);
		}
	}
}
