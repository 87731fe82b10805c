using System;

namespace PelneFen.CustomControls
{
    /// <summary>
    /// The date picker for dates within a policy's reach (incidents, start and end dates): the
    /// same columns as CustomDatePicker, with the years from last year to next year. Deriving from
    /// CustomDatePicker lets a Style for CustomDatePicker apply to it (the Claims view's layout, Claims.Layout.cs, does this).
    /// </summary>
    public class CustomPolicyDatePicker : CustomDatePicker
    {
        public CustomPolicyDatePicker() : base(DateTime.Today.Year - 1, DateTime.Today.Year + 1)
        {
        }
    }
}
