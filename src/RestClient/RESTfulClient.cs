/*
 * Thin JSON-over-HTTP helper built on HttpClient and Newtonsoft.Json, generic over the payload
 * type T. The static GET helpers take a full URL from the caller and deserialize the body as a
 * list of T or as a ReturnJson<T>. The instance write helpers target the single fixed
 * WebServiceUrl instead. Each method creates its own HttpClient, so calls share no state, and
 * network or parse failures reach the caller as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PelneFen.Models.PaymentJson;

namespace PelneFen.RestClient
{
    class RESTfulClient<T>
    {
        /// <summary>
        /// This is the fixed target for PostAsync, VehiclePostAsync, PutAsync and DeleteAsync;
        /// PutAsync and DeleteAsync append "/" and the id to it.
        /// </summary>
        const string WebServiceUrl = "http://192.168.43.114:8090/api/VehicleCalc/testCalc";

        public static async Task<List<T>> GetAsync(string url)
        {
            HttpClient client = new HttpClient();
            var jsonData = await client.GetStringAsync(url);
            return JsonConvert.DeserializeObject<List<T>>(jsonData);
        }

        /// <summary>
        /// The id is appended to url with no separator or escaping, so url must already end where
        /// the id belongs; the reply is still read as a list.
        /// </summary>
        public static async Task<List<T>> GetOneAsync(string url, string id)
        {
            HttpClient client = new HttpClient();
            var jsonData = await client.GetStringAsync(url + id);
            return JsonConvert.DeserializeObject<List<T>>(jsonData);
        }

        public static async Task<ReturnJson<T>> GetNewAsync(string url)
        {
            HttpClient client = new HttpClient();
            var jsonData = await client.GetStringAsync(url);
            return JsonConvert.DeserializeObject<ReturnJson<T>>(jsonData);
        }


        /// <summary>
        /// Reports only whether the status code was 2xx; the response body is not read.
        /// </summary>
        public async Task<bool> PostAsync(T t)
        {
            HttpClient client = new HttpClient();
            var serializeObject = JsonConvert.SerializeObject(t);
            HttpContent content = new StringContent(serializeObject);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var response = await client.PostAsync(WebServiceUrl, content);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Deserializing to object yields a Json.NET token tree rather than a typed result, so
        /// callers must inspect it dynamically.
        /// </summary>
        public async Task<object> VehiclePostAsync(object v)
        {
            HttpClient client = new HttpClient();
            var url = new Uri(WebServiceUrl);
            var content = new StringContent(JsonConvert.SerializeObject(v), Encoding.UTF8, "application/json");
            var response = await client.PostAsync(url, content);
            string result = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<object>(result);
        }

        public async Task<bool> PutAsync(int id, T t)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(JsonConvert.SerializeObject(t));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var response = await client.PutAsync(WebServiceUrl + "/" + id.ToString(), content);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> DeleteAsync(int id, T t)
        {
            HttpClient client = new HttpClient();
            var response = await client.DeleteAsync(WebServiceUrl + "/" + id.ToString());
            return response.IsSuccessStatusCode;
        }
    }
}
