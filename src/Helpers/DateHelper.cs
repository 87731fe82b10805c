/*
 * Supplies the string lists behind date pickers: month and weekday names, year ranges counted from
 * the clock year, day numbers for a named month, and conversions between month names, indexes and
 * two-digit codes. The year and day lists are rebuilt on every call from DateTime.Now, so their
 * contents shift when the year changes. The list-building methods return null instead of throwing
 * if anything fails inside them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PelneFen.Helpers
{
    public class DateHelper
    {

        /// <summary>
        /// Index 0 is January, so GetMonth subtracts one from a 1-based month number.
        /// </summary>
        public static List<string> Months { get; } = new List<string>
        {
            "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"
        };

        /// <summary>
        /// The week starts on Monday here, unlike DayOfWeek, where Sunday is 0.
        /// </summary>
        public static List<string> Days { get; } = new List<string>
        {
            "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday"
        };

        /// <summary>
        /// Newest year first, down to 1990 inclusive: with a current year Y the list holds Y, Y−1,
        /// … 1990, which is Y−1989 entries.
        /// </summary>
        public static ObservableCollection<string> GetManufactureYears()
        {
            try
            {
                ObservableCollection<string> manufactureYears = new ObservableCollection<string>();
                int earliestYear = 1990;
                int year = DateTime.Now.Year;

                // i only counts iterations; the value added is year, which is decremented in step
                // with i, so the two stay equal.
                for (int i = year; i >= earliestYear; i--)
                {
                    manufactureYears.Add(year.ToString());
                    year--;
                }
                return manufactureYears;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Ascending from the current year through 2100 inclusive; currentYear advances alongside
        /// i, so each string equals i.
        /// </summary>
        public static List<string> GetPolicyYears()
        {
            try
            {
                List<string> policyYears = new List<string>();

                int currentYear = DateTime.Now.Year;

                for (int i = currentYear; i <= 2100; i++)
                {
                    policyYears.Add(currentYear.ToString());
                    currentYear++;
                }
                return policyYears;
            }
            catch (Exception e)
            {
                var message = e.Message;
                return null;
            }
        }

        public static List<string> GetDobYears()
        {
            try
            {
                List<string> dobYears = new List<string>();

                // Starts 18 years before the current year and runs forward to 2100, so the list
                // also contains the current year and years after it.
                int currentYear = DateTime.Now.Year - 18;

                for (int i = currentYear; i <= 2100; i++)
                {
                    dobYears.Add(currentYear.ToString());
                    currentYear++;
                }
                return dobYears;
            }
            catch (Exception e)
            {
                var message = e.Message;
                return null;
            }
        }


        /// <summary>
        /// monthIndex is 1-based: 1 gives January and 12 gives December; 0 or 13 throws
        /// ArgumentOutOfRangeException, which this method does not catch.
        /// </summary>
        public static string GetMonth(int monthIndex)
        {
            return DateHelper.Months[monthIndex - 1];
        }

        /// <summary>
        /// Returns "1" up to the month's length for a full month name. Any other string, including
        /// null or an abbreviation such as "Jan", matches no case, leaves daysInMonth at 0 and
        /// yields an empty list.
        /// </summary>
        public static List<string> GetDays(string month)
        {
            try
            {
                var daysInMonth = 0;

                switch (month)
                {
                    case "January":
                        daysInMonth = 31;
                        break;
                    case "February":
                        // February's length follows the current year, not any year the user
                        // picked: it is 29 only when the clock year is a leap year.
                        daysInMonth = DateTime.IsLeapYear(DateTime.Now.Year) ? 29 : 28;
                        break;
                    case "March":
                        daysInMonth = 31;
                        break;
                    case "April":
                        daysInMonth = 30;
                        break;
                    case "May":
                        daysInMonth = 31;
                        break;
                    case "June":
                        daysInMonth = 30;
                        break;
                    case "July":
                        daysInMonth = 31;
                        break;
                    case "August":
                        daysInMonth = 31;
                        break;
                    case "September":
                        daysInMonth = 30;
                        break;
                    case "October":
                        daysInMonth = 31;
                        break;
                    case "November":
                        daysInMonth = 30;
                        break;
                    case "December":
                        daysInMonth = 31;
                        break;
                }

                List<string> availableDays = new List<string>();
                for (int i = 1; i <= daysInMonth; i++)
                {
                    availableDays.Add(i.ToString());
                }

                return availableDays;

            }
            catch (Exception e)
            {
                var message = e.Message;
                return null;
            }

        }


        /// <summary>
        /// Maps a three-letter abbreviation to a zero-padded code, for example "Sep" gives "09".
        /// Full names from Months, except "May", fall to the default and return an empty string.
        /// </summary>
        public static string GetMonthIndex(string month)
        {
            switch (month)
            {
                case "Jan":
                    return "01";
                case "Feb":
                    return "02";
                case "Mar":
                    return "03";
                case "Apr":
                    return "04";
                case "May":
                    return "05";
                case "Jun":
                    return "06";
                case "Jul":
                    return "07";
                case "Aug":
                    return "08";
                case "Sep":
                    return "09";
                case "Oct":
                    return "10";
                case "Nov":
                    return "11";
                case "Dec":
                    return "12";
                default:
                    return "";
            }
        }

    }
}
