namespace PelneFen.APIEnpoints.POST
{
    /// <summary>
    /// Each property returns a complete literal URL, not Host plus a path, so moving a server means
    /// editing every string that contains its host.
    /// </summary>
    public class ProductEndpoints
{
    private const string Host = "https://eportal.insurer.example/mobilewebserviceV2/";
    /// <summary>
    /// Unlike Host, this has no trailing slash, so a caller appending a path must supply the
    /// leading "/" itself.
    /// </summary>
    public const string Host_2 = "https://eportal.insurer.example/mobilewebserviceV2";
    private const string Host_Auth = "https://eportal.insurer.example/eportalauthserver/";
        private const string SlydePay = "https://app.slydepay.com/";

        //POST

        public static string InvoiceUrl
    {
        // This and PaymentStatusUrl go to the external payment provider, not the insurer's portal.
        get { return "https://app.slydepay.com/api/merchant/invoice/create"; }
    }public static string SaveMotorQuoteUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/motorquote"; }
    }public static string MotorbuyUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/motorunderwriting/process"; }
    }public static string TravelbuyUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/travelunderwriting/process"; }
    }public static string HomebuyUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/homeownersunderwriting/process"; }
    }public static string QuoteConvUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/quote/completion"; }
    }public static string SaveFeedbackUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/feedbacks/save"; }
    }public static string RequestQuoteUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/requestquote/save"; }
    }public static string SaveClaimsUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/claims/save"; }
    }public static string MotorUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/motorpremium/calc"; }
    }public static string PaUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/personalaccidentsquote/process"; }
    }public static string PaPolicyUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/personalaccidentsunderwriting/process"; }
    }public static string HomeUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/homeownersquote/process"; }
    }public static string SignupUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/account/signup"; }
    }public static string EmailValidatorUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/account/email/exists"; }
    }public static string GetPolicyUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/policy/headchild"; }
    }public static string GetQuoteUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/quote/headchild"; }
    }public static string UpdateProfile
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/user/profile/save"; }
    }public static string SaveSubClass
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/subclass/save"; }
    }public static string ProductLovUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/products/lov"; }
    }public static string VehicleMakeLovUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/makemodels/lov"; }
    }public static string VersionUrl
    {
        // The trailing slash lets the caller append a value directly as the last path segment.
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/mobileversion/check/"; }
    }public static string VehicleRisksLovUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/motorrisks/lov"; }
    }public static string ServiceRiskLovUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/servicerisk/lov"; }
    }public static string VehicleProductsLovUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/products/motor/lov"; }
    }public static string TravelUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/travelquote/process"; }
    }public static string GetCurrencyUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/currencies/lov"; }
    }public static string GetPoliciesUrl
    {
        // Ends in "/" so an identifier can be appended; NewUserDataUrl, RenewPolicyUrl and
        // AppSettingsUrl follow the same pattern.
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/Policy/"; }
    }public static string GetPaymentUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/payment/option"; }
    }public static string ConfirmPolicyUrl
    {
        // The status segment "CONFIRMED" is fixed in the URL, so this endpoint can only confirm.
        // The GET PolicyEndpoints version has no status segment.
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/policy/confirm/CONFIRMED"; }
    }public static string CustomerPoliciesUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/policy/customer"; }
    }public static string PaymentHistoryUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/policy/payment/history"; }
    }public static string CheckPaymentUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/payment/check"; }
    }public static string PaymentLogUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/policypayment/log"; }
    }public static string CustomerClaimsUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/claims/customer"; }
    }public static string RiskLovUrl
    {
        // This is a format string with one placeholder. For example, string.Format(RiskLovUrl, 5)
        // yields a URL ending in "/api/risk/lov/5", and using it without formatting sends a
        // literal "{0}".
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/risk/lov/{0}"; }
    }public static string CustomerQuotesUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/quote/customer"; }
    }public static string NewUserDataUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/user/"; }
    }public static string RenewPolicyUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/policy/existingpolicy/"; }
    }public static string SendLocation
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/locations/sendlocation"; }
    }public static string TwoFactorUrl
    {
        // From here through ResetPasswordUrl the calls go to the separate auth server, not the
        // mobile web service.
        get { return "https://eportal.insurer.example/eportalauthserver/api/account/otp"; }
    }public static string VerifyUrl
    {
        get { return "https://eportal.insurer.example/eportalauthserver/api/account/verify"; }
    }public static string SigninUrl
    {
        get { return "https://eportal.insurer.example/eportalauthserver/api/userlogin"; }
    }public static string TokenUrl
    {
        // This token path sits at the auth server root, with no "api/" segment.
        get { return "https://eportal.insurer.example/eportalauthserver/token"; }
    }public static string UserInfoUrl
    {
        get { return "https://eportal.insurer.example/eportalauthserver/api/account/userInfo"; }
    }public static string RegisterUrl
    {
        get { return "https://eportal.insurer.example/eportalauthserver/api/account/register"; }
    }public static string UpdateUserUrl
    {
        get { return "https://eportal.insurer.example/eportalauthserver/api/account/update"; }
    }public static string ChangePasswordUrl
    {
        get { return "https://eportal.insurer.example/eportalauthserver/api/account/changePassword"; }
    }public static string ResetPasswordUrl
    {
        get { return "https://eportal.insurer.example/eportalauthserver/api/account/resetpassword"; }
    }public static string MotorQouteUrl
    {
        // The spelling "Qoute" differs from SaveMotorQuoteUrl. That property posts to
        // "motorquote", while this one posts to "motorquote/process".
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/motorquote/process"; }
    }public static string DeliveryAmtUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/deliveries"; }
    }public static string ProfilePicUploadUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/Files/profilepics"; }
    }public static string ClaimFilesUploadUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/Files/claims"; }
    }public static string PaymentStatusUrl
    {
        get { return "https://app.slydepay.com.gh/api/merchant/invoice/checkstatus"; }
    }public static string MotorScheduleUrl
    {
        // The PolicySchedule document URLs through PrintReceiptUrl sit outside the "api/" path.
        get { return "https://eportal.insurer.example/mobilewebserviceV2/PolicySchedule/MotorSchedule"; }
    }public static string HomeScheduleUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/PolicySchedule/HomeOwnersSchedule"; }
    }public static string TravelScheduleUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/PolicySchedule/TravelSchedule"; }
    }public static string PAScheduleUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/PolicySchedule/PersonalAccidentSchedule"; }
    }public static string MotorCertUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/PolicySchedule/MotorCertificate"; }
    }public static string AppSettingsUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/applicationsettings/"; }
    }public static string UserMigrationUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/migration/usermigration"; }
    }public static string OldUserUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/migration/olduser"; }
    }public static string PrintReceiptUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/PolicySchedule/Receipt"; }
    }public static string GetNotification
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/notification"; }
    }public static string GetDevice
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/device"; }
    }public static string RegisterDevice
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/device/save"; }
    }public static string GetPoints
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/referral/points"; }
    }public static string GetReferalCode
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/referral/generate"; }
    }public static string BranchesUrl
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/offices/lov"; }
    }public static string StaffReferralLog
    {
        get { return "https://eportal.insurer.example/mobilewebserviceV2/api/staff/log"; }
    }
}
}
