/*
 * Walks a visitor through buying a card: first the terms screen, then the 13-entry form on
 * BuyDataPage, checking each rejection in the order the app and the Backend raise them. Each alert
 * is dismissed with "ok" before the next input, and fields change one at a time so each reply can
 * be told apart. The seeded Backend data decides the server replies; for example, tax number
 * 233333333 already holds a card.
 */
using Xunit;

namespace Ixviren.Tests;

public class BuyTests : AppTest
{
    public BuyTests(BackendFixture backend) : base(backend)
    {
    }

    /// <summary>Fills the data form's 13 entries in their order on BuyDataPage.</summary>
    string Fill(string citizenCard, string nif, string birthDate, string birthplaceCode, string residenceCode, string email) =>
        Do("type 1 Maria Pires", "type 2 F", "type 3 " + citizenCard, "type 4 " + nif, "type 5 " + birthDate,
           "type 6 Lisboa", "type 7 " + birthplaceCode, "type 8 Rua do Mar 3", "type 9 " + residenceCode,
           "type 10 Pico", "type 11 Madalena", "type 12 " + email, "type 13 911111111");

    [Fact]
    public void TermsMustBeAcceptedThenTheFormIsCheckedSentAndEachReplyHandled()
    {
        StartPastIntro();
        var screen = Do("tap Buy");
        Assert.Contains("Ixviren Card terms:\n1. The card is personal and not transferable.", screen);
        // Tapping Buy before the box is ticked keeps the terms screen and raises this alert.
        Assert.Contains("ALERT Error | You must accept the terms to continue.", Do("tap Buy"));
        Assert.StartsWith("== BuyDataPage", Do("ok", "tap check box", "tap Buy"));

        Assert.Contains("ALERT Error | Please fill in all the fields.", Do("tap Submeter"));
        Do("ok");
        Fill("88888888", "288888888", "2004-06-01", "1000-100", "9950-100", "maria@mail");
        // All 13 entries are filled here, so this alert comes from the e-mail without a domain,
        // not from an empty field.
        Assert.Contains("ALERT Error | Some fields are not valid.", Do("tap Submeter"));
        // Another field cleared and typed again leaves the form invalid while the e-mail is.
        Assert.Contains("ALERT Error | Some fields are not valid.", Do("ok", "type 13", "type 13 912222222", "tap Submeter"));
        Do("ok", "type 12 maria@mail.example", "type 9 1100-100");
        Assert.Contains("ALERT Error | The card is only for those born or living in the Azores", Do("tap Submeter"));

        // Born outside the Azores but living there is enough.
        Do("ok", "type 9 9950-100", "type 4 2888888");
        // The 7-digit tax number draws a different alert from the form's own "Some fields are not
        // valid" above.
        Assert.Contains("ALERT Error | The data sent is not valid.", Do("tap Submeter"));
        Do("ok", "type 4 288888888", "type 5 1980-06-01");
        Assert.Contains("ALERT Error | Your age is outside the card's age range.", Do("tap Submeter"));
        Do("ok", "type 5 2004-06-01", "type 4 233333333");
        Assert.Contains("ALERT Error | A card already exists for this citizen card or tax number.", Do("tap Submeter"));
        // After the duplicate reply the app leaves the form for CardPage, so below the form is
        // opened and filled again from the start.
        Assert.StartsWith("== CardPage", Do("ok"));

        Do("tap Buy", "tap check box", "tap Buy");
        Fill("88888888", "288888888", "2004-06-01", "1000-100", "9950-100", "maria@mail.example");
        Assert.Contains("ALERT Buy | Your data was sent. Your card is awaiting validation.", Do("tap Submeter"));
        screen = Do("ok");
        Assert.StartsWith("== CardPage", screen);
        Assert.Contains("Maria Pires", screen);
        Assert.Contains("Card awaiting validation", screen);
        // The birth date of the accepted request is kept in Preferences.
        Assert.Equal(new DateTime(2004, 6, 1), Xamarin.Essentials.Preferences.Get("Datadenascimento", DateTime.MinValue));
    }
}
