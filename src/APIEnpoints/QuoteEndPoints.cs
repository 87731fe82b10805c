/*
 * Builds the customer quotes URL by appending a fixed path to whatever ServerSetting.Host returns
 * for the given base address.
 */
namespace PelneFen.APIEnpoints
{
    internal class QuoteEndPoints
    {
        private static string Host => ServerSetting.Host("https://eportal.insurer.example/mobilewebserviceV2/");

        public static string CustomerQuotesUrl => $"{Host}api/quote/customer";
    }
}
