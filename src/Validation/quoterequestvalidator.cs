/*
 * Validates a quote request: name, phone, email, description, sum insured and duration must all be
 * given. The name allows only letters, digits, hyphens and spaces, the phone must be exactly ten
 * characters, and the email must be 3 to 50 characters in a valid format. There are no custom
 * messages, so errors use FluentValidation defaults with these display names.
 */
using Plugin.LatestVersion;
using FluentValidation;
using PelneFen.Models;

namespace PelneFen.Validation
{
  public class quoterequestvalidator : AbstractValidator<RequestQuote>
   {
        public quoterequestvalidator()
        {
                RuleFor(req => req.Username)
                  .NotEmpty()
                  .WithName("Name")
                  .Length(1,100)
                  .WithName("Name")
                 // minimum 1 character and maximum 100; letters, digits, hyphens and spaces only
                 .Matches(@"^[A-Za-z0-9- ]{1,100}$")
                  .WithName("Name");

                // Length(10) means exactly ten characters, not at least ten.
                RuleFor(req => req.PhoneNumber)
                    .NotEmpty()
                    .WithName("Phone Number")
                    .Length(10)
                    .WithName("Phone Number");

                RuleFor(req => req.Email)
                  .NotEmpty()
                  .WithName("Email Address")
                  .Length(3, 50)
                  .WithName("Email Address")
                  .EmailAddress()
                  .WithName("Email Address");

                RuleFor(req => req.QuoteDescription)
                  .NotEmpty()
                  .WithName("Quote Description");

                // If these are numeric, NotEmpty also rejects zero, since it fails on a type's
                // default value.
                RuleFor(req => req.SumInsured)
                    .NotEmpty()
                    .WithName("Sum Insured");
                RuleFor(req => req.DurationInWeeks)
                    .NotEmpty()
                    .WithName("Duration");
        }
    }
}
