/*
 * Builds policy and payment URLs on the non-V2 mobile web service, reading the host through
 * ServerSetting on every access. Two payment properties, CheckPaymentUrl and PaymentLogUrl, sit
 * under api/payment instead of api/policy.
 */
namespace PelneFen.APIEnpoints.GET
{
    public  class PolicyEndpoints 
{
    private static string Host => ServerSetting.Host("https://eportal.insurer.example/mobilewebservice/");


    public static string ConfirmPolicyUrl
    {
        get { return Host + "api/policy/confirm"; }
    }public static string CustomerPoliciesUrl
    {
        get { return Host + "api/policy/customer"; }
    }public static string PaymentHistoryUrl
    {
        get { return Host + "api/policy/payment/history"; }
    }public static string CheckPaymentUrl
    {
        get { return Host + "api/payment/check"; }
    }public static string PaymentLogUrl
    {
        get { return Host + "api/payment/log"; }
    }
}

}
