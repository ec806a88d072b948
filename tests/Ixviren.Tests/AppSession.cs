using System.Diagnostics;
using System.Globalization;
using System.Net.Sockets;
using PhoneHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixviren.Tests;

/// <summary>
/// One Backend for the whole run, on a free loopback port that IXVIREN_BASEURL names before the
/// app first reads its Constants; each phone gets a data folder of its own, as a new install.
/// </summary>
public class BackendFixture : IDisposable
{
    readonly int port;
    Process backend;

    public BackendFixture()
    {
        var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable("IXVIREN_BASEURL", $"http://127.0.0.1:{port}/app");
        Start();
    }

    public void Start()
    {
        backend = Process.Start(new ProcessStartInfo("dotnet", $"Backend.dll --urls http://127.0.0.1:{port}")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        });
        backend.BeginOutputReadLine();
        backend.BeginErrorReadLine();
        using var client = new HttpClient();
        for (var tries = 0; tries < 150; tries++)
        {
            try
            {
                client.GetStringAsync($"http://127.0.0.1:{port}/app/dadosapp").GetAwaiter().GetResult();
                return;
            }
            catch (HttpRequestException)
            {
                Thread.Sleep(200);
            }
        }
        throw new InvalidOperationException("the Backend did not start");
    }

    public void Stop()
    {
        backend.Kill();
        backend.WaitForExit();
    }

    public void Dispose() => Stop();
}

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<BackendFixture>
{
}

[Collection("app")]
public abstract class AppTest : IDisposable
{
    readonly List<Phone> phones = new();

    protected AppTest(BackendFixture backend) => Backend = backend;

    protected BackendFixture Backend { get; }

    /// <summary>The phone's data folder: a new one is a new install.</summary>
    protected string DataFolder { get; set; } = NewFolder();

    protected string Screen { get; private set; }

    protected Phone Phone { get; private set; }

    protected static string NewFolder() => Directory.CreateTempSubdirectory("ixviren-").FullName;

    /// <summary>Starts the app with the system language given and returns the first screen.</summary>
    protected string Start(string systemCulture = "en-GB")
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
        CultureInfo.CurrentCulture = new CultureInfo(systemCulture);
        Phone = new Phone();
        phones.Add(Phone);
        return Screen = Phone.Start();
    }

    /// <summary>Starts a new install and leaves the intro video.</summary>
    protected string StartPastIntro()
    {
        Start();
        return Do("tap popup");
    }

    protected string Do(params string[] lines)
    {
        foreach (var line in lines)
            Screen = Phone.Do(line);
        return Screen;
    }

    protected string Login(string birthDate, string cardNumber) =>
        Do("go CardPage", "tap Login", "type 1 " + birthDate, "type 2 " + cardNumber, "tap Login");

    public void Dispose()
    {
        phones.ForEach(p => p.Dispose());
        Environment.SetEnvironmentVariable("IXVIREN_LOCATION", null);
        Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.Internet;
    }
}
