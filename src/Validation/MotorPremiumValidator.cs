/*
 * Checks a motor insurance quote request. The constructor registers one rule per MotorPremium
 * property, and FluentValidation runs every rule when a MotorPremium is validated. Applicant
 * details, the vehicle description and the policy dates are required regardless of other input,
 * and only the vehicle value depends on the chosen product. The date rules read the clock at
 * validation time, so the same request can pass on one day and fail on a later one.
 */
using System;
using System.Linq;
using FluentValidation;
using PelneFen.Models.PostModels;

namespace PelneFen.Validation
{
    class MotorPremiumValidator : AbstractValidator<MotorPremium>
    {
        public MotorPremiumValidator()
        {
            RuleFor(motorPremium => motorPremium.fullName)
                .NotEmpty().WithMessage("Your name is required").Length(1, 100).WithName("Full name");

            // Length(10) demands exactly ten characters. An empty string fails both this check and
            // NotEmpty, so it produces two messages.
            RuleFor(motorPremium => motorPremium.phoneNo)
                .NotEmpty().WithMessage("Your phone number is required").WithName("Phone Number").Length(10);

            // The condition applies only to EmailAddress, so a blank email yields just the
            // required message.
            RuleFor(motorPremium => motorPremium.email)
                .NotEmpty().WithMessage("Your email is required")
                .EmailAddress().WithMessage("Please enter a valid email")
                .When(a => a.email != string.Empty, ApplyConditionTo.CurrentValidator);

            RuleFor(motorPremium => motorPremium.occupation)
                .NotEmpty().WithMessage("Please provide your occupation.");

            RuleFor(motorPremium => motorPremium.address)
                .NotEmpty().WithMessage("Please enter your address.");

            RuleFor(motorPremium => motorPremium.product)
                .NotEmpty().WithMessage("Please select a cover");

            RuleFor(motorPremium => motorPremium.riskType)
                .NotEmpty().WithMessage("Please select a vehicle type");

            // NotNull, unlike NotEmpty, lets an empty string through, so only a missing value
            // fails here.
            RuleFor(motorPremium => motorPremium.currency)
                .NotNull().WithMessage("Please select a currency type");

            // The vehicle value is skipped only when product exactly matches this case-sensitive
            // text. A null product or different capitalisation keeps the rule active.
            RuleFor(motorPremium => motorPremium.vehicalVal)
                .NotEmpty().WithMessage("Please enter your vehicle's value")
                .When(a => a.product != "MOTOR THIRD PARTY ONLY");

            RuleFor(motorPremium => motorPremium.seatingCapacity)
                .NotEmpty().WithMessage("Please enter the no. of seats in your vehicle");

            RuleFor(motorPremium => motorPremium.vehicleMake)
                .NotEmpty().WithMessage("Please select your vehicle's make");

            RuleFor(motorPremium => motorPremium.yearManufacture)
                .NotEmpty().WithMessage("Please select the year of manufacture of your vehicle");

            RuleFor(motorPremium => motorPremium.cubicCapcity)
                .NotEmpty().WithMessage("Please select your vehicle's cubic capacity");

            RuleFor(motorPremium => motorPremium.vehicleModel)
                .NotEmpty().WithMessage("Please enter your vehicle's model");

            RuleFor(motorPremium => motorPremium.bodyType)
                .NotEmpty().WithMessage("Please select your vehicle's body type");

            RuleFor(motorPremium => motorPremium.chasisNo)
                .NotEmpty().WithMessage("Please enter your vehicle's chassis number");

            // As with currency, an empty registration number passes and only null is rejected.
            RuleFor(motorPremium => motorPremium.registrationNumber)
                .NotNull().WithMessage("Please enter your vehicle's registration number");

            // The comparison is against now minus one day. Validated at 15:00, a start of today at
            // 00:00 passes, but yesterday at 00:00 fails.
            RuleFor(motorPremium => motorPremium.startDate)
                .NotEmpty().WithMessage("Please select a start date")
                .GreaterThan(motorPremium => DateTime.Now.AddDays(-1))
                .WithMessage("Your start date should be from today");

            // The end must be before now plus 367 days and strictly after startDate, so an end
            // equal to the start is rejected.
            RuleFor(motorPremium => motorPremium.endDate)
                .NotEmpty().WithMessage("Please select an end date")
                .LessThan(motorPremium => DateTime.Now.AddDays(367))
                .WithMessage("Your end date cannot be more than 1 year from today")
                .GreaterThan(motorPremium => motorPremium.startDate)
                .WithMessage("Your end date cannot be your start date or before");
        }
    }
}
