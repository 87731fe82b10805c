/*
 * Generic result wrapper with a success flag, error message and code, and a result of type T.
 */
namespace PelneFen.Models.PaymentJson
{
    public class PayReturnJson<T>
    {
		public bool success { get; set; }

		public string errorMessage { get; set; }

		public string errorCode { get; set; }

		public T result { get; set; }
    }
}
