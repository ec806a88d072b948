/*
 * Logs in with seeded cards through LoginPage and checks what CardPage shows for each card state,
 * then the refusals and a failed request. Each test first leaves the intro. The replies come from
 * the Backend fixture, which is shared by every test in the run, so a test that stops it must
 * restart it in finally or later tests would find no server.
 */
using Xunit;

namespace Ixviren.Tests;

public class CardAndLoginTests : AppTest
{
    public CardAndLoginTests(BackendFixture backend) : base(backend)
    {
    }

    [Fact]
    public void LoginStoresAValidCardShowsItFlipsItAndShowsItsQrCode()
    {
        StartPastIntro();
        Do("go CardPage", "tap Login", "type 1 20010315", "type 2 1002");
        // The birth date typed as plain digits is shown in YYYY-MM-DD form.
        Assert.Contains("entry 1: Birth date (YYYY-MM-DD) = 2001-03-15", Screen);

        var screen = Do("tap Login");
        Assert.StartsWith("== CardPage", screen);
        Assert.Contains("toast: Welcome Ana", screen);
        Assert.Contains("Ana Sofia Melo\nCard number\n1002\nValidity\n2031-12-31", screen);
        // The front of the card shows name, number and validity but not the birth date.
        Assert.DoesNotContain("2001-03-15", screen);
        Assert.Equal(2, Xamarin.Essentials.Preferences.Get("Estado", 0));

        // Swiping and the Flip card button both turn the card between its front and its back,
        // which holds the birth date.
        screen = Do("swipe left");
        Assert.Contains("2001-03-15\nHorta", screen);
        Assert.DoesNotContain("Ana Sofia Melo", screen);
        Assert.Contains("Ana Sofia Melo", Do("swipe right"));
        Assert.Contains("Horta", Do("tap Flip card"));
        Assert.Contains("Ana Sofia Melo", Do("tap Flip card"));

        screen = Do("tap QR code");
        // The QR popup encodes the card number, and tapping the popup closes it.
        Assert.Contains("popup: QrCodePopup\nbarcode: 1002", screen);
        Assert.DoesNotContain("popup:", Do("tap popup"));

        // A later start shows the stored card without logging in again.
        Assert.Contains("Ana Sofia Melo", Start());
    }

    [Theory]
    [InlineData("20040709", "1001", "Card awaiting payment")]
    [InlineData("20060220", "1000", "Card awaiting validation")]
    public void ACardNotYetValidShowsItsStatusAndNoQrCode(string birthDate, string card, string status)
    {
        StartPastIntro();
        var screen = Login(birthDate, card);
        Assert.Contains(status, screen);
        // Neither of these cards offers the QR code button that the valid card 1002 shows.
        Assert.DoesNotContain("[QR code]", screen);
    }

    [Fact]
    public void AnExpiredCardIsCheckedAgainAndStillExpiredGivesTheAlert()
    {
        StartPastIntro();
        var screen = Login("20000912", "1005");
        Assert.Contains("ALERT Error | Your card has expired.", screen);
    }

    [Fact]
    public void ACardShownAsValidThatHasExpiredSinceIsNoLongerShownValid()
    {
        StartPastIntro();
        Assert.Contains("[QR code]", Login("20010315", "1002"));
        // The stored card is now one whose validity has passed, on the phone and on the server.
        Xamarin.Essentials.Preferences.Set("Numerocartao", 1005);
        Xamarin.Essentials.Preferences.Set("Datadenascimento", new DateTime(2000, 9, 12));
        Xamarin.Essentials.Preferences.Set("Validade", new DateTime(2020, 1, 1));
        // Going to another tab and back makes CardPage check the stored card again, which now
        // gives the expiry alert and then the login button.
        Assert.Contains("ALERT Error | Your card has expired.", Do("go MorePage", "go CardPage"));
        var screen = Do("ok");
        Assert.DoesNotContain("[QR code]", screen);
        Assert.Contains("[Login]", screen);
    }

    [Fact]
    public void LoginRefusesEmptyFieldsWrongDataAndSuspendedOrDeletedCards()
    {
        StartPastIntro();
        Assert.Contains("ALERT Error | Please fill in all the fields.", Do("go CardPage", "tap Login", "tap Login"));

        var screen = Do("ok", "type 1 20010316", "type 2 1002", "tap Login");
        Assert.Contains("ALERT Error | The birth date or card number is incorrect.", screen);
        screen = Do("ok");
        // A refused login empties the birth date entry and stores no card number.
        Assert.Contains("entry 1: Birth date (YYYY-MM-DD) = \n", screen);
        Assert.Equal(0, Xamarin.Essentials.Preferences.Get("Numerocartao", 0));

        Assert.Contains("ALERT Error | This card is suspended.", Do("type 1 20031130", "type 2 1003", "tap Login"));
        Assert.Contains("ALERT Error | This card has been deleted.", Do("ok", "type 1 20020505", "type 2 1004", "tap Login"));
        // After the deleted-card alert the app stays on LoginPage.
        Assert.StartsWith("== LoginPage", Do("ok"));
    }

    [Fact]
    public void ALoginRequestThatFailsGivesTheLoginError()
    {
        StartPastIntro();
        Do("go CardPage", "tap Login", "type 1 20010315", "type 2 1002");
        Backend.Stop();
        try
        {
            Assert.Contains("ALERT Error | Could not log in. Please try again later.", Do("tap Login"));
        }
        finally
        {
            // Restarted whatever the assertion does, because later tests in the run share this
            // Backend.
            Backend.Start();
        }
    }
}
