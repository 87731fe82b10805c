/*
 * Validates the document delivery choice on a payment log: "N" requires a branch for pickup, "Y"
 * requires an address, and delivYn itself must be given.
 */
using FluentValidation;
using PelneFen.Models.PostModels;

namespace PelneFen.Validation
{
    public class PaymentLogValidation : AbstractValidator<PaymentLogJson>
    {
        public PaymentLogValidation()
        {
            // Matching is exact, so any other value, such as lowercase "y", triggers neither the
            // branch nor the address rule.
            When(p => p.delivYn == "N", () => //branch
            {
                RuleFor(p => p.branch).NotEmpty().WithMessage("Please select the branch from which you'd want to pick up your documents");
            });

            When(p => p.delivYn == "Y", () => //address
            {
                RuleFor(p => p.address).NotEmpty().WithMessage("Please provide an address to which we can send your documents");
            });

                //delivery option
                RuleFor(p => p.delivYn).NotEmpty().WithMessage("Please select a delivery option");
        }
    }
}
