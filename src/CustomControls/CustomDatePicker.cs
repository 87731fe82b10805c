using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Syncfusion.SfPicker.XForms;

namespace PelneFen.CustomControls
{
    /// <summary>
    /// A date shown as an SfPicker with three columns, month ("Jan".."Dec"), day ("01".."31") and
    /// year, in the order the SelectionChanged handlers read e.NewValue (column 0 goes through
    /// DateHelper.GetMonthIndex). Selecting a valid date sets Date; until then Date is default.
    /// Years run from a hundred years back to this year (birth dates, past incidents).
    /// </summary>
    public class CustomDatePicker : SfPicker
    {
        public DateTime Date { get; set; }

        public CustomDatePicker() : this(DateTime.Today.Year - 100, DateTime.Today.Year)
        {
        }

        protected CustomDatePicker(int firstYear, int lastYear)
        {
            ItemsSource = new ObservableCollection<object>
            {
                CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames.Take(12).ToList(),
                Enumerable.Range(1, 31).Select(day => day.ToString("00")).ToList(),
                Enumerable.Range(firstYear, lastYear - firstYear + 1).Select(year => year.ToString()).ToList()
            };
            SelectionChanged += (sender, e) =>
            {
                if (e.NewValue is IList value && value.Count == 3 &&
                    DateTime.TryParseExact($"{value[0]} {value[1]} {value[2]}", "MMM d yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                    Date = date;
            };
        }
    }
}
