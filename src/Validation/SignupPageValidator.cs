/*
 * Validates a sign-up form: names, birth date, password and phone number are required, email
 * format is checked unless the email is exactly empty, and the birth date must give an age of at
 * least 18 as of today.
 */
using System;
using FluentValidation;
using PelneFen.Models;
using PelneFen.Services;

namespace PelneFen.Validation
{
    class SignupPageValidator : AbstractValidator<UserInfo>

    {   
        public SignupPageValidator()
        {
            RuleFor(signupUser => signupUser.firstName)
                .NotEmpty()
                .WithMessage("Your first name is required");

            RuleFor(signupUser => signupUser.lastName)
                .NotEmpty()
                .WithMessage("Your last name is required");

            // A null email passes this guard, since null differs from "", and then fails NotEmpty;
            // an empty string skips every email check.
            When(a => a.email!="", () =>
           {
               //validate email format
               RuleFor(signupUser => signupUser.email)
               .NotEmpty()
               .WithMessage("Your email is required").EmailAddress()
               .WithMessage("Please provide a valid email");
           });

            RuleFor(signupUser => signupUser.birthDate)
            .NotEmpty()
            .WithMessage("Your date of birth is required").Must(BeWithinRange).WithMessage("You must be 18 years old or older");

            RuleFor(signupUser => signupUser.password)
                .NotEmpty()
                .WithMessage("Your password is required")
                .Length(6,50)
                .WithMessage("Your password should be at least 6 characters");

            RuleFor(signupUser => signupUser.phoneNumber)
                .NotEmpty()
                .WithMessage("Your phone number is required");
        }

        /// <summary>
        /// Subtracts birth year from the current year, then takes one off if this year's birthday
        /// is still ahead: born on 15 June exactly 18 years ago, with today being 14 June, gives 18
        /// and then 17, so it fails.
        /// </summary>
        private bool BeWithinRange(DateTime dateOfBirth)
        {
            var age = DateTime.Today.Year - dateOfBirth.Year;
            if (dateOfBirth.Date > DateTime.Today.AddYears(-age)) age--;
            return age >= 18;
        }
    }
}
