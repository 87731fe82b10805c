/*
 * Runs the policy payment flow. It loads fee settings and branch lists, validates the payment log
 * the page binds to, creates a gateway invoice, logs the payment against the policy and opens
 * checkout. Later it checks the invoice status and confirms the policy once the payment is
 * confirmed. A second mode, chosen by the constructor's page argument, backs the two-factor code
 * page: it counts down before a resend is allowed, resends codes, and on a valid code runs the
 * same Pay step. ExecutePayCommand must run first, because it stores in Global the log and fees
 * that Pay reads back.
 */
using Acr.UserDialogs;
using FluentValidation;
using Newtonsoft.Json;
using PelneFen.Helpers;
using PelneFen.Models;
using PelneFen.Models.GetModels;
using PelneFen.Models.PaymentJson;
using PelneFen.Models.PostModels;
using PelneFen.Services;
using PelneFen.Services.Get;
using PelneFen.Services.Post;
using PelneFen.Validation;
using PelneFen.Views;
using PelneFen.Views.PaymentPages;
using Syncfusion.DataSource.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Delivery = PelneFen.Models.GetModels.Delivery;

namespace PelneFen.ViewModels
{
    class PaymentViewModel : BaseViewModel
    {
        #region PRIVATE
        /// <summary>
        /// Fallback merchant identity, used by Pay and ConfirmPayment whenever the settings call
        /// left MerchantEmail or MerchantKey null.
        /// </summary>
        private string emailOrMobileNumber = "payments@insurer.example";
        private string merchantKey = "YOUR_MERCHANT_KEY";

        /// <summary>
        /// These are the picker lists. RefBranches differs from Branches only by a leading "Not
        /// Applicable" entry, which Pay turns into "NA".
        /// </summary>
        private ObservableCollection<string> _branches = new ObservableCollection<string>();
        private ObservableCollection<string> _refbranches = new ObservableCollection<string>();
        /// <summary>
        /// Full branch records from the server. Pay uses them to turn the chosen branch names back
        /// into codes.
        /// </summary>
        private ObservableCollection<makelov> _brancs;
        private InvoiceJson _invoiceJson = new InvoiceJson();
        /// <summary>
        /// Starts non-null with a null result, which is how ConfirmPayment tells that no invoice
        /// was created on this instance.
        /// </summary>
        private PayReturnJson<InvoiceReturnJson> _invoice = new PayReturnJson<InvoiceReturnJson>();
        private string _policyId;
        private PostReturnJson<List<Delivery>> _delivery;
        private PaymentLogJson _paymentLogJson = new PaymentLogJson();
        private PaymentLogReturn _logPayment = new PaymentLogReturn();
        private PaymentStatusJson _paymentStatusJson = new PaymentStatusJson();
        private ConfirmPayJson _confirmPayJson = new ConfirmPayJson();
        private PostReturnJson<string> _confirmPay = new PostReturnJson<string>();
        private PayReturnJson<string> _paymentStatus = new PayReturnJson<string>();
        private string _deliveryFee;
        private string _totalAmount;
        private string _paymentApi;
        private string _roadSideFee;
        private string _merchantKey;
        private string _merchantEmail;
        private SignInData _signInData = new SignInData();
        private ReturnTokenData _sSignedin = new ReturnTokenData();
        /// <summary>
        /// Set while a code is being checked. CountDown stops its loop as soon as it sees this
        /// true.
        /// </summary>
        private bool _isVerifying;
        private bool _canRequestCode;
        /// <summary>
        /// Countdown text for the code page. CountDown writes both as whole seconds remaining.
        /// </summary>
        private string _timer;
        private string _currTimerValue;

        private Command _payCommand;
        private Command _confirmCommand;
        //Verify
        private Command _verifyCommand;
        /// <summary>
        /// Bound to the code inputs. VCommand sends its FinalCode.
        /// </summary>
        public VerifyCode _verifyCode = new VerifyCode();
        public VerifyResponse _verify;

        //Resend code 
        private Command _resendCommand;
        #endregion

        #region PUBLIC PROPERTIES
        public ObservableCollection<string> Branches { get { return _branches; } set { _branches = value; OnPropertyChanged("Branches"); } }
        public ObservableCollection<string> RefBranches { get { return _refbranches; } set { _refbranches = value; OnPropertyChanged("RefBranches"); } }
        public ObservableCollection<makelov> Brancs { get { return _brancs; } set { _brancs = value; OnPropertyChanged("Brancs"); } }
       

        public string PolicyId { get { return _policyId; } set { _policyId = value; OnPropertyChanged("PolicyId"); } }
        public InvoiceJson InvoiceJson { get { return _invoiceJson; } set { _invoiceJson = value; OnPropertyChanged("InvoiceJson"); } }
        public PayReturnJson<InvoiceReturnJson> Invoice { get { return _invoice; } set { _invoice = value; OnPropertyChanged("Invoice"); } }
        public PostReturnJson<List<Delivery>> Delivery { get { return _delivery; } set { _delivery = value; OnPropertyChanged("Delivery"); } }
        public PaymentLogJson PaymentLogJson { get { return _paymentLogJson; } set { _paymentLogJson = value; OnPropertyChanged("PaymentLogJson"); } }
        public PaymentLogReturn LogPayment { get { return _logPayment; } set { _logPayment = value; OnPropertyChanged("LogPayment"); } }

        public PaymentStatusJson PaymentStatusJson { get { return _paymentStatusJson; } set { _paymentStatusJson = value; OnPropertyChanged("PaymentStatusJson"); } }
        public ConfirmPayJson ConfirmPayJson { get { return _confirmPayJson; } set { _confirmPayJson = value; OnPropertyChanged("ConfirmPayJson"); } }
        public PostReturnJson<string> ConfirmPay { get { return _confirmPay; } set { _confirmPay = value; OnPropertyChanged("ConfirmPay"); } }
        public PayReturnJson<string> PaymentStatus { get { return _paymentStatus; } set { _paymentStatus = value; OnPropertyChanged("PaymentStatus"); } }
        public string DeliveryFee { get { return _deliveryFee; } set { _deliveryFee = value; OnPropertyChanged("DeliveryFee"); } }
        public string TotalAmount { get { return _totalAmount; } set { _totalAmount = value; OnPropertyChanged("TotalAmount"); } }

        public string PaymentApi { get { return _paymentApi; } set { _paymentApi = value; OnPropertyChanged("PaymentApi"); } }
        public string RoadsideFee { get { return _roadSideFee; } set { _roadSideFee = value; OnPropertyChanged("RoadsideFee"); } }
        public string MerchantKey { get { return _merchantKey; } set { _merchantKey = value; OnPropertyChanged("MerchantKey"); } }
        public string MerchantEmail { get { return _merchantEmail; } set { _merchantEmail = value; OnPropertyChanged("MerchantEmail"); } }
        public SignInData SignInData { get { return _signInData; } set { _signInData = value; OnPropertyChanged("SignInData"); } }
        public ReturnTokenData SSignedin { get { return _sSignedin; } set { _sSignedin = value; OnPropertyChanged("SSignedin"); } }
        public bool IsVerifying { get { return _isVerifying; } set { _isVerifying = value; OnPropertyChanged("IsVerifying"); } }
        public bool CanRequestCode { get { return _canRequestCode; } set { _canRequestCode = value; OnPropertyChanged("CanRequestCode"); } }
        public string Timer { get { return _timer; } set { _timer = value; OnPropertyChanged("Timer"); } }
        public string CurrTimerValue { get { return _currTimerValue; } set { _currTimerValue = value; OnPropertyChanged("CurrTimerValue"); } }

        /// <summary>
        /// Each command is built on first read and then reused, so every binding gets the same
        /// instance.
        /// </summary>
        public Command PayCommand { get => _payCommand ?? (_payCommand = new Command(async () => await ExecutePayCommand())); }
        public Command ConfirmCommand { get => _confirmCommand ?? (_confirmCommand = new Command(async () => await ConfirmPayment())); }
        //Verify
        public Command VerifyCommand { get => _verifyCommand ?? (_verifyCommand = new Command(async () => await VCommand())); }
        public VerifyCode VerifyCode { get { return _verifyCode; } set { _verifyCode = value; OnPropertyChanged("VerifyCode"); } }
        public VerifyResponse Verify { get { return _verify; } set { _verify = value; OnPropertyChanged("Verify"); } }

        //Resend code
        public Command ResendCommand { get => _resendCommand ?? (_resendCommand = new Command(async () => await ResendVerCode())); }
        #endregion


        #region CONSTRUCTOR
        /// <summary>
        /// The "Verification" page value starts the resend countdown and skips loading settings and
        /// branches. Any other value, null included, loads them instead.
        /// </summary>
        public PaymentViewModel(INavigation navigation, string page = null)
        {
            this.Navigation = navigation;
            // Rules that ExecutePayCommand checks against the bound payment log before any payment
            // starts.
            Validator = new PaymentLogValidation();
            if (page == "Verification")
            {
                // Resend stays off until CountDown finishes. "00" is shown until its first tick.
                CanRequestCode = false;
                Timer = "30";
                CurrTimerValue = "00";
                this.CountDown();
            }
            else
            {
                // InitializeData is async void, so the constructor returns before the data
                // arrives; the properties fill in later through change notifications.
                InitializeData();
            }
        }
        #endregion


        #region METHODS

        //For  payment gateway
        public async void InitializeData()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                PaymentService ps = new PaymentService();
                var appsettings = await ps.GetAppSettings();
                // When state is false, the merchant, API and fee properties stay null. Pay then
                // falls back to the built-in merchant values and to the copies held in Global.
                if (appsettings.state)
                {
                    // Only the first settings row is read. An empty list leaves each property null
                    // through the null-conditional chain.
                    DeliveryFee = appsettings.data.FirstOrDefault()?.deliveryFee.ToString();
                    PaymentApi = appsettings.data.FirstOrDefault()?.paymentApi;
                    RoadsideFee = appsettings.data.FirstOrDefault()?.rdSIdeAsstFee.ToString();
                    MerchantEmail = appsettings.data.FirstOrDefault()?.merchantEmail;
                    MerchantKey = appsettings.data.FirstOrDefault()?.merchantKey;
                }

                var branches = await ps.GetBranches();
                if (branches.state)
                {
                    Brancs = branches.data;
                    if (Brancs != null)
                    {
                        // Added before the branch names so it is the first referral choice. Pay
                        // matches this exact text when it maps the choice to "NA".
                        RefBranches.Add("Not Applicable");
                        // Each branch name goes into both lists in server order. Only the
                        // constructor calls this method, so the lists are filled once per
                        // instance.
                        Brancs.ForEach(b => {
                            Branches.Add(b.name);
                            RefBranches.Add(b.name);
                        });
                        
                    }
                }

                UserDialogs.Instance.HideLoading();
                ps = null;
            }
            catch (Exception e)
            {
                // Any failure here, from either call, ends loading with the error popup and leaves
                // whatever was already filled in place.
                Console.WriteLine(e);
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
       
        protected async Task ExecutePayCommand()
        {
            // Validation runs on the field the page is bound to, so it sees exactly what the user
            // entered.
            var results = Validator.Validate(_paymentLogJson);
            if (results.IsValid)
            {
                // Global keeps these values for Pay, which can also be reached later through
                // VCommand after a code check.
                Global.Instance.PaymentLogJson = _paymentLogJson;
                Global.Instance.TotalPremAmt = Convert.ToDouble(_totalAmount);
                Global.Instance.PaymentApi = PaymentApi;
                Global.Instance.DeliveryFee = DeliveryFee;
                Global.Instance.RoadSideFee = RoadsideFee;
                await Pay();
            }
            else
            {
                // Errors are toasted one after another, 1.5 seconds apart, so three failures take
                // about 4.5 seconds to show.
                foreach (var failure in results.Errors)
                {
                    UserDialogs.Instance.Toast(failure.ErrorMessage, TimeSpan.FromSeconds(2.5));
                    await Task.Delay(1500);
                }
            }

        }
        public async Task Pay()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                PaymentService ps = new PaymentService();
                // A new order code is made on each call, so every attempt, including the one after
                // a code check, creates a new invoice.
                var orderId = Guid.NewGuid();

                // The customer fields come from the signed-in user, while the description names
                // the policy holder, who is kept separately in Global.
                _invoiceJson.customerEmail = Global.Instance.UserEmail;
                _invoiceJson.customerMobileNumber = Global.Instance.UserTel;
                _invoiceJson.customerName = Global.Instance.FullName;
                _invoiceJson.emailOrMobileNumber = MerchantEmail ?? emailOrMobileNumber;
                _invoiceJson.merchantKey = MerchantKey ?? merchantKey;
                _invoiceJson.description = $"Policy: {Global.Instance.PolicyName}, Customer: {Global.Instance.PolicyHolderName}, Email: {Global.Instance.PolicyHolderEmail}, Contact: {Global.Instance.PolicyHolderPhone}" ;
                _invoiceJson.sendInvoice = false;
                _invoiceJson.orderCode = orderId.ToString();
                _invoiceJson.amount = Convert.ToDouble(_totalAmount);

                Invoice = await ps.CreateInvoice(_invoiceJson);

                // Only a successful invoice carries the pay token that both the log and the
                // checkout step need.
                if (Invoice.success)
                {
                    // The log is a copy, a local that hides the field bound to the page: codes
                    // written over the branch names below would leave nothing for a second Pay
                    // on this page to look up.
                    var _paymentLogJson = Copy(Global.Instance.PaymentLogJson);
                    // A delivery order sends an empty branch. Otherwise the picked name is looked
                    // up in Brancs and replaced by its code, and a name with no match leaves
                    // branch null.
                    if (_paymentLogJson.delivYn == "Y")
                    {
                        _paymentLogJson.branch = string.Empty;
                    }
                    else
                    {
                        _paymentLogJson.branch = Brancs.FirstOrDefault(b => b.name == _paymentLogJson.branch)?.code;
                    }

                    if (_paymentLogJson.referralBranch == "Not Applicable")
                    {
                        _paymentLogJson.referralBranch = "NA";
                    }
                    else
                    {
                        _paymentLogJson.referralBranch = Brancs.FirstOrDefault(b => b.name == _paymentLogJson.referralBranch)?.code;
                    }
                    // A staff referral code marks the referral as a policy purchase. Without one,
                    // referralType keeps whatever the copied log held.
                    if (!string.IsNullOrEmpty(_paymentLogJson.staffReferralCode))
                    {
                        _paymentLogJson.referralType = ReferralType.PolicyPurchase;
                    }

                    // The log ties this gateway token to the user and the policy, which is how
                    // ConfirmPayment can later find it through CheckPaymentToken.
                    _paymentLogJson.token = Invoice.result.payToken;
                    _paymentLogJson.clientId = Global.Instance.UserId;
                    _paymentLogJson.polId = Global.Instance.Pol_SysId;
                    _paymentLogJson.amount = Convert.ToDecimal(_totalAmount);
                    _paymentLogJson.status = "1";
                    // An empty PaymentApi or DeliveryFee falls back to the value ExecutePayCommand
                    // put in Global, and Convert.ToDecimal gives 0 for null. For example,
                    // DeliveryFee "15" sends 15, while "" sends Global's fee converted.
                    _paymentLogJson.paymentApiId = PaymentApi != string.Empty ? PaymentApi : Global.Instance.PaymentApi;
                    _paymentLogJson.deliveryAmount = DeliveryFee != string.Empty ? Convert.ToDecimal(DeliveryFee) : Convert.ToDecimal(Global.Instance.DeliveryFee);

                    LogPayment = await ps.LogPayment(_paymentLogJson);
                    
                    // A true state leads to checkout, and so does a false state whose message is
                    // "Payment Log Saved". Any other result shows the error popup and no checkout.
                    if (LogPayment.state)
                    {
                        UserDialogs.Instance.HideLoading();
                        // Android shows the checkout popup and pushes a CheckoutPage holding the
                        // invoice. iOS opens the gateway's pay page for this token inside a popup.
                        // Other platforms only close the loading dialog.
                        switch (Device.RuntimePlatform)
                        {
                            default: break;
                            case Device.Android:
                                PopoutHelper.Instance.CheckoutPopup();
                                await Navigation.PushAsync(new CheckoutPage(Invoice));
                                break;
                            case Device.iOS:
                                PopoutHelper.Instance.CheckoutPopupIOS(APIEnpoints.ServerSetting.Host("https://app.slydepay.com/") + "orderformpage/pay?paytoken=" + Invoice.result.payToken);
                                break;
                        }
                    }
                    else if (!LogPayment.state && LogPayment.message == "Payment Log Saved")
                    {
                        UserDialogs.Instance.HideLoading();
                        switch (Device.RuntimePlatform)
                        {
                            default: break;
                            case Device.Android:
                                PopoutHelper.Instance.CheckoutPopup();
                                await Navigation.PushAsync(new CheckoutPage(Invoice));
                                break;
                            case Device.iOS:
                                PopoutHelper.Instance.CheckoutPopupIOS(APIEnpoints.ServerSetting.Host("https://app.slydepay.com/") + "orderformpage/pay?paytoken=" + Invoice.result.payToken);
                                break;
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        PopoutHelper.Instance.ErrorPopup();
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    PopoutHelper.Instance.ErrorPopup();
                }
            }
            catch (Exception)
            {
                // Any thrown failure, including a failed amount conversion, ends with the same
                // popup. No log is kept of which step failed.
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
            }
        }
        public async Task ConfirmPayment()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                PaymentService ps = new PaymentService();
                _paymentStatusJson.confirmTransaction = true;
                // Same merchant fallback as Pay, so the status check uses the identity the invoice
                // was created with.
                _paymentStatusJson.emailOrMobileNumber = MerchantEmail ?? emailOrMobileNumber;
                _paymentStatusJson.merchantKey = MerchantKey ?? merchantKey;
                // A page that made no invoice of its own confirms the token logged for the policy.
                _paymentStatusJson.payToken = Invoice.result?.payToken ?? (await PolicyService.CheckPaymentToken(Convert.ToInt32(_policyId), Global.Instance.UserId.Value)).token;
                PaymentStatus = await ps.CheckPaymentStatus(_paymentStatusJson);
                if (PaymentStatus.success)
                {
                    // Only CONFIRMED leads to confirming the policy on the server. PENDING, NEW
                    // and CANCELLED are reported by toast, while DISPUTED and any other value just
                    // close the loading dialog.
                    switch (PaymentStatus.result)
                    {
                        default:
                            UserDialogs.Instance.HideLoading();
                            break;
                        case "CONFIRMED":
                            _confirmPayJson.email = Global.Instance.UserEmail;
                            _confirmPayJson.firstName = Global.Instance.FName;
                            _confirmPayJson.lastName = Global.Instance.LName;
                            // The policy id is sent as text here. The token lookup above converts
                            // it with Convert.ToInt32, which gives 0 for null.
                            ConfirmPay = await ps.Confirm(_policyId, _confirmPayJson);
                            if (ConfirmPay.state)
                            {
                                UserDialogs.Instance.HideLoading();
                                new PopoutHelper().SuccessPopup();
                            }
                            else
                            {
                                UserDialogs.Instance.HideLoading();
                                UserDialogs.Instance.Toast("An error occured during payment confirmation. Please try again", TimeSpan.FromSeconds(5));
                            }
                            break;
                        case "PENDING":
                        case "NEW":
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast("Payment is still pending", TimeSpan.FromSeconds(5));
                            break;
                        case "CANCELLED":
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.Toast("The payment was cancelled", TimeSpan.FromSeconds(5));
                            break;
                        case "DISPUTED":
                            UserDialogs.Instance.HideLoading();
                            break;
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    new PopoutHelper().ErrorPopup();
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                new PopoutHelper().ErrorPopup();
            }
        }

        //Verification

        public async Task Verification() 
        {
            try
            {
                // Signs in again with the stored user name and password to get a fresh access
                // token, then requests a two-factor code with it. A non-empty reply opens the code
                // page in "Payment" mode with those credentials and the token.
                UserDialogs.Instance.ShowLoading("Please wait...");
                SigninService sis = new SigninService();
                _signInData.userName = Global.Instance.UserName;
                _signInData.password = Global.Instance.Password;
                _signInData.grant_type = "password";
                SSignedin = await sis.GetToken(_signInData);
                if (SSignedin.state)
                {
                    string response = await sis.TwoFactor(_signInData, SSignedin.access_token);
                    if (!string.IsNullOrEmpty(response))
                    {
                        UserDialogs.Instance.HideLoading();
                        await Navigation.PushAsync(new PelneFen.Views.VerificationPage(_signInData.userName, _signInData.password, SSignedin.access_token, Global.Instance.UserTel, Global.Instance.UserId, "Payment"), true);
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        PopoutHelper.Instance.ErrorPopup();
                    }
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    new PopoutHelper().ErrorPopup();
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                new PopoutHelper().ErrorPopup();
            }
        }
        public async Task VCommand()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                // Raising IsVerifying halts the CountDown loop. Each failure path below clears it
                // again and enables a resend.
                IsVerifying = true;
                SigninService sis = new SigninService();
                _signInData.userName = SignInData.userName;
                _signInData.password = SignInData.password;
                // The code is sent with the access token held in SSignedin, so that token must
                // come from an earlier sign-in.
                _signInData.code = _verifyCode.FinalCode;
                try
                {
                    Verify = await sis.Verify(_signInData, SSignedin.access_token);
                }
                catch (Exception)
                {
                    IsVerifying = false;
                    UserDialogs.Instance.HideLoading();
                    PopoutHelper.Instance.VerificationErrorPopup();
                    CanRequestCode = true;
                }

                // A false state counts as a wrong code and gets the same popup and resend rights
                // as a thrown error. A valid code goes straight to Pay, which reads its log, fees
                // and API id from Global.
                if (Verify.state) 
                {
                    await Pay();
                }
                else
                {
                    IsVerifying = false;
                    UserDialogs.Instance.HideLoading();
                    PopoutHelper.Instance.VerificationErrorPopup();
                    CanRequestCode = true;
                }
            }
            catch (Exception)
            {
                IsVerifying = false;
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.VerificationErrorPopup();
                CanRequestCode = true;
            }
        }
        
        public async Task ResendVerCode()
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Please wait...");
                SigninService sis = new SigninService();
                try
                {
                    // Reuses the credentials and token from the last sign-in to ask for another
                    // code. Any reply other than an empty string counts as sent and restarts the
                    // countdown.
                    string response = await sis.TwoFactor(_signInData, SSignedin.access_token);
                    if (response != string.Empty)
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("A new code has been sent.", TimeSpan.FromSeconds(3));
                        CountDown();
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        PopoutHelper.Instance.ErrorPopup();
                        CanRequestCode = true;
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideLoading();
                    PopoutHelper.Instance.ErrorPopup();
                    CanRequestCode = true;
                    return;
                }
            }
            catch(Exception)
            {
                // This catch handles failures from showing the dialog or creating the service,
                // which sit outside the inner try.
                UserDialogs.Instance.HideLoading();
                PopoutHelper.Instance.ErrorPopup();
                CanRequestCode = true;
            }
        }

        public async void CountDown()
        {
            int maxTime = 30;
            this.Timer = "30";
            // The count waits five seconds, then lowers Timer by one each second for up to 30
            // ticks. After the first tick Timer reads "29" and after the last "0", about 35
            // seconds in all.
            await Task.Delay(5000);
            for (var i = 0; i < 30; i++)
            {
                await Task.Delay(1000);
                // A code check in progress ends the count early and leaves Timer at its last
                // value.
                if (IsVerifying)
                {
                    break;
                }
                else
                {
                    this.Timer = (--maxTime).ToString();
                    CurrTimerValue = this.Timer;
                }
            }
            // Reached both after a full count and after an early stop, so resending is enabled
            // once the loop ends either way.
            CanRequestCode = true;
        }
        #endregion
    }
}
