/*
 * Posts a RequestQuote to the request-quote endpoint and returns the parsed reply; exceptions are
 * not caught.
 */
using System.Threading.Tasks;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using Plugin.RestClient;

namespace PelneFen.Services
{
    public class QuoteRequestService
    {
        public async Task<QuoteRequestReturn> Send(RequestQuote rquote)
        {
            return await RestClient<RequestQuote, QuoteRequestReturn>.PostAsync(ProductEndpoints.RequestQuoteUrl, rquote);
        }
    }
}
