/*
 * Checks sign-in data: the user name, an email or phone number, must be present, and the password
 * must be non-empty and 6 to 100 characters.
 */
using PelneFen.Models.PostModels;
using FluentValidation;
using PelneFen.Services;

namespace PelneFen.Validation
{
    class SignInValidator : AbstractValidator<SignInData>
    {
        public SignInValidator()
        {
            //userName
            RuleFor(signinUser => signinUser.userName)
                .NotEmpty()
                .WithMessage("Your email or phone number is required");

            // Length counts characters, so a 5-character password fails with the at-least-6
            // message.
            RuleFor(signinUser => signinUser.password)
                .NotEmpty()
                .WithMessage("Your password is required")
                .Length(6, 100)
                .WithMessage("Your password should be at least 6 characters");
        }
    }
}
