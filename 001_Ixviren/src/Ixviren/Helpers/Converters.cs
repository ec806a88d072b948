/*
 * Maps an island name to the underscore-prefixed suffix used for its files.
 */
namespace Ixviren.Helpers
{
    public static class Converters
    {
        public static string ConvertIslandToFile(string islandName)
        {
            switch (islandName)
            {
                case "Santa Maria": return "_santamaria";
                case "São Miguel": return "_saomiguel";
                case "Terceira": return "_terceira";
                case "Graciosa": return "_graciosa";
                case "São Jorge": return "_saojorge";
                case "Pico": return "_pico";
                case "Faial": return "_faial";
                case "Flores": return "_flores";
                case "Corvo": return "_corvo";
                // Matching is exact and case-sensitive, so "Sao Miguel" without the tilde, a null
                // name, or any unlisted name yields an empty string.
                default: return string.Empty;
            }
        }
    }
}
