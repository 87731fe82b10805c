/*
 * Groups the payment-related server calls: payment options, invoice creation, payment logging and
 * status checks, delivery amounts, policy confirmation, app settings and branches. Each method
 * sends one request and passes back the parsed reply. Failure handling differs by method.
 * CreateInvoice, Confirm and GetAppSettings turn exceptions into a failed reply, GetBranches
 * returns null, and the other methods let exceptions propagate.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models.PaymentJson;
using Newtonsoft.Json;
using PelneFen.Models;
using PelneFen.Models.PostModels;
using PelneFen.RestClient;
using Plugin.RestClient;
using System;

namespace PelneFen.Services
{
    public class PaymentService
    {

        public async Task<ReturnJson<List<PayOptionsJson>>> GetPayOptionsAsync()
        {
            return await RESTfulClient<List<PayOptionsJson>>.GetNewAsync(ProductEndpoints.GetPaymentUrl);
        }

        public async Task<PayReturnJson<InvoiceReturnJson>> CreateInvoice(InvoiceJson jsonInvoice)
        {
            try
            {
				return await RestClient<InvoiceJson, PayReturnJson<InvoiceReturnJson>>.PostAsync(ProductEndpoints.InvoiceUrl, jsonInvoice);
			}
			catch (Exception)
			{
                // A failed invoice reports success false with a null result, so result must not be
                // read until success has been checked.
                return new PayReturnJson<InvoiceReturnJson>()
                {
                    success = false,
                    errorMessage = "Server Error",
                    errorCode = "",
                    result = null
                };
            }
        }

        public async Task<PaymentLogReturn> LogPayment(PaymentLogJson paylog)
        {
            return await RestClient<PaymentLogJson, PaymentLogReturn>.PostAsync(ProductEndpoints.PaymentLogUrl, paylog);
        }

        public async Task<PostReturnJson<List<Models.GetModels.Delivery>>> GetDeliveryAmt()
        {
            return await RestClient<int, PostReturnJson<List<Models.GetModels.Delivery>>>.GetListAsync(ProductEndpoints.DeliveryAmtUrl);
        }

        public async Task<PayReturnJson<string>> CheckPaymentStatus(PaymentStatusJson json)
        {
            return await RestClient<PaymentStatusJson,PayReturnJson<string>>.PostAsync(ProductEndpoints.PaymentStatusUrl, json);
        }

        public async Task<PostReturnJson<string>> Confirm(string polId,ConfirmPayJson json)
        {
            try
            {
                // polId is appended with no separator, unlike the "/" used by other calls, so
                // ConfirmPolicyUrl itself must end where the id belongs.
                return await RestClient<ConfirmPayJson, PostReturnJson<string>>.PostAsync(ProductEndpoints.ConfirmPolicyUrl+polId, json);
            }
            catch (Exception exe)
            {
                // Unlike the other wrappers here, this passes the exception's own message back to
                // the caller.
                return new PostReturnJson<string>() { state=false,message=exe.Message};
            }
        }

        public async Task<Response<AppSettings>> GetAppSettings()
        {
            try
            {
                return await RestClient<object,Response<AppSettings>>.GetListAsync(ProductEndpoints.AppSettingsUrl);
            }
            catch (Exception ex)
            {
                // Only state is set; every other member of the reply keeps its default.
                return new Response<AppSettings>()
                {
                    state = false
                };
            }
		}

        public async Task<Response<Models.makelov>> GetBranches()
        {
            try
            {
                return await RestClient<object, Response<makelov>>.GetListAsync(ProductEndpoints.BranchesUrl);
            }
            catch (Exception ex)
            {
                // Returns null rather than a failed Response, so callers must null-check before
                // reading state.
                return null;
            }
		}
    }
}
