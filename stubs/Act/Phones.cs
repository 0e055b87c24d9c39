// Stand-in for the host CRM's API: countries with phone codes and masks, and phone numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Database;
using Act.Framework.MutableEntities;

namespace Act.Framework.Phones
{
    public class Country
    {
        public Country() { }

        internal Country(string name, int code)
        {
            Name = name;
            Code = code;
        }

        public string Name { get; private set; }
        internal int Code { get; private set; }
    }

    public class Mask
    {
        internal Mask(Country country, string maskText, bool isDefault)
        {
            Country = country;
            MaskText = maskText;
            Default = isDefault;
        }

        public Country Country { get; set; }
        public string MaskText { get; private set; }
        public bool Default { get; private set; }
    }

    public class PhoneNumber
    {
        public PhoneNumber(string number, string displayText, Mask mask, int countryCode)
        {
            Number = number;
            CountryCode = countryCode;
        }

        public string Number { get; private set; }
        public int CountryCode { get; private set; }

        public override string ToString()
        {
            return Number;
        }
    }

    public class PhoneNumberFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal PhoneNumberFieldDescriptor(string name) : base(name, name, FieldDataType.PhoneNumberOrNull) { }
    }

    public class PhoneManager
    {
        public class MaskCollection : List<Mask>
        {
            internal MaskCollection(IEnumerable<Mask> masks) : base(masks) { }
        }

        private static readonly Country[] countries =
        {
            new Country("United States", 1), new Country("Canada", 1),
            new Country("United Kingdom", 44), new Country("France", 33),
        };
        private readonly List<Mask> masks = new List<Mask>
        {
            new Mask(countries[0], "(###) ###-####", true), new Mask(countries[1], "(###) ###-####", false),
            new Mask(countries[2], "#### ### ####", false), new Mask(countries[3], "## ## ## ## ##", false),
        };

        private readonly ActFramework framework;

        internal PhoneManager(ActFramework framework)
        {
            this.framework = framework;
        }

        internal Mask DefaultMask { get; private set; }

        // The phone field of that name, stored under the same column as the contact field.
        public PhoneNumberFieldDescriptor GetPhoneNumberFieldDescriptor(string fieldName)
        {
            return new PhoneNumberFieldDescriptor(framework.Contacts.GetContactFieldDescriptor(fieldName, true).Name);
        }

        public Country[] GetAllCountries()
        {
            return (Country[])countries.Clone();
        }

        // 0 for a country the host does not know.
        public int GetCountryCodeFromCountry(string countryName)
        {
            Country country = FindCountry(countryName);
            return country == null ? 0 : country.Code;
        }

        public Mask GetDefaultMask(string countryName, bool create)
        {
            Country country = FindCountry(countryName);
            return masks.FirstOrDefault(m => m.Country == country);
        }

        public MaskCollection GetActiveMasks()
        {
            return new MaskCollection(masks);
        }

        public void SetDefaultMask(Mask mask)
        {
            DefaultMask = mask;
        }

        public PhoneNumber GetPhoneNumberFromString(string text, Mask mask)
        {
            Mask used = mask ?? DefaultMask;
            return new PhoneNumber(text, text, used, used == null ? 0 : GetCountryCodeFromCountry(used.Country.Name));
        }

        private static Country FindCountry(string name)
        {
            return countries.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
