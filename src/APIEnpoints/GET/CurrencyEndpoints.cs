namespace PelneFen.APIEnpoints.GET
{
    /// <summary>
    /// These share property names with ProductEndpoints but point to a different plain-http host.
    /// Which one a caller gets depends on the namespace it imports.
    /// </summary>
    public  class CurrencyEndpoints 
{
    private const string Host = "http://192.168.0.102:1000/";

    public static string GetCurrencyUrl
    {
        // The path segment is "currency", while ProductEndpoints.GetCurrencyUrl uses "currencies".
        get { return "http://192.168.0.102:1000/api/currency/lov"; }
    }public static string GetPoliciesUrl
    {
        get { return "http://192.168.0.102:1000/api/Policy/"; }
    }public static string GetQuoteUrl
    {
        get { return "http://192.168.0.102:1000/api/Quote/"; }
    }public static string GetPaymentUrl
    {
        get { return "http://192.168.0.102:1000/api/payment/option"; }
    } 


}

}
