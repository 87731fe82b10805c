/*
 * Validates a Feedback message so that it is present and no longer than 1000 characters, each
 * failure with its own message.
 */
using FluentValidation;
using PelneFen.Models;

namespace PelneFen.Validation
{
    class FeedbackPageValidator : AbstractValidator<Feedback>
    {
        public FeedbackPageValidator()
        {
            RuleFor(feedback => feedback.message).NotEmpty().WithMessage("Please write a message to us. Thank you.")
                .Length(1, 1000).WithMessage("Message is too long. Please summarize it. Thank you.");
        }
    }
}
