namespace PelneFen.APIEnpoints.GET
{
    /// <summary>
    /// These share property names and the host with ProductEndpoints. Which one a caller gets
    /// depends on the namespace it imports.
    /// </summary>
    public  class CurrencyEndpoints 
{
    private static string Host => ServerSetting.Host("https://eportal.insurer.example/mobilewebserviceV2/");

    public static string GetCurrencyUrl
    {
        // The path segment is "currency", while ProductEndpoints.GetCurrencyUrl uses "currencies".
        get { return Host + "api/currency/lov"; }
    }public static string GetPoliciesUrl
    {
        get { return Host + "api/Policy/"; }
    }public static string GetQuoteUrl
    {
        get { return Host + "api/Quote/"; }
    }public static string GetPaymentUrl
    {
        get { return Host + "api/payment/option"; }
    } 


}

}
