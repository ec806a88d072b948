// Part of PhoneHost, the stand-in for the phone and Xamarin.Forms' Android platform: it starts
// the app, shows its current page, popups, alerts, toasts and device requests as text, and turns
// typed commands into touches. The tests drive the app through this same class.
using System.Reflection;
using System.Text;
using Ixviren;
using Mapsui.Projections;
using Mapsui.UI.Forms;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing;
using ZXing.Common;
using ZXing.Net.Mobile.Forms;

namespace PhoneHost;

public class Phone : IDisposable
{
    readonly UiThread uiThread = new();
    readonly List<object> dialogs = new();
    readonly List<Popup> popups = new();
    readonly List<string> notices = new();
    readonly Dictionary<(CollectionView View, object Item), View> itemViews = new();
    Shell shell;
    Page shownPage;

    public App App { get; private set; }

    /// <summary>Starts the app as the platform does and returns the first screen.</summary>
    public string Start()
    {
        uiThread.Enter();
        Device.PlatformServices = new HostPlatformServices(uiThread);
        DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
        MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (_, args) => dialogs.Add(args));
        MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (_, args) => dialogs.Add(args));
        MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (_, args) => dialogs.Add(args));
        MessagingCenter.Subscribe<Popup>(this, NavigationExtensions.ShowPopupSignalName, popup =>
        {
            popups.Add(popup);
            popup.Dismissed += (_, _) => popups.Remove(popup);
        });
        MessagingCenter.Subscribe<VisualElement, string>(this, ToastExtensions.ToastSignalName, (_, text) => notices.Add("toast: " + text));
        MessagingCenter.Subscribe<object, string>(this, Xamarin.Essentials.DeviceRequests.SignalName, (_, text) => notices.Add("device: " + text));

        App = new App();
        App.SendStart();
        Settle();
        return Screen();
    }

    public void Dispose()
    {
        MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
        MessagingCenter.Unsubscribe<Popup>(this, NavigationExtensions.ShowPopupSignalName);
        MessagingCenter.Unsubscribe<VisualElement, string>(this, ToastExtensions.ToastSignalName);
        MessagingCenter.Unsubscribe<object, string>(this, Xamarin.Essentials.DeviceRequests.SignalName);
    }

    /// <summary>Runs one typed line and returns the screen after it has settled.</summary>
    public string Do(string line)
    {
        line = line.Trim();
        if (dialogs.Count > 0)
            Answer(dialogs[0], line);
        else
            Command(line);
        Settle();
        return Screen();
    }

    void Command(string line)
    {
        var space = line.IndexOf(' ');
        var verb = space < 0 ? line : line[..space];
        var rest = space < 0 ? string.Empty : line[(space + 1)..];
        switch (verb)
        {
            case "go":
                var tab = Tabs().FirstOrDefault(t => t.Name == rest);
                if (tab.Section != null)
                    shell.CurrentItem.CurrentItem = tab.Section;
                else
                    _ = shell.GoToAsync(rest);
                break;
            case "tap":
                Tap(rest);
                break;
            case "type":
                // The whole text is set in one step, so TextChanged fires once, whereas typing on
                // the phone changes Text keystroke by keystroke.
                var parts = rest.Split(' ', 2);
                var entries = Visible().Select(v => v.Element).OfType<Entry>().ToList();
                var index = int.Parse(parts[0]) - 1;
                if (index < 0 || index >= entries.Count)
                    notices.Add("host: no entry " + parts[0]);
                else
                    entries[index].Text = parts.Length > 1 ? parts[1] : string.Empty;
                break;
            case "swipe":
                var direction = rest == "left" ? SwipeDirection.Left : SwipeDirection.Right;
                var swiped = Visible().FirstOrDefault(v => v.Element is View view && view.GestureRecognizers.OfType<SwipeGestureRecognizer>().Any(g => g.Direction.HasFlag(direction)));
                if (swiped.Element is View target)
                    foreach (var gesture in target.GestureRecognizers.OfType<SwipeGestureRecognizer>().Where(g => g.Direction.HasFlag(direction)))
                        gesture.SendSwiped(target, direction);
                else
                    notices.Add("host: nothing to swipe");
                break;
            case "back":
                if (popups.Count > 0)
                    popups[^1].Dismiss(null);
                else
                    shell.SendBackButtonPressed();
                break;
            default:
                notices.Add("host: unknown command " + line);
                break;
        }
    }

    /// <summary>An alert takes its accept text (or yes); a sheet a button's text; a prompt the typed text, its cancel text giving none.</summary>
    void Answer(object dialog, string line)
    {
        dialogs.RemoveAt(0);
        switch (dialog)
        {
            case AlertArguments alert:
                alert.SetResult(alert.Accept != null && (Same(line, alert.Accept) || Same(line, "yes")));
                break;
            case ActionSheetArguments sheet:
                var choices = sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).Where(c => c != null);
                sheet.SetResult(choices.FirstOrDefault(c => Same(c, line)) ?? sheet.Cancel);
                break;
            case PromptArguments prompt:
                prompt.SetResult(Same(line, prompt.Cancel) ? null : line);
                break;
        }
    }

    static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

    void Tap(string text)
    {
        var targets = Visible().Where(v => v.Tap != null).ToList();
        var target = targets.FirstOrDefault(v => Same(v.Text, text));
        if (target.Tap == null)
            target = targets.FirstOrDefault(v => v.Text.Contains(text, StringComparison.OrdinalIgnoreCase));
        if (target.Tap == null)
            notices.Add("host: nothing to tap shows " + text);
        else
            target.Tap();
    }

    /// <summary>Runs the app's queued work, animations and requests until nothing is left but the user.</summary>
    void Settle()
    {
        while (true)
        {
            Follow();
            if (uiThread.RunOne(TimeSpan.Zero))
                continue;
            if (HostPlatformServices.Ticker.Active)
            {
                HostPlatformServices.Ticker.Step();
                continue;
            }
            if (uiThread.Operations > 0 && dialogs.Count == 0 && uiThread.RunOne(TimeSpan.FromSeconds(30)))
                continue;
            break;
        }
        Follow();
    }

    static readonly PropertyInfo PlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

    /// <summary>Follows the app's main page and realizes the page it presents, with appearing and disappearing.</summary>
    void Follow()
    {
        if (App.MainPage is Shell main && main != shell)
        {
            shell = main;
            PlatformEnabled.SetValue(shell, true);
        }
        var content = shell?.CurrentItem?.CurrentItem?.CurrentItem;
        if (content != null)
            ((IShellContentController)content).GetOrCreateContent();
        var page = shell?.CurrentPage;
        if (page == shownPage)
            return;
        shownPage?.SendDisappearing();
        shownPage = page;
        if (page == null)
            return;
        PlatformEnabled.SetValue(page, true);
        page.SendAppearing();
    }

    IEnumerable<(string Name, ShellSection Section)> Tabs() =>
        shell?.CurrentItem?.Items.Select(section => (TabName(section), section)) ?? Enumerable.Empty<(string, ShellSection)>();

    /// <summary>A tab is named after its route, or the page type its template makes.</summary>
    static string TabName(ShellSection section)
    {
        var content = section.CurrentItem;
        if (!content.Route.StartsWith("D_FAULT_"))
            return content.Route;
        var target = ((IDataTemplate)content.ContentTemplate)?.LoadTemplate?.Target;
        var type = target?.GetType().GetFields().Select(f => f.GetValue(target)).OfType<Type>().FirstOrDefault();
        return type?.Name ?? content.Route;
    }

    public string Screen()
    {
        var screen = new StringBuilder();
        screen.AppendLine("== " + shownPage?.GetType().Name);
        var current = shell?.CurrentItem?.CurrentItem;
        screen.AppendLine("tabs: " + string.Join(" | ", Tabs().Select(t => t.Section == current ? "[" + t.Name + "]" : t.Name)));
        foreach (var view in Visible())
            if (view.Line.Length > 0)
                screen.AppendLine(view.Line);
        foreach (var notice in notices)
            screen.AppendLine(notice);
        notices.Clear();
        foreach (var dialog in dialogs.Take(1))
            screen.AppendLine(Describe(dialog));
        return screen.ToString();
    }

    static string Describe(object dialog) => dialog switch
    {
        AlertArguments a => $"ALERT {a.Title} | {a.Message} | " + string.Join(" ", new[] { a.Accept, a.Cancel }.Where(b => b != null).Select(b => "[" + b + "]")),
        ActionSheetArguments s => $"SHEET {s.Title} | " + string.Join(" ", s.Buttons.Append(s.Destruction).Append(s.Cancel).Where(b => b != null).Select(b => "[" + b + "]")),
        PromptArguments p => $"PROMPT {p.Title} | {p.Message} | [{p.Accept}] [{p.Cancel}]",
        _ => string.Empty
    };

    record struct Shown(Element Element, string Text, string Line, Action Tap);

    /// <summary>What the screen shows, in order: the open popup covers the page.</summary>
    IEnumerable<Shown> Visible()
    {
        var list = new List<Shown>();
        if (popups.Count > 0)
        {
            var popup = popups[^1];
            list.Add(new Shown(popup, "popup", "popup: " + popup.GetType().Name, () => popup.Dismiss(null)));
            if (popup.Content != null)
                Walk(popup.Content, list);
        }
        else if (shownPage != null)
            Walk(shownPage, list);
        return list;
    }

    void Walk(Element element, List<Shown> list)
    {
        if (element is VisualElement visual && (!visual.IsVisible || EdgeOn(visual.RotationY) || EdgeOn(visual.RotationX)))
            return;
        var tap = TapOf(element);
        switch (element)
        {
            case Label label:
                var text = Clean(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
                if (!string.IsNullOrWhiteSpace(text))
                    list.Add(new Shown(label, text.Trim(), text.Trim(), tap));
                break;
            case Button button:
                var caption = Clean(button.Text);
                list.Add(new Shown(button, caption, "[" + caption + "]", () => ((IButtonController)button).SendClicked()));
                break;
            case Entry entry:
                var number = list.Count(s => s.Element is Entry) + 1;
                list.Add(new Shown(entry, entry.Text ?? string.Empty, $"entry {number}: {entry.Placeholder} = {entry.Text}", null));
                break;
            case CheckBox box:
                list.Add(new Shown(box, "check box", (box.IsChecked ? "[x]" : "[ ]") + " check box", () => box.IsChecked = !box.IsChecked));
                break;
            case ZXingBarcodeImageView barcode:
                list.Add(new Shown(barcode, "barcode", "barcode: " + Decode(barcode.Matrix), tap));
                break;
            case Image image:
                if (image.Source is FileImageSource file)
                    list.Add(new Shown(image, file.File, "image: " + file.File, tap));
                break;
            case MediaElement video:
                list.Add(new Shown(video, "video", "video: " + video.Source, tap));
                break;
            case MapView map:
                WalkMap(map, list);
                return;
            case CollectionView items:
                WalkItems(items, list);
                return;
        }
        var swipes = (element as View)?.GestureRecognizers.OfType<SwipeGestureRecognizer>().Any() == true;
        if ((tap != null || swipes) && !list.Any(s => s.Element == element))
            list.Add(new Shown(element, string.Empty, string.Empty, tap));
        foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            Walk(child, list);
    }

    /// <summary>A view turned a quarter round shows only its edge.</summary>
    static bool EdgeOn(double rotation) => Math.Abs(Math.Abs(rotation % 180) - 90) < 0.5;

    /// <summary>A touch on the element: its tap gestures, else its TouchEffect command.</summary>
    static Action TapOf(Element element)
    {
        var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
        if (taps?.Count > 0)
            return () => taps.ForEach(t => t.SendTapped((View)element));
        if (TouchEffect.GetCommand(element) != null)
            return () => TouchEffect.Touch(element);
        return null;
    }

    /// <summary>Icon-font glyphs show as *.</summary>
    static string Clean(string text) =>
        text == null ? string.Empty : new string(text.Select(c => c >= '\uE000' && c <= '\uF8FF' ? '*' : c).ToArray());

    void WalkItems(CollectionView items, List<Shown> list)
    {
        if (items.Header is View header)
        {
            header.Parent ??= items;
            Walk(header, list);
        }
        var source = items.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
        if (source.Count == 0 && items.EmptyView is string empty)
            list.Add(new Shown(items, empty, empty, null));
        foreach (var item in source)
        {
            // A view is made and kept for every item in the source, not only for those on screen,
            // unlike the platform's CollectionView, which creates views only as items scroll into
            // sight and reuses them.
            if (!itemViews.TryGetValue((items, item), out var view))
            {
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                view = (View)template.CreateContent();
                view.Parent = items;
                view.BindingContext = item;
                itemViews[(items, item)] = view;
            }
            var start = list.Count;
            Walk(view, list);
            var texts = string.Join(" ", list.Skip(start).Select(s => s.Text));
            list.RemoveRange(start, list.Count - start);
            // A tap on an item sets SelectedItem whatever the SelectionMode, while on the platform
            // a tap selects an item only when SelectionMode allows it.
            list.Add(new Shown(view, texts, "- " + texts, () => items.SelectedItem = item));
        }
    }

    void WalkMap(MapView map, List<Shown> list)
    {
        var viewport = map.Viewport;
        int Level(double resolution) => map.Map.Resolutions.ToList().IndexOf(resolution);
        list.Add(new Shown(map, "map", map.Map == null
            ? "map: none"
            : $"map: {map.Map.Layers.Count} layer(s), centre {viewport.Center?.X:F0},{viewport.Center?.Y:F0}, zoom {Level(viewport.Resolution)}, widest zoom {Level(map.Map.Limiter.ZoomLimits?.Max ?? 0)}, location marker {(map.MyLocationLayer.Enabled ? "on" : "off")}", null));
        foreach (var pin in map.Pins)
        {
            if (pin.Callout.IsVisible)
                list.Add(new Shown(map, pin.Callout.Title, "callout: " + pin.Callout.Title, () => pin.Callout.Click()));
            list.Add(new Shown(map, "(pin) " + pin.Label, $"(pin) {pin.Label} at {pin.Position.Latitude},{pin.Position.Longitude}", () => map.ClickPin(pin)));
        }
    }

    /// <summary>Reads the barcode back with ZXing, as a scanner at the till would.</summary>
    static string Decode(BitMatrix matrix)
    {
        if (matrix == null)
            return "(none)";
        var pixels = new byte[matrix.Width * matrix.Height];
        for (var y = 0; y < matrix.Height; y++)
            for (var x = 0; x < matrix.Width; x++)
                pixels[y * matrix.Width + x] = matrix[x, y] ? (byte)0 : (byte)255;
        var source = new PlanarYUVLuminanceSource(pixels, matrix.Width, matrix.Height, 0, 0, matrix.Width, matrix.Height, false);
        return new BarcodeReaderGeneric().Decode(source)?.Text ?? "(unreadable)";
    }
}
