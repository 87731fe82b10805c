/*
 * Builds the mobile client's absolute URLs from three servers: the V2 mobile web service, its
 * authentication server and the SlydePay merchant service. HostWithoutSlash exposes the V2 base
 * without its trailing slash. Every getter concatenates when it is read, so nothing is cached.
 * Several properties share a name with one in the GET classes but differ in path or host, for
 * example ConfirmPolicyUrl, PaymentLogUrl, GetCurrencyUrl and ProductLovUrl.
 */
namespace PelneFen.APIEnpoints.POST
{
    /// <summary>
    /// Each property returns its host (from ServerSetting) plus a path, so moving a server means
    /// changing the one setting.
    /// </summary>
    public class ProductEndpoints
{
    /// <summary>
    /// This is expression-bodied, so ServerSetting.Host is called again on every read. The trailing
    /// slash lets each path below start without one.
    /// </summary>
    private static string Host => ServerSetting.Host("https://eportal.insurer.example/mobilewebserviceV2/");
    /// <summary>
    /// Unlike the other bases, this one is public and has no trailing slash. A caller adding a path
    /// must start it with a slash, for example HostWithoutSlash + "/api/x". It is resolved from its
    /// own default string, separate from Host's.
    /// </summary>
    public static string HostWithoutSlash => ServerSetting.Host("https://eportal.insurer.example/mobilewebserviceV2");
    /// <summary>
    /// Only the account, login and token properties further down build on this authentication base.
    /// </summary>
    private static string Host_Auth => ServerSetting.Host("https://eportal.insurer.example/eportalauthserver/");
        /// <summary>
        /// Only InvoiceUrl and PaymentStatusUrl use this base, so those two calls go to the
        /// SlydePay service instead of the insurer's servers.
        /// </summary>
        private static string SlydePay => ServerSetting.Host("https://app.slydepay.com/");

        //POST

        public static string InvoiceUrl
    {
        // Creates a merchant invoice. PaymentStatusUrl later checks that invoice's status on the
        // same service.
        get { return SlydePay + "api/merchant/invoice/create"; }
    }public static string SaveMotorQuoteUrl
    {
        // This is the bare api/motorquote path. MotorQouteUrl further down adds /process to it, so
        // the two are separate endpoints despite their similar names.
        get { return Host + "api/motorquote"; }
    }public static string MotorbuyUrl
    {
        // The three buy URLs point at underwriting process endpoints. TravelUrl, HomeUrl and PaUrl
        // point at the matching quote endpoints.
        get { return Host + "api/motorunderwriting/process"; }
    }public static string TravelbuyUrl
    {
        get { return Host + "api/travelunderwriting/process"; }
    }public static string HomebuyUrl
    {
        get { return Host + "api/homeownersunderwriting/process"; }
    }public static string QuoteConvUrl
    {
        get { return Host + "api/quote/completion"; }
    }public static string SaveFeedbackUrl
    {
        get { return Host + "api/feedbacks/save"; }
    }public static string RequestQuoteUrl
    {
        get { return Host + "api/requestquote/save"; }
    }public static string SaveClaimsUrl
    {
        get { return Host + "api/claims/save"; }
    }public static string MotorUrl
    {
        // Premium calculation has its own path, apart from both the motor quote and the motor
        // underwriting paths.
        get { return Host + "api/motorpremium/calc"; }
    }public static string PaUrl
    {
        get { return Host + "api/personalaccidentsquote/process"; }
    }public static string PaPolicyUrl
    {
        // Personal accident underwriting has no buy-style name. This property is its counterpart
        // to MotorbuyUrl and the others.
        get { return Host + "api/personalaccidentsunderwriting/process"; }
    }public static string HomeUrl
    {
        get { return Host + "api/homeownersquote/process"; }
    }public static string SignupUrl
    {
        // Signup goes to the V2 mobile service, while RegisterUrl further down posts to the
        // authentication server.
        get { return Host + "api/account/signup"; }
    }public static string EmailValidatorUrl
    {
        get { return Host + "api/account/email/exists"; }
    }public static string GetPolicyUrl
    {
        get { return Host + "api/policy/headchild"; }
    }public static string GetQuoteUrl
    {
        get { return Host + "api/quote/headchild"; }
    }public static string UpdateProfile
    {
        get { return Host + "api/user/profile/save"; }
    }public static string SaveSubClass
    {
        get { return Host + "api/subclass/save"; }
    }public static string ProductLovUrl
    {
        // MotorProductGetEndpoint.ProductLovUrl has the same name but uses the non-V2 host and the
        // singular api/product/lov path.
        get { return Host + "api/products/lov"; }
    }public static string VehicleMakeLovUrl
    {
        get { return Host + "api/makemodels/lov"; }
    }public static string VersionUrl
    {
        // Ends with a slash, so any text appended becomes the next path segment. The same holds
        // for GetPoliciesUrl, NewUserDataUrl, RenewPolicyUrl and AppSettingsUrl.
        get { return Host + "api/mobileversion/check/"; }
    }public static string VehicleRisksLovUrl
    {
        get { return Host + "api/motorrisks/lov"; }
    }public static string ServiceRiskLovUrl
    {
        get { return Host + "api/servicerisk/lov"; }
    }public static string VehicleProductsLovUrl
    {
        get { return Host + "api/products/motor/lov"; }
    }public static string TravelUrl
    {
        get { return Host + "api/travelquote/process"; }
    }public static string GetCurrencyUrl
    {
        // This uses the plural api/currencies/lov, while CurrencyEndpoints.GetCurrencyUrl on the
        // same V2 host uses api/currency/lov.
        get { return Host + "api/currencies/lov"; }
    }public static string GetPoliciesUrl
    {
        get { return Host + "api/Policy/"; }
    }public static string GetPaymentUrl
    {
        get { return Host + "api/payment/option"; }
    }public static string ConfirmPolicyUrl
    {
        // Carries a CONFIRMED segment that PolicyEndpoints.ConfirmPolicyUrl lacks, and it sits on
        // the V2 host rather than the non-V2 mobile service.
        get { return Host + "api/policy/confirm/CONFIRMED"; }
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
        // This is api/policypayment/log, while PolicyEndpoints.PaymentLogUrl uses api/payment/log
        // on the non-V2 host.
        get { return Host + "api/policypayment/log"; }
    }public static string CustomerClaimsUrl
    {
        // Same path as ClaimsEndpoints.CustomerClaimsUrl, but built on the V2 host.
        get { return Host + "api/claims/customer"; }
    }public static string RiskLovUrl
    {
        // The {0} placeholder means this must go through string.Format rather than plain
        // concatenation. For example, string.Format(RiskLovUrl, 7) yields Host + "api/risk/lov/7",
        // while appending would leave the braces in the URL.
        get { return Host + "api/risk/lov/{0}"; }
    }public static string CustomerQuotesUrl
    {
        get { return Host + "api/quote/customer"; }
    }public static string NewUserDataUrl
    {
        get { return Host + "api/user/"; }
    }public static string RenewPolicyUrl
    {
        get { return Host + "api/policy/existingpolicy/"; }
    }public static string SendLocation
    {
        get { return Host + "api/locations/sendlocation"; }
    }public static string TwoFactorUrl
    {
        get { return Host_Auth + "api/account/otp"; }
    }public static string VerifyUrl
    {
        get { return Host_Auth + "api/account/verify"; }
    }public static string SigninUrl
    {
        get { return Host_Auth + "api/userlogin"; }
    }public static string TokenUrl
    {
        // This is a bare token path with no api/ prefix, unlike every other property built on
        // Host_Auth.
        get { return Host_Auth + "token"; }
    }public static string UserInfoUrl
    {
        get { return Host_Auth + "api/account/userInfo"; }
    }public static string RegisterUrl
    {
        get { return Host_Auth + "api/account/register"; }
    }public static string UpdateUserUrl
    {
        get { return Host_Auth + "api/account/update"; }
    }public static string ChangePasswordUrl
    {
        get { return Host_Auth + "api/account/changePassword"; }
    }public static string ResetPasswordUrl
    {
        get { return Host_Auth + "api/account/resetpassword"; }
    }public static string MotorQouteUrl
    {
        // This is the process endpoint under api/motorquote, distinct from SaveMotorQuoteUrl,
        // which posts to api/motorquote itself.
        get { return Host + "api/motorquote/process"; }
    }public static string DeliveryAmtUrl
    {
        get { return Host + "api/deliveries"; }
    }public static string ProfilePicUploadUrl
    {
        get { return Host + "api/Files/profilepics"; }
    }public static string ClaimFilesUploadUrl
    {
        get { return Host + "api/Files/claims"; }
    }public static string PaymentStatusUrl
    {
        // Checks invoice status on the SlydePay service, pairing with InvoiceUrl, which creates
        // the invoice.
        get { return SlydePay + "api/merchant/invoice/checkstatus"; }
    }public static string MotorScheduleUrl
    {
        // The PolicySchedule paths here, in the next four properties and in PrintReceiptUrl sit
        // directly under the V2 host. They lack the api/ prefix that every other Host-based
        // property uses.
        get { return Host + "PolicySchedule/MotorSchedule"; }
    }public static string HomeScheduleUrl
    {
        get { return Host + "PolicySchedule/HomeOwnersSchedule"; }
    }public static string TravelScheduleUrl
    {
        get { return Host + "PolicySchedule/TravelSchedule"; }
    }public static string PAScheduleUrl
    {
        get { return Host + "PolicySchedule/PersonalAccidentSchedule"; }
    }public static string MotorCertUrl
    {
        get { return Host + "PolicySchedule/MotorCertificate"; }
    }public static string AppSettingsUrl
    {
        get { return Host + "api/applicationsettings/"; }
    }public static string UserMigrationUrl
    {
        get { return Host + "api/migration/usermigration"; }
    }public static string OldUserUrl
    {
        get { return Host + "api/migration/olduser"; }
    }public static string PrintReceiptUrl
    {
        get { return Host + "PolicySchedule/Receipt"; }
    }public static string GetNotification
    {
        get { return Host + "api/notification"; }
    }public static string GetDevice
    {
        get { return Host + "api/device"; }
    }public static string RegisterDevice
    {
        // Shares api/device with GetDevice and adds a /save segment, the same pattern used by the
        // feedback, claims and subclass save paths.
        get { return Host + "api/device/save"; }
    }public static string GetPoints
    {
        get { return Host + "api/referral/points"; }
    }public static string GetReferalCode
    {
        get { return Host + "api/referral/generate"; }
    }public static string BranchesUrl
    {
        get { return Host + "api/offices/lov"; }
    }public static string StaffReferralLog
    {
        get { return Host + "api/staff/log"; }
    }
}
}
