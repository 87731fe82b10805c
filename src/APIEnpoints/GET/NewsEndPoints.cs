/*
 * Returns one fixed news query URL that bypasses ServerSetting, so no host setting changes it.
 */
namespace PelneFen.APIEnpoints.GET
{
    public class NewsEndpoints
{
    private const string Host =
        "https://newsapi.org/v1/articles?source=reuters&sortBy=top&apiKey=YOUR_NEWSAPI_KEY";

    public static string GetNewsUrl => Host;
}

}
