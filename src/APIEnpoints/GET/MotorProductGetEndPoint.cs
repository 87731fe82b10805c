/*
 * Gives the product lookup URL on the non-V2 mobile service, rebuilt from ServerSetting on every
 * read.
 */
namespace PelneFen.APIEnpoints.GET
{
public class MotorProductGetEndpoint
{
    private static string Host => ServerSetting.Host("https://eportal.insurer.example/mobilewebservice/");

    public static string ProductLovUrl => Host + "api/product/lov";
}
}
