/*
 * Defines the FluentValidation rules a MotorPremium must pass on the motor quote page, covering
 * contact details, product choices, vehicle details and the cover period. Every rule is registered
 * in the constructor, and the date bounds are recomputed from the clock on each Validate call
 * rather than when the validator is built.
 */
using FluentValidation;
using PelneFen.Models.PostModels;
using System;

namespace PelneFen.Validation
{
    class MotorQuotePageValidator : AbstractValidator<MotorPremium>
    {
        public MotorQuotePageValidator()
        {
            // Length counts characters, so a 101-character name fails, and WithName supplies the
            // label used in the default length message.
            RuleFor(motorPremium => motorPremium.fullName)
           .NotEmpty().WithMessage("Your name is required")
           .Length(1, 100).WithName("Full name");
       // Length(10) demands exactly ten characters, so nine digits fail, and so do eleven.
       RuleFor(motorPremium => motorPremium.phoneNo)
           .NotEmpty().WithMessage("Your phone number is required")
           .Length(10).WithName("Phone Number");
            // The condition guards only EmailAddress, so an empty string reports just the required
            // message and not an invalid-email one as well.
            RuleFor(motorPremium => motorPremium.email)
               .NotEmpty().WithMessage("Your email is required")
               .EmailAddress().WithMessage("Please enter a valid email")
               .When(a => a.email != string.Empty, ApplyConditionTo.CurrentValidator);
            RuleFor(motorPremium => motorPremium.product).NotEmpty().WithMessage("Please select a product");
            RuleFor(motorPremium => motorPremium.riskType).NotEmpty().WithMessage("Please select a vehicle usage");
            RuleFor(motorPremium => motorPremium.currency).NotEmpty().WithMessage("Please select a currency");
            // The vehicle value is not required for third party only cover.
            RuleFor(motorPremium => motorPremium.vehicalVal).NotEmpty().WithMessage("Please enter your vehicle's value").When(a => a.product != "MOTOR THIRD PARTY ONLY");
            // The bound is the current moment minus 24 hours, not midnight: at 10:00, a start at
            // 09:00 yesterday fails but one at 11:00 yesterday passes.
            RuleFor(motorPremium => motorPremium.startDate).NotEmpty().WithMessage("Please select a start date")
                .GreaterThan(motorPremium => DateTime.Now.AddDays(-1)).WithMessage("Your start date should be from today");
            // GreaterThan is strict, so an end equal to the start fails.
            RuleFor(motorPremium => motorPremium.endDate).NotEmpty().WithMessage("Please select an end date")
                .LessThan(motorPremium => DateTime.Now.AddDays(367)).WithMessage("Your end date cannot be more than 1 year from today")
                .GreaterThan(motorPremium => motorPremium.startDate).WithMessage("Your end date cannot be your start date or before");
            RuleFor(motorPremium => motorPremium.cubicCapcity).NotEmpty().WithMessage("Please select the cubic capacity of your vehicle");
            RuleFor(motorPremium => motorPremium.yearManufacture).NotEmpty().WithMessage("Please select the year of manufacture of your vehicle");
            RuleFor(motorPremium => motorPremium.seatingCapacity).NotEmpty().WithMessage("Please enter the no. of seats in your vehicle");
            // NotNull accepts an empty or zero amount, and the rule runs only when the flag is
            // exactly an uppercase "Y".
            RuleFor(motorPremium => motorPremium.additionalTtpd).NotNull().WithMessage("Please enter the additional TTPD amount").When(c => c.additionalTtpdYn == "Y");
        }
    }
}
