/*
 * Walks the discounts down from the island list to a category and then a single discount. It then
 * checks the device actions, the private link tied to a stored card, and the Nearby map. Screens
 * are matched as text, so map positions are projected here with Mapsui's SphericalMercator and
 * rounded to whole metres, matching how the map's centre is printed.
 */
using Mapsui.Projections;
using Xunit;

namespace Ixviren.Tests;

public class DiscountsTests : AppTest
{
    public DiscountsTests(BackendFixture backend) : base(backend)
    {
    }

    [Fact]
    public void IslandsCategoriesAndDiscountsOpenOneLevelAtATime()
    {
        StartPastIntro();
        var screen = Do("go DiscountsPage");
        Assert.Contains("- Santa Maria\n- São Miguel\n- Terceira\n- Graciosa\n- São Jorge\n- Pico\n- Faial\n- Flores\n- Corvo", screen);

        screen = Do("tap São Miguel");
        Assert.StartsWith("== DiscountsIslandPage", screen);
        // An island page shows its map image, followed by its categories.
        Assert.Contains("image: descontos_mapa_saomiguel.jpg\nSão Miguel\n- Food and drink\n- Sport\n- Culture\n- Shopping", screen);

        screen = Do("tap Food and drink");
        Assert.Contains("- Mar Azul Restaurant  NOVO 15% off meals", screen);
        Assert.DoesNotContain("Café", screen);
        // A category with nothing on this island shows the empty message instead of a list.
        Assert.Contains("There are no discounts here yet.", Do("back", "tap Culture"));

        screen = Do("back", "tap Sport", "tap Atlantico Gym");
        Assert.StartsWith("== DiscountsEntityPage", screen);
        // The lone * line is the map action tapped in a later test; the phone and website lines
        // carry the same marker.
        Assert.Contains("image: desconto_ginasio.jpg\nSão Miguel / Sport\nAtlantico Gym\nRua do Mercado 5, Ponta Delgada\n*\n*  296 100 300\n*  www.ginasioatlantico.example\nReduced monthly fee\n20% off the monthly fee.", screen);
        Assert.StartsWith("== DiscountsCategoryPage", Do("back"));
        Assert.StartsWith("== DiscountsIslandPage", Do("back"));
        // Back climbs one level at a time: entity to category, category to island, island to the
        // island list.
        Assert.StartsWith("== DiscountsPage", Do("back"));
    }

    [Fact]
    public void ThePrivateLinkShowsOnlyWhileACardIsStored()
    {
        StartPastIntro();
        const string privateLink = "https://marazul.example/jovem";
        // With no card stored, the discount page leaves out its private link.
        Assert.DoesNotContain(privateLink, Do("go DiscountsPage", "tap São Miguel", "tap Food and drink", "tap Mar Azul"));
        Do("back", "back", "back");
        Login("20010315", "1002");
        Assert.Contains(privateLink, Do("go DiscountsPage", "tap São Miguel", "tap Food and drink", "tap Mar Azul"));
        Assert.Contains("device: browser " + privateLink, Do("tap " + privateLink));
    }

    [Fact]
    public void TheDiscountActionsOpenTheMapDialerBrowserAndEmail()
    {
        StartPastIntro();
        Do("go DiscountsPage", "tap São Miguel", "tap Food and drink", "tap Mar Azul");
        Assert.Contains("device: map 37.7412,-25.6756 Mar Azul Restaurant", Do("tap *"));
        Assert.Contains("device: dial 296 100 200", Do("tap 296 100 200"));
        Assert.Contains("device: browser http://www.marazul.example/", Do("tap www.marazul.example"));
        Assert.Contains("device: email reservas@marazul.example subject Contacto - Cartão Ixviren", Do("tap reservas@marazul.example"));

        // A discount without coordinates offers no map.
        var screen = Do("back", "back", "back", "go DiscountsPage", "tap Terceira", "tap Food and drink", "tap Praca Cafe");
        Assert.Contains("Praca Cafe", screen);
        // No map line is shown, since Praca Cafe has no coordinates.
        Assert.DoesNotContain("*\n", screen);
    }

    [Fact]
    public void NearbyPinsTheDiscountsWithCoordinatesAndTheCalloutOpensTheDiscount()
    {
        StartPastIntro();
        var screen = Do("go DiscountsPage", "tap Nearby");
        var home = SphericalMercator.FromLonLat(-28.1567447, 38.4327178);
        // With no phone position, the map centres on a fixed point at zoom 6 with the location
        // marker off.
        Assert.Contains($"map: 1 layer(s), centre {home.x:F0},{home.y:F0}, zoom 6, widest zoom 6, location marker off", screen);
        // There are five pins, one for each discount with coordinates; Praca Cafe has none and is
        // left out.
        Assert.Equal(5, screen.Split('\n').Count(l => l.StartsWith("(pin) ")));
        Assert.Contains("(pin) Angra Theatre at 38.6553,-27.2192", screen);
        Assert.DoesNotContain("Praca Cafe", screen);

        Assert.Contains("callout: Angra Theatre", Do("tap (pin) Angra Theatre"));
        // Tapping the same pin again closes its callout, and tapping the callout's name opens the
        // discount.
        Assert.DoesNotContain("callout:", Do("tap (pin) Angra Theatre"));
        screen = Do("tap (pin) Angra Theatre", "tap Angra Theatre");
        Assert.StartsWith("== DiscountsEntityPage", screen);
        Assert.Contains("Terceira / Culture\nAngra Theatre", screen);
    }

    [Fact]
    public void NearbyCentresOnThePhonesPositionWhenItHasOne()
    {
        // IXVIREN_LOCATION gives the phone a position, and AppTest.Dispose clears it so later
        // tests have none.
        Environment.SetEnvironmentVariable("IXVIREN_LOCATION", "37.74,-25.67");
        StartPastIntro();
        var here = SphericalMercator.FromLonLat(-25.67, 37.74);
        Assert.Contains($"centre {here.x:F0},{here.y:F0}, zoom 15, widest zoom 15, location marker on", Do("go DiscountsPage", "tap Nearby"));
    }
}
