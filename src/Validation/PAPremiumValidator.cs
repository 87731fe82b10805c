/*
 * Defines the rules for a full personal accident submission held in PAPremium. It applies the same
 * name, phone and email checks as the quote page, and also requires the address, occupation, job
 * type, currency, sum insured, marital status, the Yes/No declarations and the beneficiary
 * details. No date rules are declared here, so the cover period is not checked by this validator.
 */
using FluentValidation;
using PelneFen.Models.PostModels;

namespace PelneFen.Validation
{
    public class PAPremiumValidator : AbstractValidator<PAPremium>
    {
        public PAPremiumValidator()
        {
            RuleFor(paPremium => paPremium.fullName)
                .NotEmpty().WithMessage("Your name is required")
                .Length(1, 100).WithName("Name");
            // Length(10) requires exactly ten characters once a value is present.
            RuleFor(paPremium => paPremium.phone)
                .NotEmpty().WithMessage("Your phone number is required")
                .Length(10).WithName("Phone Number");
            // The condition applies only to EmailAddress, so a blank email gets the required
            // message alone.
            RuleFor(paPremium => paPremium.email)
                .NotEmpty().WithMessage("Your email address is required")
                .EmailAddress().WithMessage("Please enter a valid email")
                .When(a => a.email != string.Empty, ApplyConditionTo.CurrentValidator);
            RuleFor(paPremium => paPremium.address)
                .NotEmpty().WithMessage("Please provide your address");
            RuleFor(paPremium => paPremium.occupation)
                .NotEmpty().WithMessage("Please enter your occupation");
            RuleFor(paPremium => paPremium.workNature)
                .NotEmpty().WithMessage("Please select your Job type");
            RuleFor(paPremium => paPremium.currency)
                .NotEmpty().WithMessage("Please select a currency type.");
            // NotEmpty rejects null or blank input, and if this field is numeric it also rejects
            // zero, because zero is the type's default value.
            RuleFor(paPremium => paPremium.sumInsured)
                .NotEmpty().WithMessage("Please enter your sum assured");
            RuleFor(paPremium => paPremium.maritalStatus)
                .NotEmpty().WithMessage("Please select your marital status.");
            // The Yes/No rules check only that something was chosen, so any non-blank value
            // passes, not just Y or N.
            RuleFor(paPremium => paPremium.otherActivityYn)
                .NotEmpty().WithMessage("Please indicate Yes/No for Other activities");
            RuleFor(paPremium => paPremium.specialTermsYn)
                .NotEmpty().WithMessage("Please select Yes/No for special terms");
            RuleFor(paPremium => paPremium.insCancldYn)
                .NotEmpty().WithMessage("Please select Yes/No for cancelled or refused your insurance.");
            RuleFor(paPremium => paPremium.increasedPrmYn)
                .NotEmpty().WithMessage("Please select Yes/No for Increase your premium on renewal.");
            // Beneficiary details are checked only for presence, not for their content or format.
            RuleFor(paPremium => paPremium.beneficiaryDetl)
                .NotEmpty().WithMessage("Please provide beneficiary details.");
        }
    }
}
