/*
 * Builds the discount detail page in code: an outer grid holds a tappable back title and a scroll
 * view whose inner grid stacks an image, location, entity fields and contact rows. Values come
 * from bindings, and styles and colours are fetched by key through Resource.
 */
using System;

using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

using Ixviren.Helpers;
using Ixviren.ViewModels;

namespace Ixviren.Views
{
    public partial class DiscountsEntityPage : ContentPage
    {
        private void InitializeComponent()
        {
            var notNullOrEmpty = new IsNotNullOrEmptyConverter();
            Resources = new ResourceDictionary();
            Resources.Add("IsNotNullOrEmptyConverter", notNullOrEmpty);

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.NavigationPage.HideNavigationBarSeparatorProperty, true);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var root = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("9*,82*,9*"),
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("4.6*,7*,87.4*,1*")
            };

            // Navigation bar title with back action
            var title = new Label { Style = Resource<Style>("LabelTitleNavBar") };
            if (Device.RuntimePlatform == Device.iOS)
                title.VerticalTextAlignment = TextAlignment.Center;
            var titleText = new FormattedString();
            titleText.Spans.Add(new Span { FontFamily = "Fontello", FontSize = 20, Text = IconFont.IconBack });
            titleText.Spans.Add(new Span { Text = "  " });
            var translated = new Span();
            translated.SetBinding(Span.TextProperty, new TranslateExtension { Text = "Discounts" }.ProvideValue(null));
            titleText.Spans.Add(translated);
            title.FormattedText = titleText;
            var back = new TapGestureRecognizer();
            back.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            title.GestureRecognizers.Add(back);
            Grid.SetRow(title, 1);
            Grid.SetColumn(title, 1);
            root.Children.Add(title);

            var navLine = new BoxView { Style = Resource<Style>("LineNavBar") };
            Grid.SetRow(navLine, 1);
            Grid.SetColumn(navLine, 1);
            root.Children.Add(navLine);

            var content = new Grid
            {
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("9*,82*,9*"),
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("210,10,auto,10,auto,auto,auto,auto,auto,10,auto,auto,10,auto,35")
            };

            var image = new Image { Aspect = Aspect.AspectFill };
            image.SetBinding(Image.SourceProperty, "Entity.ImgDesconto");
            Grid.SetRow(image, 0);
            Grid.SetColumnSpan(image, 3);
            content.Children.Add(image);

            // Island / category
            var category = new Label
            {
                FontFamily = "RobotoBold",
                FontSize = 14,
                TextTransform = TextTransform.Uppercase
            };
            var categoryText = new FormattedString();
            var island = new Span { TextColor = Resource<Color>("Secondary") };
            island.SetBinding(Span.TextProperty, "IslandName");
            categoryText.Spans.Add(island);
            categoryText.Spans.Add(new Span { TextColor = Resource<Color>("Third"), Text = " / " });
            var categoryName = new Span { TextColor = Resource<Color>("Third") };
            categoryName.SetBinding(Span.TextProperty, "CategoryName");
            categoryText.Spans.Add(categoryName);
            category.FormattedText = categoryText;
            Grid.SetRow(category, 2);
            Grid.SetColumn(category, 1);
            content.Children.Add(category);

            var entityTitle = new Label { Style = Resource<Style>("LabelTitle") };
            entityTitle.SetBinding(Label.TextProperty, "Entity.TituloGeral.Localized");
            Grid.SetRow(entityTitle, 4);
            Grid.SetColumn(entityTitle, 1);
            content.Children.Add(entityTitle);

            var address = new Label
            {
                Style = Resource<Style>("LabelDescription"),
                Margin = new Thickness(0, 0, 30, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            address.SetBinding(Label.TextProperty, "Entity.Morada.Localized");
            Grid.SetRow(address, 5);
            Grid.SetColumn(address, 1);
            content.Children.Add(address);

            var map = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                FontFamily = "Fontello",
                FontSize = 28,
                Text = IconFont.IconNavegar
            };
            map.SetBinding(VisualElement.IsVisibleProperty, new Binding("Entity.GpsData", converter: notNullOrEmpty));
            map.SetBinding(TouchEffect.CommandProperty, "MapCommand");
            Grid.SetRow(map, 5);
            Grid.SetColumn(map, 1);
            content.Children.Add(map);

            content.Children.Add(CreateContactLabel(6, "Entity.Telefone", "PhoneCommand", IconFont.Mobile, notNullOrEmpty));
            content.Children.Add(CreateContactLabel(7, "Entity.Email", "EmailCommand", IconFont.Mail, notNullOrEmpty));
            content.Children.Add(CreateContactLabel(8, "Entity.Website", "WebsiteCommand", IconFont.Globe, notNullOrEmpty));

            var subtitle = new Label { Style = Resource<Style>("LabelSubtitle") };
            subtitle.SetBinding(Label.TextProperty, "Entity.Subtitulo.Localized");
            Grid.SetRow(subtitle, 10);
            Grid.SetColumn(subtitle, 1);
            content.Children.Add(subtitle);

            var description = new Label { Style = Resource<Style>("LabelDescription") };
            description.SetBinding(Label.TextProperty, "Entity.Descricao.Localized");
            Grid.SetRow(description, 11);
            Grid.SetColumn(description, 1);
            content.Children.Add(description);

            // Private link
            var privateUrl = new Label { Style = Resource<Style>("LabelDescription") };
            privateUrl.SetBinding(VisualElement.IsVisibleProperty, "ShowPrivateUrl");
            privateUrl.SetBinding(TouchEffect.CommandProperty, "WebsiteCommand");
            privateUrl.SetBinding(TouchEffect.CommandParameterProperty, "Entity.Urlprivado");
            var privateUrlText = new FormattedString();
            privateUrlText.Spans.Add(new Span { Text = "🔐  " });
            var privateUrlValue = new Span();
            privateUrlValue.SetBinding(Span.TextProperty, "Entity.Urlprivado");
            privateUrlText.Spans.Add(privateUrlValue);
            privateUrl.FormattedText = privateUrlText;
            Grid.SetRow(privateUrl, 13);
            Grid.SetColumn(privateUrl, 1);
            content.Children.Add(privateUrl);

            var scroll = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = content
            };
            Grid.SetRow(scroll, 2);
            Grid.SetColumnSpan(scroll, 3);
            root.Children.Add(scroll);

            var tabLine = new BoxView { Style = Resource<Style>("LineTabBar") };
            Grid.SetRow(tabLine, 3);
            Grid.SetColumn(tabLine, 1);
            root.Children.Add(tabLine);

            Content = root;
        }

        private Label CreateContactLabel(int row, string path, string command, string icon, IValueConverter converter)
        {
            var label = new Label { Style = Resource<Style>("LabelDescription") };
            // The row is hidden when the bound value is null or empty, so a missing contact leaves
            // its row blank.
            label.SetBinding(VisualElement.IsVisibleProperty, new Binding(path, converter: converter));
            label.SetBinding(TouchEffect.CommandProperty, command);
            // The command receives the same bound value the label displays, such as the phone
            // number.
            label.SetBinding(TouchEffect.CommandParameterProperty, path);

            var text = new FormattedString();
            text.Spans.Add(new Span
            {
                FontFamily = "Fontello",
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Resource<Color>("Primary"),
                Text = icon
            });
            text.Spans.Add(new Span { Text = "  " });
            var value = new Span();
            value.SetBinding(Span.TextProperty, path);
            text.Spans.Add(value);
            label.FormattedText = text;

            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            return label;
        }

        private T Resource<T>(string key)
        {
            // Page resources win over application resources; a key found in neither, or holding
            // another type, yields default, which is null for Style.
            if (Resources != null && Resources.TryGetValue(key, out var local) && local is T localValue)
                return localValue;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var shared) && shared is T sharedValue)
                return sharedValue;
            return default(T);
        }
    }
}
