/*
 * Checks a TravelPremium form with FluentValidation: required fields, an exact-length phone, an
 * email format check and a window for the travel dates.
 */
using System;
using FluentValidation;
using PelneFen.Models.PostModels;

namespace PelneFen.Validation
{
    class TravelQuotePageValidator : AbstractValidator<TravelPremium>
    {
        public TravelQuotePageValidator()
        {
            RuleFor(travelPremium => travelPremium.fullName).NotEmpty().WithMessage("Please enter your name");
            // Length(10) means exactly ten characters, not at least ten.
            RuleFor(travelPremium => travelPremium.phone).NotEmpty().WithMessage("Please enter your phone number")
                .Length(10).WithMessage("Your phone number should be ten digits");
            // The When condition guards only EmailAddress, so an empty email gives just the "enter
            // your email" message, not both.
            RuleFor(travelPremium => travelPremium.email).NotEmpty().WithMessage("Please enter your email address").EmailAddress().WithMessage("Please enter a valid email address").When(x => x.email != string.Empty, ApplyConditionTo.CurrentValidator);
            RuleFor(travelPremium => travelPremium.occupation).NotEmpty().WithMessage("Please select your type of occupation");
            RuleFor(travelPremium => travelPremium.country).NotEmpty().WithMessage("Please select destination country");
            RuleFor(travelPremium => travelPremium.currency).NotEmpty().WithMessage("Please select a currency");
            // Compared with now minus one day. At 10:00 the limit is 10:00 yesterday, so a
            // date-only start at today's midnight passes while yesterday's midnight fails.
            RuleFor(travelPremium => travelPremium.startDate).NotEmpty().WithMessage("Please select a start date")
                .GreaterThan(travelPremium => DateTime.Now.AddDays(-1.0)).WithMessage("Your start date should be from today");
            // The end must be before now plus 367 days and strictly after startDate, so a trip
            // that ends on its start date fails.
            RuleFor(travelPremium => travelPremium.endDate).NotEmpty().WithMessage("Please select an end date")
                .LessThan(travelPremium => DateTime.Now.AddDays(367.00)).WithMessage("Your end date cannot be more than 1 year from today")
                .GreaterThan(travelPremium => travelPremium.startDate).WithMessage("Your end date cannot be your start date or before");
        }
    }
}
