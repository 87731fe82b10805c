namespace PelneFen.APIEnpoints.GET
{
    public   class RiskGetEndpoints 
{
    private const string Host = "http://192.168.0.102:1000/";

    public static string RiskLovUrl
    {
        // This is a format string that needs one argument via string.Format before use, as
        // ProductEndpoints.RiskLovUrl does.
        get { return "http://192.168.0.102:1000/api/risk/lov/{0}"; }
    }
}

}
