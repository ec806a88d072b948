/*
 * Drives card cancellation on DataProtectionPage through its chain of alerts, reason sheet, prompt
 * and confirmation, for both suspension and deletion. Afterwards it logs in again to see the state
 * the server kept.
 */
using Xunit;

namespace Ixviren.Tests;

/// <summary>These tests change seeded cards, so each ends with the Backend started anew from its seed.</summary>
public class DataProtectionTests : AppTest, IDisposable
{
    public DataProtectionTests(BackendFixture backend) : base(backend)
    {
    }

    /// <summary>
    /// The class lists IDisposable again, so xUnit's disposal runs this method. It first calls the
    /// inherited AppTest.Dispose, without which the phones would stay open and the location and
    /// network settings would not be reset, and then stops and starts the Backend.
    /// </summary>
    void IDisposable.Dispose()
    {
        Dispose();
        Backend.Stop();
        Backend.Start();
    }

    string OpenDataProtection() => Do("go MorePage", "tap Data protection");

    [Fact]
    public void SuspendingWithAListedReasonClearsTheCardAndTheServerKeepsItSuspended()
    {
        StartPastIntro();
        var screen = OpenDataProtection();
        Assert.Contains("Your personal data is used only to issue and manage the Ixviren Card.\nYou may ask", screen);
        // With no card stored the page offers no Cancel card button.
        Assert.DoesNotContain("[Cancel card]", screen);

        Do("back");
        Login("20060220", "1000");
        Do("go MorePage", "tap Data protection", "tap Cancel card", "Suspend");
        Assert.Contains("ALERT Suspend card | Do you really want to suspend your card? | [Suspend] [Back]", Screen);
        // The first Suspend picks the action and the second confirms it in the alert, which then
        // opens the reason sheet.
        Assert.Contains("SHEET Please give a reason | [I lost my card] [My card was stolen] [I will not use it for a while] [Other] [Skip] [Back]", Do("Suspend"));
        Assert.Contains("ALERT Confirmation", Do("I lost my card"));
        screen = Do("Confirm");
        Assert.StartsWith("== CardPage", screen);
        Assert.Contains("ALERT Your card suspension request was sent.", screen);
        // Once the request is sent, the stored card number is cleared.
        Assert.Equal(0, Xamarin.Essentials.Preferences.Get("Numerocartao", 0));

        Assert.Contains("ALERT Error | This card is suspended.", Do("ok") + Login("20060220", "1000"));
    }

    [Fact]
    public void DeletingWithATypedReasonClearsTheCardAndTheServerKeepsItDeleted()
    {
        StartPastIntro();
        Login("20040709", "1001");
        Do("go MorePage", "tap Data protection", "tap Cancel card", "Delete", "Delete", "Other");
        Assert.Contains("PROMPT Please give a reason", Screen);
        // Back at any step leaves the card as it is.
        Assert.StartsWith("== DataProtectionPage", Do("I am leaving", "Back"));
        Assert.Equal(1001, Xamarin.Essentials.Preferences.Get("Numerocartao", 0));

        // The reason holds & and #, characters that need escaping in a URL, and the check below
        // shows it reached the server unchanged.
        var screen = Do("tap Cancel card", "Delete", "Delete", "Other", "I am leaving & moving #2", "Confirm");
        Assert.Contains("ALERT Your card deletion request was sent.", screen);
        Assert.Contains("ALERT Error | This card has been deleted.", Do("ok") + Login("20040709", "1001"));

        // The server got the reason as typed.
        var card = System.Xml.Linq.XDocument.Load(Environment.GetEnvironmentVariable("IXVIREN_BASEURL") + "/loginjovem?dt=2004-07-09&cartao=1001");
        Assert.Equal("I am leaving & moving #2", (string)card.Root.Element("jovem").Element("motivo"));
    }

    [Fact]
    public void AReplyOtherThanSuccessGivesTheConnectionError()
    {
        StartPastIntro();
        Login("20010315", "1002");
        Do("go MorePage", "tap Data protection");
        // The server does not know the stored card any more.
        Xamarin.Essentials.Preferences.Set("Numerocartao", 987654);
        var screen = Do("tap Cancel card", "Suspend", "Suspend", "Skip", "Confirm");
        Assert.Contains("ALERT Error | Connection error. Please try again later.", screen);
    }
}
