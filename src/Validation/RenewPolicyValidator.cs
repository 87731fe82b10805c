/*
 * Requires a renewal request to carry a registration number, which error messages refer to as
 * Vehicle Registration Number.
 */
using PelneFen.Models.PostModels;
using FluentValidation;
using PelneFen.Services;

namespace PelneFen.Validation
{
    public class RenewPolicyValidator : AbstractValidator<RenewPolicyJson>
    {
        public RenewPolicyValidator()
        {
            //Vehicle Registration Number validation
            RuleFor(renewPolicy => renewPolicy.RegNumber)
                  .NotEmpty()
                  .WithName("Vehicle Registration Number");

        }
    }
}
