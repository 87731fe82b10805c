/*
 * Declares a validator class with an empty constructor and no rules.
 */
namespace PelneFen.Validation
{
    public class DeliveryValidator
    {
        public DeliveryValidator()
        {

        }

    }
}
