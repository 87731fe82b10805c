/*
 * Checks a password change with FluentValidation: a new password of 6 to 50 characters, a
 * confirmation equal to it, and a non-empty old password.
 */
using FluentValidation;
using PelneFen.Models.PostModels;

namespace PelneFen.Validation
{
    public class PasswordValidator : AbstractValidator<ChangePasswordJson>
    {
        public PasswordValidator()
        {
            // The guards skip the new and confirmation rules only for an exactly empty string;
            // null or whitespace still enters them and fails NotEmpty.
            When(p => p.newPassword != string.Empty, () =>
            {
                RuleFor(p => p.newPassword).NotEmpty().WithMessage("Please enter your new password")
                    .Length(6, 50).WithMessage("Your password should be 6 or more characters");
            });

            When(p => p.confirmPassword != string.Empty, () =>
            {
                RuleFor(p => p.confirmPassword).NotEmpty().WithMessage("Please confirm your new password")
                    .Equal(q => q.newPassword).WithMessage("Your new passwords do not match");
            });

            RuleFor(p => p.oldPassword).NotEmpty().WithMessage("Please enter your old password");
        }
    }
}
