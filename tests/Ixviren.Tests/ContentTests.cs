/*
 * Checks the content pages built from the app data the Backend serves: the Information sections
 * under their headings, the Partners list in the data's order, and a partner page reached by
 * tapping and left with back.
 */
using Xunit;

namespace Ixviren.Tests;

public class ContentTests : AppTest
{
    public ContentTests(BackendFixture backend) : base(backend)
    {
    }

    [Fact]
    public void InformationShowsEachSectionUnderItsHeading()
    {
        StartPastIntro();
        var screen = Do("go InformationPage");
        Assert.Contains("What is it\nThe Ixviren Card is the Azores youth card, with discounts on every island.\n"
            + "Points of sale\nIxviren shops and in this app.\nCost\n10 euros a year.\n"
            + "Age required\nFrom 12 to 30 years old.\nValidity\nOne year from issue.", screen);
    }

    [Fact]
    public void PartnersListInDocumentOrderAndEachOpensItsPage()
    {
        StartPastIntro();
        var screen = Do("go PartnersPage");
        Assert.Contains("- Atlantida Youth Association\n- Azores Library Network\n- Azorean Sea Transport", screen);

        // Tapping a partner opens its PartnerPage with image, name, area and text, and back
        // returns to the list.
        screen = Do("tap Azorean Sea Transport");
        Assert.StartsWith("== PartnerPage", screen);
        Assert.Contains("image: parceiro_transportes.jpg\nAzorean Sea Transport\nTravel\nBetween all islands\nTravel between islands at a discount.\nDiscount on inter-island boat trips on showing the card.", screen);
        Assert.StartsWith("== PartnersPage", Do("back"));

        // The [b] markers of the content become line breaks.
        Assert.Contains("Atlantida runs holiday camps, workshops and volunteering.\nCard holders register for free.", Do("tap Atlantida"));
    }
}
