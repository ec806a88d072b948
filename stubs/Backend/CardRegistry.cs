// Part of the Backend stand-in for the app's web server: the cards, seeded from Data/cartoes.xml
// and kept in memory, with the rules of login, registration, suspension and deletion.
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Backend;

public class CardRegistry
{
    public const int MinimumAge = 12;
    public const int MaximumAge = 30;

    readonly List<XElement> cards;
    readonly object gate = new object();

    public CardRegistry(string seedFile) => cards = XDocument.Load(seedFile).Root.Elements("jovem").ToList();

    static string Value(XElement card, string name) => (string)card.Element(name) ?? string.Empty;

    static DateTime Date(XElement card, string name) => DateTime.Parse(Value(card, name), CultureInfo.InvariantCulture);

    /// <summary>The card with that number and birth date, or a jovem with numerocartao 0.</summary>
    public XElement Login(string birthDate, string number)
    {
        lock (gate)
        {
            var card = cards.FirstOrDefault(c => Value(c, "numerocartao") == number
                && Date(c, "datadenascimento").ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) == birthDate);
            return new XElement("dadosapp", card != null ? new XElement(card) : new XElement("jovem", new XElement("numerocartao", 0)));
        }
    }

    /// <summary>
    /// mensagem 1 with the new numerocartao (stored, estado 0, valid for a year), 2 when the citizen
    /// card or NIF is registered already, 3 for invalid data, 4 for an age outside the card's range.
    /// </summary>
    public XElement Register(Func<string, string> field, DateTime today)
    {
        XElement Reply(int message, params object[] more) =>
            new XElement("dadosapp", new XElement("registarcartao", new XElement("mensagem", message), more));

        var birthDateText = field("_purchased_datanascimento") ?? string.Empty;
        var nif = field("_purchased_nif") ?? string.Empty;
        var citizenCard = field("_purchased_cartaocidadao") ?? string.Empty;
        if (!DateTime.TryParseExact(birthDateText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthDate)
            || !Regex.IsMatch(nif, "^[0-9]{9}$") || string.IsNullOrWhiteSpace(citizenCard) || string.IsNullOrWhiteSpace(field("_purchased_nome")))
            return Reply(3);

        var age = today.Year - birthDate.Year - (today.DayOfYear < birthDate.DayOfYear ? 1 : 0);
        lock (gate)
        {
            if (cards.Any(c => Value(c, "cartaodecidadao") == citizenCard || Value(c, "nif") == nif))
                return Reply(2);
            if (age < MinimumAge || age > MaximumAge)
                return Reply(4);

            var number = cards.Max(c => int.Parse(Value(c, "numerocartao"))) + 1;
            cards.Add(new XElement("jovem",
                new XElement("numerocartao", number),
                new XElement("validade", today.Date.AddYears(1).ToString("s")),
                new XElement("nome", field("_purchased_nome")),
                new XElement("datadenascimento", birthDate.ToString("s")),
                new XElement("naturalidade", field("_purchased_naturalidade")),
                new XElement("nacionalidade", "Portuguesa"),
                new XElement("cartaodecidadao", citizenCard),
                new XElement("nif", nif),
                new XElement("morada", field("_purchased_residencia") + ", " + field("_purchased_residenciacp") + " " + field("_purchased_concelho")),
                new XElement("contacto", field("_purchased_telemovel")),
                new XElement("email", field("_purchased_email")),
                new XElement("qrcode", number),
                new XElement("estado", 0)));
            return Reply(1, new XElement("numerocartao", number));
        }
    }

    /// <summary>Root text 1 when the card is known (its estado and the reason given are set), 0 otherwise.</summary>
    public XElement SetState(string root, string number, int state, string reason)
    {
        lock (gate)
        {
            var card = cards.FirstOrDefault(c => Value(c, "numerocartao") == number);
            card?.SetElementValue("estado", state);
            card?.SetElementValue("motivo", reason);
            return new XElement(root, card != null ? 1 : 0);
        }
    }
}
