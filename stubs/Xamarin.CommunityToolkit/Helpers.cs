// Stand-in for Xamarin.CommunityToolkit (not served here): the members that the app calls, doing
// their real work; showing a popup or a toast is the platform's, so it is handed to the host
// through MessagingCenter, the way Xamarin.Forms hands DisplayAlert over.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Behaviors")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Converters")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Effects")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Extensions")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

namespace Xamarin.CommunityToolkit.Helpers
{
    /// <summary>
    /// Looks texts up in the app's resources in the current culture; a change of culture refreshes
    /// every binding to the indexer and every live LocalizedString.
    /// </summary>
    public class LocalizationResourceManager : INotifyPropertyChanged
    {
        ResourceManager resourceManager;
        CultureInfo currentCulture = CultureInfo.CurrentUICulture;
        readonly List<WeakReference<LocalizedString>> localizedStrings = new List<WeakReference<LocalizedString>>();

        public static LocalizationResourceManager Current { get; } = new LocalizationResourceManager();

        public event PropertyChangedEventHandler PropertyChanged;

        public void Init(ResourceManager resource) => resourceManager = resource;

        public string this[string text] => resourceManager?.GetString(text, CurrentCulture) ?? text;

        public CultureInfo CurrentCulture
        {
            get => currentCulture;
            set
            {
                currentCulture = value;
                // Null names every property, the indexer included.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
                localizedStrings.RemoveAll(reference => !reference.TryGetTarget(out _));
                foreach (var reference in localizedStrings.ToArray())
                    if (reference.TryGetTarget(out var localized))
                        localized.OnCultureChanged();
            }
        }

        internal void Track(LocalizedString localized) => localizedStrings.Add(new WeakReference<LocalizedString>(localized));
    }

    /// <summary>A text produced by a function, produced again when the culture changes.</summary>
    public class LocalizedString : INotifyPropertyChanged
    {
        readonly Func<string> generator;

        public LocalizedString(Func<string> generator)
        {
            this.generator = generator;
            LocalizationResourceManager.Current.Track(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Localized => generator();

        internal void OnCultureChanged() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Localized)));
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    using Xamarin.CommunityToolkit.Helpers;
    using Xamarin.CommunityToolkit.UI.Views;
    using System.Threading.Tasks;

    /// <summary>{xct:Translate Key}: a binding to the resource text of Key in the current culture.</summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension<BindingBase>
    {
        public string Text { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider) =>
            new Binding($"[{Text}]", BindingMode.OneWay, source: LocalizationResourceManager.Current);

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    /// <summary>The host answers these signals the way a platform answers DisplayAlert.</summary>
    public static class NavigationExtensions
    {
        public const string ShowPopupSignalName = "Xamarin.CommunityToolkit.ShowPopup";

        public static Task<object> ShowPopupAsync(this INavigation navigation, Popup popup)
        {
            var task = popup.Result;
            MessagingCenter.Send(popup, ShowPopupSignalName);
            return task;
        }
    }

    public static class ToastExtensions
    {
        public const string ToastSignalName = "Xamarin.CommunityToolkit.Toast";

        public static Task DisplayToastAsync(this VisualElement element, string message, int durationMilliseconds = 3000)
        {
            MessagingCenter.Send(element, ToastSignalName, message);
            return Task.CompletedTask;
        }
    }
}

namespace Xamarin.CommunityToolkit.UI.Views
{
    using System.Threading.Tasks;

    /// <summary>A view shown over the page until Dismiss gives its result.</summary>
    [ContentProperty(nameof(Content))]
    public class Popup : Element
    {
        readonly TaskCompletionSource<object> result = new TaskCompletionSource<object>();

        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(Popup), propertyChanged: OnContentChanged);

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public Size Size { get; set; }

        internal Task<object> Result => result.Task;

        public event EventHandler Dismissed;

        public void Dismiss(object result)
        {
            if (this.result.TrySetResult(result))
                Dismissed?.Invoke(this, EventArgs.Empty);
        }

        static void OnContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var popup = (Popup)bindable;
            if (oldValue is View oldView)
                oldView.Parent = null;
            if (newValue is View newView)
            {
                newView.Parent = popup;
                SetInheritedBindingContext(newView, popup.BindingContext);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Content != null)
                SetInheritedBindingContext(Content, BindingContext);
        }
    }

    /// <summary>Plays a video file; playing is the platform's, so it only holds what to play.</summary>
    public class MediaElement : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(string), typeof(MediaElement));

        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(MediaElement), true);

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }
    }
}
