namespace PelneFen.APIEnpoints
{
    internal class QuoteEndPoints
    {
        private static string Host => ServerSetting.Host("http://192.168.0.102:1000/");

        public static string CustomerQuotesUrl => $"{Host}api/quote/customer";
    }
}
