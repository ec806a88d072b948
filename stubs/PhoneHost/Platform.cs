// Part of PhoneHost, the stand-in for the phone and Xamarin.Forms' Android platform: the
// platform services Xamarin.Forms asks for, and the app's one UI thread.
using System.Collections.Concurrent;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost;

/// <summary>
/// The UI thread's queue. Async void methods report to OperationStarted and OperationCompleted,
/// so the host knows when what a command started has settled.
/// </summary>
public class UiThread : SynchronizationContext
{
    readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new();
    int operations;
    int threadId;

    public bool IsInvokeRequired => Environment.CurrentManagedThreadId != threadId;

    public int Operations => Volatile.Read(ref operations);

    /// <summary>Makes the calling thread the UI thread.</summary>
    public void Enter()
    {
        threadId = Environment.CurrentManagedThreadId;
        SetSynchronizationContext(this);
    }

    public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

    public override void Send(SendOrPostCallback d, object state)
    {
        if (!IsInvokeRequired)
        {
            d(state);
            return;
        }
        using var done = new ManualResetEventSlim();
        Post(_ => { d(state); done.Set(); }, null);
        done.Wait();
    }

    public override void OperationStarted() => Interlocked.Increment(ref operations);

    public override void OperationCompleted() => Interlocked.Decrement(ref operations);

    public override SynchronizationContext CreateCopy() => this;

    /// <summary>Runs one queued callback, waiting up to timeout for one.</summary>
    public bool RunOne(TimeSpan timeout)
    {
        if (!queue.TryTake(out var item, timeout))
            return false;
        try
        {
            item.Callback(item.State);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("[unhandled] " + ex);
        }
        return true;
    }
}

/// <summary>Animations run on simulated time: each step moves them on by one frame.</summary>
public class HostTicker : Ticker
{
    public bool Active { get; private set; }

    protected override void EnableTimer() => Active = true;

    protected override void DisableTimer() => Active = false;

    public void Step() => SendSignals(16);
}

/// <summary>Each phone's app runs on a UI thread of its own.</summary>
public class HostPlatformServices : IPlatformServices
{
    readonly UiThread uiThread;

    public HostPlatformServices(UiThread uiThread) => this.uiThread = uiThread;

    public static HostTicker Ticker { get; } = new HostTicker();

    public bool IsInvokeRequired => uiThread.IsInvokeRequired;

    public OSAppTheme RequestedTheme => OSAppTheme.Light;

    public string RuntimePlatform => Device.Android;

    public void BeginInvokeOnMainThread(Action action) => uiThread.Post(_ => action(), null);

    public Ticker CreateTicker() => Ticker;

    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

    public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

    public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 12,
        NamedSize.Medium => 16,
        NamedSize.Large => 20,
        NamedSize.Header => 24,
        NamedSize.Title => 22,
        NamedSize.Subtitle => 18,
        NamedSize.Caption => 12,
        _ => 14
    };

    public Color GetNamedColor(string name) => Color.Default;

    public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
        await new HttpClient().GetStreamAsync(uri, cancellationToken);

    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

    public void OpenUriAction(Uri uri) => Console.WriteLine("device: open " + uri);

    public void StartTimer(TimeSpan interval, Func<bool> callback) =>
        Task.Delay(interval).ContinueWith(_ => BeginInvokeOnMainThread(() =>
        {
            if (callback())
                StartTimer(interval, callback);
        }));

    public void QuitApplication()
    {
    }

    /// <summary>No text is drawn here: every view asks for one line of a phone's width.</summary>
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
        new SizeRequest(new Size(Math.Min(widthConstraint, 360), 20));
}

public class HostSystemResources : ISystemResourcesProvider
{
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();
}
