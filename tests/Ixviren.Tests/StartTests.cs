/*
 * Checks how the app behaves on its first start. The system culture chooses Portuguese or English,
 * and the intro video shows only on a new install. When the Backend or the network is gone, the
 * content falls back to the MonkeyCache copy.
 */
using Xunit;

namespace Ixviren.Tests;

public class StartTests : AppTest
{
    public StartTests(BackendFixture backend) : base(backend)
    {
    }

    [Fact]
    public void FirstStartTakesTheSystemLanguageOpensOnCardAndShowsTheIntroOnce()
    {
        var screen = Start("pt-PT");
        Assert.Contains("tabs: InformationPage | PartnersPage | [CardPage] | DiscountsPage | MorePage", screen);
        // Reflection over every property of Models.Dadosapp checks that each content section was
        // loaded.
        Assert.All(typeof(Models.Dadosapp).GetProperties(), section => Assert.NotNull(section.GetValue(Phone.App.DadosIxviren)));
        Assert.Contains("popup: VideoPopup", screen);
        screen = Do("tap popup");
        Assert.Contains("[Entrar]", screen);
        Assert.Contains("[Comprar]", screen);

        // The stored choice wins over the system language, and the intro does not come back.
        screen = Start("en-GB");
        Assert.DoesNotContain("popup:", screen);
        Assert.Contains("[Entrar]", screen);
    }

    [Fact]
    public void ASystemLanguageOtherThanPortugueseGivesEnglish()
    {
        Start("fr-FR");
        Assert.Contains("Ixviren Card", Do("tap popup"));
        Assert.Contains("[Login]", Screen);
    }

    [Fact]
    public void ContentComesFromTheCacheWithinTheDayAndFailsWithNeitherCacheNorServer()
    {
        StartPastIntro();
        Backend.Stop();
        try
        {
            // This uses the same data folder as the start above, so the content cached then is
            // read while the server is down.
            Start();
            Assert.Contains("- Atlantida Youth Association", Do("go PartnersPage"));

            // A new folder is a new install with no cache, so nothing can be loaded.
            DataFolder = NewFolder();
            var screen = Start();
            Assert.Contains("ALERT Error | An internet connection is needed to load the content.", screen);
        }
        finally
        {
            Backend.Start();
        }
    }

    [Fact]
    public void OfflineAnExpiredCacheIsStillUsed()
    {
        StartPastIntro();
        // A day later the cached copy has expired; with no network it is still what shows.
        var url = Helpers.Constants.DadosUrl;
        // Stores the cached content again with an expiry a day in the past, so only the offline
        // fallback can explain why it is shown.
        MonkeyCache.FileStore.Barrel.Current.Add(url, MonkeyCache.FileStore.Barrel.Current.Get<string>(url), TimeSpan.FromDays(-1));
        // AppTest.Dispose sets network access back to Internet.
        Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.None;
        Start();
        Assert.Contains("- Atlantida Youth Association", Do("go PartnersPage"));
    }
}
