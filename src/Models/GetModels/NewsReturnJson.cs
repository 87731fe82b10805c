/*
 * Generic container with three string fields and a list of T; articles stays null until assigned.
 */
using System.Collections.Generic;

namespace PelneFen.Models.GetModels
{
    public class NewsReturnJson<T>
    {
        public string status { get; set; }
        public string source { get; set; }
        public string sortBy { get; set; }

        public List<T> articles { get; set; }
    }
}
