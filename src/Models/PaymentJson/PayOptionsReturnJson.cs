/*
 * Declares an internal class with no members, visible only inside its own assembly.
 */
namespace PelneFen.Models.PaymentJson
{
    internal class PayOptionsReturnJson
    {
    }
}
