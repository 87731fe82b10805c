/*
 * Checks a home insurance quote request. Each RuleFor call in the constructor registers one
 * property rule, and FluentValidation runs all of them whenever a HomePremium is validated.
 * Contact details and policy dates are always required, while the sum-insured fields become
 * required in steps, depending on the selected cover code.
 */
using System;
using System.Linq;
using FluentValidation;
using PelneFen.Models.PostModels;

namespace PelneFen.Validation
{
    class HomeQuotePageValidator : AbstractValidator<HomePremium>
    {
        public HomeQuotePageValidator()
        {
            RuleFor(homePremium => homePremium.fullName)
                .NotEmpty().WithMessage("Your name is required").Length(1, 100).WithName("Full name");

            // Length(10) demands exactly ten characters. Because the chain does not stop at the
            // first failure, an empty string reports both the required message and the length
            // error.
            RuleFor(homePremium => homePremium.phoneNumber)
                .NotEmpty().WithMessage("Your phone number is required").WithName("Phone Number").Length(10);

            // The condition covers only EmailAddress, so a blank email reports just the required
            // message and no format error.
            RuleFor(homePremium => homePremium.email)
                .NotEmpty().WithMessage("Your email is required")
                .EmailAddress().WithMessage("Please enter a valid email")
                .When(a => a.email != string.Empty, ApplyConditionTo.CurrentValidator);

            // The bound is the current time minus one day. Run at 15:00, a start of today at 00:00
            // passes, while yesterday at 00:00 fails.
            RuleFor(homePremium => homePremium.startDate)
                .NotEmpty().WithMessage("Please select a start date")
                .GreaterThan(homePremium => DateTime.Now.AddDays(-1))
                .WithMessage("Your start date should be from today");

            // The upper bound is now plus 367 days and the lower bound is startDate, so an end
            // equal to the start fails.
            RuleFor(homePremium => homePremium.endDate)
                .NotEmpty().WithMessage("Please select an end date")
                .LessThan(homePremium => DateTime.Now.AddDays(367))
                .WithMessage("Your end date cannot be more than 1 year from today")
                .GreaterThan(homePremium => homePremium.startDate)
                .WithMessage("Your end date cannot be your start date or before");

            RuleFor(homePremium => homePremium.currencyCode)
                .NotEmpty().WithMessage("Please select currency type");

            RuleFor(homePremium => homePremium.coverCode)
                 .NotEmpty().WithMessage("Please choose cover");

            // A null coverCode also meets these conditions, since null differs from string.Empty.
            RuleFor(homePremium => homePremium.buildingSi)
                                .NotEmpty().WithMessage("Please enter the value of your building")
                                .When(a => a.coverCode != string.Empty);

            // The cover codes form a ladder: contentSi is needed for every cover except Building,
            // and plSi is also skipped for Building and Content.
            RuleFor(homePremium => homePremium.contentSi)
                .NotEmpty().WithMessage("Please enter the content value")
                .When(a => a.coverCode != string.Empty && a.coverCode != "Building");

            RuleFor(homePremium => homePremium.plSi)
                .NotEmpty().WithMessage("Please enter the public liability value")
                .When(a => a.coverCode != string.Empty && a.coverCode != "Building" && a.coverCode != "Building and Content");

            // paSi is required only when coverCode exactly equals this full cover string.
            RuleFor(homePremium => homePremium.paSi)
                .NotEmpty().WithMessage("Please enter the personal accident value")
                .When(a => a.coverCode != string.Empty && a.coverCode == "Building, Content, Public Liabilty, Rent and Personal Accident");
        }
    }
}
