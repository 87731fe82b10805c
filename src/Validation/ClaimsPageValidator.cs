/*
 * Declares FluentValidation rules for a claim form's CLAIMS record: contact details, policy
 * number, incident date, product, description, and a vehicle registration that is needed only for
 * motor products. The constructor registers every rule, so a caller only builds the validator and
 * passes a record to Validate.
 */
using FluentValidation;
using PelneFen.Models.Entities;

namespace PelneFen.Validation
{
    class ClaimsPageValidator : AbstractValidator<CLAIMS>
    {
        public ClaimsPageValidator()
        {

            RuleFor(claims => claims.personName)
                .NotEmpty()
                .WithName("Name")
                .WithMessage("Please enter your name");

            // Length(10) demands exactly ten characters, so a nine- or eleven-character entry
            // fails under the phone-number name.
            RuleFor(claims => claims.personTel)
                .NotEmpty()
                .WithName("Phone Number")
                .WithMessage("Please enter your phone number")
                .Length(10)
                .WithName("Phone Number");

            // ApplyConditionTo.CurrentValidator limits the When check to the EmailAddress format
            // test; NotEmpty and Length(3, 50) still run on an empty string.
            RuleFor(claims => claims.personEmail)
                .NotEmpty()
                .WithMessage("Please enter your email address")
                .Length(3, 50)
                .WithName("Email Address")
                .EmailAddress()
                .WithMessage("Please enter a valid email address")
                .When(a => a.personEmail != string.Empty, ApplyConditionTo.CurrentValidator);

            RuleFor(claims => claims.polNo)
                .NotEmpty()
                .WithMessage("Please provide the Policy Number for which you are making a claim");

            RuleFor(a => a.claimDate)
                .NotEmpty()
                .WithMessage("Please provide the date of incidence");

            RuleFor(a => a.productCode)
                .NotEmpty()
                .WithMessage("Please select the type of policy for which you are a making a claim");

            RuleFor(a => a.description)
                .NotEmpty()
                .WithMessage("Please provide some details for your claim");

            // The comparison is exact and case-sensitive, so only these two product strings make
            // the registration field required.
            RuleFor(a => a.subProdCode)
                .NotEmpty()
                .WithMessage("Please enter the vehicle registration number for which you are making a claim")
                .When(b => b.productCode == "MOTOR COMPREHENSIVE" || b.productCode == "MOTOR THIRD PARTY FIRE AND THEFT");

        }
    }
}
