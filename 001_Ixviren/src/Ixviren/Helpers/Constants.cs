/*
 * Holds the server endpoints and the Azores place-name lists used across the app. Every URL is
 * computed once, when the class is first used, from BaseUrl.
 */
using System.Collections.Generic;

namespace Ixviren.Helpers
{
    public static class Constants
    {
        /// <summary>
        /// Every endpoint below is built on this base: the IXVIREN_BASEURL setting when it is set.
        /// </summary>
        public static readonly string BaseUrl = System.Environment.GetEnvironmentVariable("IXVIREN_BASEURL") ?? "https://webapp.youthcard.example/app";
        public static readonly string DadosUrl = BaseUrl + "/dadosapp";
        public static readonly string TestsLoginUrl = BaseUrl + "/loginjovem?dt=2000-01-01&cartao=1";
        /// <summary>
        /// The ***dataNascimento*** and ***cartao*** tokens stay in the string as written, so the
        /// date of birth and card number must be substituted before the URL is requested.
        /// </summary>
        public static readonly string LoginUrl = BaseUrl + "/loginjovem?dt=***dataNascimento***&cartao=***cartao***";
        public static readonly string BuyCardUrl = BaseUrl + "/registarcartao";
        /// <summary>
        /// SuspendUrl and DeleteUrl carry ***cartao*** and ***motivo*** tokens in the same way.
        /// </summary>
        public static readonly string SuspendUrl = BaseUrl + "/suspender_conta?cartao=***cartao***&motivo=***motivo***";
        public static readonly string DeleteUrl = BaseUrl + "/eliminar_conta?cartao=***cartao***&motivo=***motivo***";
        /// <summary>
        /// Names must match Converters.ConvertIslandToFile character for character, accents
        /// included, or the conversion returns an empty string.
        /// </summary>
        public static readonly List<string> ListAzoresIslands = new List<string>() { "Santa Maria", "São Miguel", "Terceira", "Graciosa", "São Jorge", "Pico", "Faial", "Flores", "Corvo" };
        public static readonly List<string> ListAzoresCounties = new List<string>() { "Angra do Heroísmo", "Calheta", "Corvo", "Horta", "Lagoa", "Lajes das Flores", "Lajes do Pico", "Madalena", "Nordeste", "Ponta Delgada", "Povoação", "Praia da Vitória", "Ribeira Grande", "Santa Cruz da Graciosa", "Santa Cruz das Flores", "São Roque do Pico", "Velas", "Vila do Porto", "Vila Franca do Campo" };
    }
}
