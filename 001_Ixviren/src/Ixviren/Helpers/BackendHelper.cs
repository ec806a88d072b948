/*
 * Fetches remote XML, caches it on disk through MonkeyCache's Barrel, and turns it into model
 * objects with XmlSerializer. GetDadosAsync goes through GetCachedAsync, then CleanXmlChars and
 * XmlDeserializer, and returns null on any failure. GetLoginAsync skips the cache, deserializes a
 * RootJovem and copies its fields into Xamarin.Essentials Preferences. The shared httpClient field
 * serves both of these, while GetStringFromUrl makes its own client on each call.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Ixviren.Models;
using MonkeyCache.FileStore;
using Xamarin.Essentials;

namespace Ixviren.Helpers
{
    class BackendHelper
    {
        readonly HttpClient httpClient = new HttpClient();

        public async Task<string> GetStringFromUrl(string url)
        {
            using (var httpClient = new HttpClient ())
            {
                return await httpClient.GetStringAsync (url);
            }
        }

        public object XmlDeserializer(string xml, Type type)
        {
            var serializer = new XmlSerializer(type);
            using (StringReader reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }

        public string CleanXmlChars(string s)
        {
            // Tabs and newlines are dropped before each "[b]" becomes CRLF, so the inserted breaks
            // survive; for example "\t<a>x[b]y</a>\n" gives "<a>x\r\ny</a>".
            return s.Replace("\t", "").Replace("\n", "").Replace("[b]", "\r\n").Trim();
        }

        public async Task<Dadosapp> GetDadosAsync()
        {
            try
            {
                // Reads through the one-day cache without forcing a refresh.
                var serverContent = await GetCachedAsync(Constants.DadosUrl,1,false);

                if (string.IsNullOrEmpty(serverContent))
                {
                    return null;
                }

                serverContent = CleanXmlChars(serverContent);
                return (Dadosapp)XmlDeserializer(serverContent, typeof(Dadosapp));
            }
            catch (Exception)
            {
                // Network, cache and parse failures all end up here, so callers only ever see
                // null.
                return null;
            }
        }

        /// <summary>
        /// Returns cached text while the entry is unexpired, otherwise downloads it and stores it
        /// for the given number of days. With forceRefresh the cache is skipped, unless the device
        /// is offline and a stored copy exists.
        /// </summary>
        public async Task<string> GetCachedAsync(string url, int days = 1, bool forceRefresh = false)
        {
            string serverContent = string.Empty;
            try
            {
                // Offline, the stored copy is read whether or not it has expired. If the result is
                // still empty, a download is attempted anyway.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    serverContent = Barrel.Current.Get<string>(url);
                }

                if (!forceRefresh && !Barrel.Current.IsExpired(url))
                {
                    serverContent = Barrel.Current.Get<string>(url);
                }

                // Whitespace-only content counts as missing, so an empty cache entry triggers a
                // fresh download that overwrites the key.
                if (string.IsNullOrWhiteSpace(serverContent))
                {
                    serverContent = await httpClient.GetStringAsync(url);
                    Barrel.Current.Add(key: url, data: serverContent, expireIn: TimeSpan.FromDays(days));
                }

                return serverContent;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public async Task<Jovem> GetLoginAsync(string url, int days = 1, bool forceRefresh = false)
        {
            string serverContent = string.Empty;

            try
            {
                // Login data always comes straight from the network, never from the Barrel cache.
                serverContent = await httpClient.GetStringAsync(url);
                serverContent = CleanXmlChars(serverContent);

            }
            catch (Exception ex)
            {
                throw ex;
            }

            RootJovem jovem;

            try
            {
                jovem = (RootJovem)XmlDeserializer(serverContent, typeof(RootJovem));

                // Each field is stored under a key equal to its property name. A response without
                // a jovem element leaves jovem.Jovem null, so these lines throw and the exception
                // is rethrown to the caller.
                Preferences.Set("Numerocartao", jovem.Jovem.Numerocartao);
                Preferences.Set("Validade", jovem.Jovem.Validade);
                Preferences.Set("Nome", jovem.Jovem.Nome);
                Preferences.Set("Datadenascimento", jovem.Jovem.Datadenascimento);
                Preferences.Set("Naturalidade", jovem.Jovem.Naturalidade);
                Preferences.Set("Nacionalidade", jovem.Jovem.Nacionalidade);
                Preferences.Set("Cartaodecidadao", jovem.Jovem.Cartaodecidadao);
                Preferences.Set("Nif", jovem.Jovem.Nif);
                Preferences.Set("Morada", jovem.Jovem.Morada);
                Preferences.Set("Contacto", jovem.Jovem.Contacto);
                Preferences.Set("Email", jovem.Jovem.Email);
                Preferences.Set("Qrcode", jovem.Jovem.Qrcode);
                Preferences.Set("Estado", jovem.Jovem.Estado);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return jovem?.Jovem;
        }
    }
}
