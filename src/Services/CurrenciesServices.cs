/*
 * Returns a fixed list of three currencies, each pairing a code with a display name, built fresh
 * on every call in the order GHS, GBP, USD.
 */
using System.Collections.Generic;
using PelneFen.Models;

namespace PelneFen.Services
{
    public class CurrenciesServices
    {
        public List<Currency> GetCurrencies()
        {
            return new List<Currency>()
            {
                new Currency() { Code = "GHS", Name = "Cedis" },
                new Currency() { Code = "GBP", Name = "Pounds Sterling" },
                new Currency() { Code = "USD", Name = "Dollars" }
            };
        }
    }
}
