using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Plugin.RestClient
{
    /// <summary>
    /// The app's HTTP helper: TIn goes out as JSON (or as a form for the token), the reply comes
    /// back as TOut. The calls that take a token send it as a bearer.
    /// </summary>
    public class RestClient<TIn, TOut>
    {
        private static readonly HttpClient Client = new HttpClient();

        public static Task<TOut> PostAsync(string url, TIn body) => SendAsync(HttpMethod.Post, url, body, null);

        public static Task<TOut> GetSingleAsync(string url) => SendAsync(HttpMethod.Get, url, default, null);

        public static Task<TOut> GetListAsync(string url) => SendAsync(HttpMethod.Get, url, default, null);

        public static Task<TOut> GetTwoFactorCode(string url, TIn body, string token) => SendAsync(HttpMethod.Post, url, body, token);

        public static Task<TOut> GetUserInfoAsync(string url, TIn body, string token) => SendAsync(HttpMethod.Get, url, default, token);

        public static Task<TOut> VerifyAsync(string url, TIn body, string token) => SendAsync(HttpMethod.Post, url, body, token);

        public static Task<TOut> UpdateUserInfoAsync(string url, TIn body, string token) => SendAsync(HttpMethod.Post, url, body, token);

        public static Task<TOut> ChangePassword(string url, TIn body, string token) => SendAsync(HttpMethod.Post, url, body, token);

        /// <summary>
        /// Password grant: userName and password of the body go as a form. A refused grant still
        /// carries its state and exception in the reply; a granted one has state set here.
        /// </summary>
        public static async Task<TOut> GetTokenAsync(string url, TIn body)
        {
            var fields = JObject.FromObject(body);
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = (string)fields["grant_type"] ?? "password",
                ["username"] = (string)fields["userName"],
                ["password"] = (string)fields["password"]
            });
            var response = await Client.PostAsync(url, form);
            var reply = JObject.Parse(await response.Content.ReadAsStringAsync());
            if (response.IsSuccessStatusCode && reply["access_token"] != null) reply["state"] = true;
            return reply.ToObject<TOut>();
        }

        private static async Task<TOut> SendAsync(HttpMethod method, string url, TIn body, string token)
        {
            var request = new HttpRequestMessage(method, url);
            if (method == HttpMethod.Post)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var response = await Client.SendAsync(request);
            var json = await response.Content.ReadAsStringAsync();
            if (typeof(TOut) == typeof(string) && !json.TrimStart().StartsWith("\"")) return (TOut)(object)json;
            return JsonConvert.DeserializeObject<TOut>(json);
        }
    }
}
