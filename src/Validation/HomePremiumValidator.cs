/*
 * Holds the FluentValidation rules for a HomePremium request: contact details, cover period,
 * chosen cover with its sums insured, and the yes/no questionnaire answers. Most rules are plain
 * NotEmpty checks. The dates are compared against the current clock. Each sum-insured field is
 * required only for the cover choices that include it, keyed on the exact text of coverCode.
 */
using System;
using FluentValidation;
using PelneFen.Models.PostModels;

namespace PelneFen.Validation
{
    class HomePremiumValidator : AbstractValidator<HomePremium>
    {
        public HomePremiumValidator()
        {
            RuleFor(homePremium => homePremium.fullName).NotEmpty().WithMessage("Your name is required")
                                                        .Length(1, 100).WithName("Full name");
            // Length(10) demands exactly ten characters, so a nine- or eleven-character number
            // fails even though it is not empty.
            RuleFor(homePremium => homePremium.phoneNumber).NotEmpty().WithMessage("Your phone number is required")
                                                           .Length(10).WithName("Phone Number");
            // ApplyConditionTo.CurrentValidator limits the When to EmailAddress, so an empty email
            // reports only the required message and not also an invalid-format one.
            RuleFor(homePremium => homePremium.email).NotEmpty().WithMessage("Your email is required")
                                                     .EmailAddress().WithMessage("Please enter a valid email")
                                                     .When(a=> a.email != string.Empty, ApplyConditionTo.CurrentValidator);
            RuleFor(homePremium => homePremium.address).NotEmpty().WithMessage("Please provide your postal address");
            RuleFor(homePremium => homePremium.occupation).NotEmpty().WithMessage("Please enter your occupation");
            // The bound is now minus one day, strictly: checked at noon, any start after noon
            // yesterday passes, including midnight today.
            RuleFor(homePremium => homePremium.startDate)
                .NotEmpty()
                .WithMessage("Please select a start date")
                                                    .GreaterThan(homePremium => DateTime.Now.AddDays(-1)).WithMessage("Your start date should be from today");
            // The end must be strictly before now plus 367 days and strictly after startDate, so
            // an end equal to the start fails. NotEmpty also rejects the default date value.
            RuleFor(homePremium => homePremium.endDate)
                .NotEmpty()
                .WithMessage("Please select an end date")
                                                    .LessThan(homePremium => DateTime.Now.AddDays(367)).WithMessage("Your end date cannot be more than 1 year from today")
                                                    .GreaterThan(homePremium => homePremium.startDate).WithMessage("Your end date cannot be your start date or before");
            RuleFor(homePremium => homePremium.currencyCode).NotEmpty().WithMessage("Please select currency type");
            RuleFor(homePremium => homePremium.coverCode).NotEmpty().WithMessage("Please choose cover");
            // The coverCode text decides which sums insured are required: buildingSi for any
            // non-empty cover, contentSi for any but "Building", plSi for any but "Building" and
            // "Building and Content", and paSi only for the one cover text naming personal
            // accident. The matches are exact, case-sensitive comparisons.
            RuleFor(homePremium => homePremium.buildingSi)
                .NotEmpty()
                .WithMessage("Please enter the value of your building")
                .When(a => a.coverCode != string.Empty);
            RuleFor(homePremium => homePremium.contentSi)
                .NotEmpty()
                .WithMessage("Please enter the content value")
                .When(a => a.coverCode != string.Empty && a.coverCode != "Building");
            RuleFor(homePremium => homePremium.plSi)
                .NotEmpty()
                .WithMessage("Please enter the public liability value")
                .When(a => a.coverCode != string.Empty && a.coverCode != "Building" && a.coverCode != "Building and Content");
            RuleFor(homePremium => homePremium.paSi)
                .NotEmpty()
                .WithMessage("Please enter the personal accident value")
                .When(a => a.coverCode != string.Empty && a.coverCode == "Building, Content, Public Liabilty, Rent and Personal Accident");
            // Each Yn answer only has to be non-blank; its value is not checked against yes or no
            // here.
            RuleFor(homePremium => homePremium.hseholdInsYn).NotEmpty().WithMessage("Please select Yes/No for household insurance");
            RuleFor(homePremium => homePremium.burglaryInsYn).NotEmpty().WithMessage("Please select Yes/No for burglary insurance");
            RuleFor(homePremium => homePremium.insuranceClmYn).NotEmpty().WithMessage("Please select Yes/No for whether claim made. ");
            RuleFor(homePremium => homePremium.residentialBldYn).NotEmpty().WithMessage("Please select Yes/No for whether building is solely residential.");
            RuleFor(homePremium => homePremium.tradeInBldYn).NotEmpty().WithMessage("Please select Yes/No if any business or trade goes on in your building");
            RuleFor(homePremium => homePremium.bldOcupiedYn).NotEmpty().WithMessage("Please select Yes/No if your building will always be occupied");
            RuleFor(homePremium => homePremium.insOnBldYn).NotEmpty().WithMessage("Please select Yes/No if there is any other insurance on your building.");
            RuleFor(homePremium => homePremium.mortgageYn).NotEmpty().WithMessage("Please select Yes/No if your building is subject to mortgage loan.");
            RuleFor(homePremium => homePremium.paForSpouseYn).NotEmpty().WithMessage("Please select Yes/No if personal accident insurance should cover spouse.");
            RuleFor(homePremium => homePremium.wallConstDetl).NotEmpty().WithMessage("Please provide wall contruction details.");
            RuleFor(homePremium => homePremium.roofConstDetl).NotEmpty().WithMessage("Please provide roof construction details.");
            RuleFor(homePremium => homePremium.wallConstDetl).NotEmpty().WithMessage("Please provide wall contruction details.");
        }
    }
}
