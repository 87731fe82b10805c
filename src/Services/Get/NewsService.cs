/*
 * Fetches news article lists from a public news feed, one ordered by top stories and one by
 * latest, each deserialized from a single JSON object into NewsReturnJson.
 */
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.Models;
using PelneFen.Models.GetModels;

namespace PelneFen.Services.Get
{
    public class NewsService
    {
        public static async Task<NewsReturnJson<articles>> TrendingNews()
        {
            // Errors are not caught in either method.
            return await RestClient<int, NewsReturnJson<articles>>.GetSingleAsync("https://newsapi.org/v1/articles?source=reuters&sortBy=top&apiKey=YOUR_NEWSAPI_KEY");
        }
        public static async Task<NewsReturnJson<articles>> LatestNews()
        {
            return await RestClient<int, NewsReturnJson<articles>>.GetSingleAsync("https://newsapi.org/v1/articles?source=reuters&sortBy=latest&apiKey=YOUR_NEWSAPI_KEY");
        }
    }
}
