/*
 * Declares an internal class that has no members.
 */
namespace PelneFen.Services.Post
{
    class PaymentServices
    {
    }
}
