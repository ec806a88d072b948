/*
 * Covers the More page: contacts and version, the language choice and how it carries over to later
 * starts, and logout with and without a stored card.
 */
using Xunit;

namespace Ixviren.Tests;

public class MoreTests : AppTest
{
    public MoreTests(BackendFixture backend) : base(backend)
    {
    }

    [Fact]
    public void ContactsAndVersionShow()
    {
        StartPastIntro();
        var screen = Do("go MorePage");
        // The version line is the app assembly's version cut to three parts.
        Assert.Contains("Ixviren Card\n" + typeof(App).Assembly.GetName().Version.ToString(3), screen);
        Assert.DoesNotContain("[Logout]", screen);
        Assert.Contains("ALERT Contacts | Regional Youth Directorate\r\nRua da Juventude 1, 9500-100 Ponta Delgada", Do("tap Contacts"));
        Assert.StartsWith("== DataProtectionPage", Do("ok", "tap Data protection"));
    }

    [Fact]
    public void TheLanguageChoiceSwitchesEveryTextAndIsKeptForTheNextStart()
    {
        StartPastIntro();
        // Cancel at the language chooser changes nothing.
        Assert.Contains("[Language]", Do("go MorePage", "tap Language", "Cancel"));

        var screen = Do("tap Language", "Português");
        Assert.StartsWith("== CardPage", screen);
        Assert.Contains("[Entrar]", screen);
        Assert.Contains("Parceiros\n- Associação Juvenil Atlântida", Do("go PartnersPage"));
        Assert.Contains("O que é\nO Cartão Ixviren é o cartão jovem dos Açores", Do("go InformationPage"));

        // Start keeps the same data folder, so this is the same install, and the stored Portuguese
        // choice wins over the en-GB system culture.
        Assert.Contains("Parceiros\n- Associação Juvenil Atlântida", Start("en-GB") + Do("go PartnersPage"));
        // In Portuguese the menu item reads Idioma, so that is the label tapped.
        Assert.Contains("- Atlantida Youth Association", Do("go MorePage", "tap Idioma", "English", "go PartnersPage"));
    }

    [Fact]
    public void LogoutAsksThenClearsTheCardAndReturnsToCard()
    {
        StartPastIntro();
        Login("20010315", "1002");
        Do("go MorePage", "tap Logout");
        Assert.Contains("ALERT Logout | Do you want to log out? | [Logout] [Cancel]", Screen);
        Assert.Contains("[Logout]", Do("Cancel"));
        // Cancel keeps the stored card.
        Assert.Equal(1002, Xamarin.Essentials.Preferences.Get("Numerocartao", 0));

        var screen = Do("tap Logout", "Logout");
        Assert.StartsWith("== CardPage", screen);
        Assert.Contains("[Login]", screen);
        Assert.Contains("toast: You have logged out", screen);
        Assert.Equal(0, Xamarin.Essentials.Preferences.Get("Numerocartao", 0));
    }

    [Fact]
    public void LogoutWithNoCardStoredOnlySaysSo()
    {
        StartPastIntro();
        Login("20010315", "1002");
        Do("go MorePage");
        // Clearing Preferences removes the card while the page still shows Logout, so the tap
        // finds no card stored.
        Xamarin.Essentials.Preferences.Clear();
        var screen = Do("tap Logout");
        Assert.Contains("toast: You are not logged in", screen);
        Assert.DoesNotContain("ALERT", screen);
    }
}
