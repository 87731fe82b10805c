/*
 * Validates the shorter personal accident quote page on PAPremium: name, phone, email, job type,
 * currency, sum insured and cover dates. It leaves out the address, occupation and declaration
 * fields that PAPremiumValidator requires.
 */
using FluentValidation;
using PelneFen.Models.PostModels;
using System;

namespace PelneFen.Validation
{
    class PAQuotePageValidator : AbstractValidator<PAPremium>
    {
        public PAQuotePageValidator()
        {
            RuleFor(paPremium => paPremium.fullName)
                .NotEmpty().WithMessage("Your name is required")
                .Length(1, 100).WithName("Name");
            RuleFor(paPremium => paPremium.phone)
                .NotEmpty().WithMessage("Your phone number is required")
                .Length(10).WithName("Phone Number");
            RuleFor(paPremium => paPremium.email)
                .NotEmpty().WithMessage("Your email address is required")
                .EmailAddress().WithMessage("Please enter a valid email")
                .When(a => a.email != string.Empty, ApplyConditionTo.CurrentValidator);
            RuleFor(paPremium => paPremium.workNature)
                .NotEmpty().WithMessage("Please select your Job type");       
            RuleFor(paPremium => paPremium.currency)
                .NotEmpty().WithMessage("Please select a currency type.");
            RuleFor(paPremium => paPremium.sumInsured)
                .NotEmpty().WithMessage("Please enter your sum assured");
            // The lower bound is now minus 24 hours, so at 15:00 a start at 16:00 yesterday still
            // passes.
            RuleFor(paPremium => paPremium.startDate)
                .NotEmpty().WithMessage("Please select a start date")
                .GreaterThan(paPremium => DateTime.Now.AddDays(-1)).WithMessage("Your start date should be from today");
            // The end date must fall before 367 days from the current moment and strictly after
            // the start date, so an end equal to the start fails.
            RuleFor(paPremium => paPremium.endDate)
                .NotEmpty().WithMessage("Please select an end date")
                .LessThan(paPremium => DateTime.Now.AddDays(367)).WithMessage("Your end date cannot be more than 1 year from today")
                .GreaterThan(paPremium => paPremium.startDate).WithMessage("Your end date cannot be your start date or before");
        }
    }
}
