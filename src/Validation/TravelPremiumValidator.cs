/*
 * Validates a travel insurance premium application: personal and contact details, destination,
 * passport, beneficiary, cover dates and date of birth. Each property has its own rule chain, and
 * several use WithName so that FluentValidation's default messages show a readable field name.
 * Applicants older than 80 are rejected and sent to a branch.
 */
using FluentValidation;
using PelneFen.Models.PostModels;
using System;

namespace PelneFen.Validation
{
    class TravelPremiumValidator : AbstractValidator<TravelPremium>
    {
        public TravelPremiumValidator()
        {
                // Length and the pattern both cap the name at 100 characters, but the pattern also
                // allows only ASCII letters, digits, hyphens and spaces, so "O'Brien" or a name
                // with accented letters fails.
                RuleFor(travelPremium => travelPremium.fullName)
                  .NotEmpty()
                  .WithMessage("Please provide your name")
                  .Length(1, 100)
                  .WithName("Name")
                 // minimum 1 character and maximum 100; letters, digits, hyphens and spaces only
                 .Matches(@"^[A-Za-z0-9- ]{1,100}$")
                  .WithName("Name");

                // Length(10) demands exactly ten characters, so a number with a country prefix or
                // separators fails.
                RuleFor(travelPremium => travelPremium.phone)
                    .NotEmpty()
                    .WithMessage("PLease provide your Phone Number")
                    .Length(10)
                    .WithName("Phone Number");

                // The format check runs on top of the 3 to 50 character limit; none of the three
                // checks has its own message, so the default texts name the field Email Address.
                RuleFor(travelPremium => travelPremium.email)
                  .NotEmpty()
                  .WithMessage("Please provide your Email Address")
                  .Length(3, 50)
                  .WithName("Email Address")
                  .EmailAddress()
                  .WithName("Email Address");

                // NotNull accepts an empty string, so occupation and address only need to be
                // present, not filled in.
                RuleFor(travelPremium => travelPremium.occupation)
                    .NotNull()
                    .WithMessage("Please provide your occupation");

                RuleFor(travelPremium => travelPremium.address)
                    .NotNull()
                    .WithMessage("Please provide your address");

                RuleFor(travelPremium => travelPremium.country)
                    .NotEmpty()
                    .WithMessage("Please select destination country");

                // WithName sets the display name for the whole rule, so the later call replaces
                // the earlier one in the default messages for NotEmpty and for the 10 to 20
                // character length.
                RuleFor(travelPremium => travelPremium.desPhone)
                    .NotEmpty()
                    .WithName("Destination phone number")
                    .Length(10,20)
                    .WithName("Destination Phone Number");

                RuleFor(travelPremium => travelPremium.desAddress)
                    .NotEmpty()
                    .WithMessage("Please enter your destination address");

                RuleFor(travelPremium => travelPremium.passportNo)
                    .NotEmpty()
                    .WithMessage("Please enter your passport number");

                RuleFor(travelPremium => travelPremium.issuingCountry)
                    .NotEmpty()
                    .WithMessage("Please select your passport's issuing country");

                RuleFor(travelPremium => travelPremium.citizenship)
                    .NotEmpty()
                    .WithMessage("Please select your citizenship");

                RuleFor(travelPremium => travelPremium.beneficiary)
                    .NotEmpty()
                    .WithMessage("Please enter your beneficiary's name");

                // Same pattern as the destination phone: a required value of 10 to 20 characters,
                // reported under the last display name given.
                RuleFor(travelPremium => travelPremium.beneficiaryContact)
                    .NotEmpty()
                    .WithName("Beneficiary Phone Number")
                    .Length(10,20)
                    .WithName(" Beneficiary Phone Number");

                RuleFor(travelPremium => travelPremium.beneficiaryRelation)
                    .NotEmpty()
                    .WithMessage("Please select your relationship with the beneficiary");

                // Only presence is checked here; nothing compares the start date with the end date
                // or with today.
                RuleFor(travelPremium => travelPremium.startDate)
                    .NotNull()
                    .WithMessage("Please provide the commencement date");

                RuleFor(travelPremium => travelPremium.endDate)
                    .NotNull()
                    .WithMessage("Please provide the end date");

                //validate for date of birth
                RuleFor(travelPremium => travelPremium.dob)
                       .NotNull()
                       .WithMessage("Please provide your date of birth")
                       .Must(BeWithinRange).WithMessage("Customers above 80 years cannot buy online. Please visit any of our branches for assistance");
        }

        /// <summary>
        /// Same age calculation as for sign-up, but with an upper bound: someone who turns 81
        /// tomorrow is still 80 and passes, and fails from their birthday on.
        /// </summary>
        private static bool BeWithinRange(DateTime dateOfBirth)
        {
            var age = DateTime.Today.Year - dateOfBirth.Year;
            if (dateOfBirth.Date > DateTime.Today.AddYears(-age)) age--;
            return age <= 80;
        }
    }
}
