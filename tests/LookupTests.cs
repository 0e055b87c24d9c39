/*
 * Tests ActLookupService and ContactState directly rather than through commands. A caller record
 * is parsed from Host.Buffer with the Caller fields and handed to the service together with a
 * ContactState holding flag numbers separated by '&'. The contact or company lookup built from
 * them is then run against records seeded into a logged-on Host. Each seeded record matches the
 * caller on one field only, so the names returned show which flags took part.
 */
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Xunit;

namespace VelviBex.Tests
{
    // The flag lists of the settings and the lookups built from them.
    public class LookupTests
    {
        [Fact]
        public void FlagListsSetOnlyTheExactFlags()
        {
            // Flags are whole numbers between '&' signs: "150" contains 15 but leaves
            // MatchCompanyOnZip false. The phone list drives the MatchContactOn flags and the
            // contact list drives the MatchCompanyOn flags.
            var state = new ContactState { PhoneFlagsText = "4&14&39", ContactFlagsText = "6&26&150" };
            Assert.True(state.MatchContactOnName);
            Assert.True(state.MatchContactOnEmail);
            Assert.False(state.MatchContactOnCompany);
            Assert.False(state.MatchContactOnZip);
            Assert.True(state.MatchCompanyOnName);
            Assert.True(state.MatchCompanyOnPhone);
            Assert.False(state.MatchCompanyOnZip);

            // Assigning the text again replaces the flags rather than adding to them, so name
            // matching is cleared and company matching is set.
            state.PhoneFlagsText = "6";
            Assert.False(state.MatchContactOnName);
            Assert.True(state.MatchContactOnCompany);
        }

        private static ActLookupService Service(Host host, string phoneFlags, string contactFlags, long offset = 0)
        {
            var caller = new ContactRecord();
            caller.SetDataArr(Host.Buffer("USA", Host.Caller), '|');
            var service = new ActLookupService(host.Fw);
            service.SetPxDataPtr(caller);
            // The offset travels in the settings; the email rows below show it choosing between
            // the caller's two addresses.
            service.SetPxSettings(new ContactState { PhoneFlagsText = phoneFlags, ContactFlagsText = contactFlags, Offset = offset });
            return service;
        }

        private static void Seed(Host host)
        {
            // Each record differs from the caller's value only in form. The work address differs
            // in case, the phone is stored without punctuation, the zip carries a +4 part and the
            // company is in lower case, so a match shows the comparison ignores those differences.
            Contact byWorkMail = host.AddContact("Work Mail", "Other");
            byWorkMail.Fields[Contact.ColumnNames.WorkEmail, true] = "JANE@acme.example";
            Contact byHomeMail = host.AddContact("Home Mail", "Other");
            byHomeMail.Fields[Contact.ColumnNames.Email, true] = "jane@home.example";
            Contact byPhone = host.AddContact("Work Phone", "Other");
            byPhone.Fields[Contact.ColumnNames.WorkPhone, true] = "5551234567";
            Contact byZip = host.AddContact("Work Zip", "Other");
            byZip.Fields[Contact.ColumnNames.WorkZip, true] = "62701-1234";
            host.AddContact("Same Company", "acme ltd");
            // This contact has the caller's full name but another company. No row expects it, so
            // none of the flags used below matches on name.
            host.AddContact("Jane Doe", "Other");
        }

        /// <summary>
        /// Flag 39 finds the work address with offset 0 and the home address with offset 1. Flag 26
        /// matches the digits of the caller's phone, 15 the first five zip digits and 6 the company
        /// name. Several flags together return the union, in the order the records were seeded.
        /// </summary>
        [Theory]
        [InlineData("39", 0, "Work Mail")]
        [InlineData("39", 1, "Home Mail")]
        [InlineData("26", 0, "Work Phone")]
        [InlineData("15", 0, "Work Zip")]
        [InlineData("6", 0, "Same Company")]
        [InlineData("6&39&26", 0, "Work Mail,Work Phone,Same Company")]
        public void ContactLookupsUseTheChosenFieldsJoinedByOr(string flags, long offset, string expected)
        {
            using (var host = new Host())
            {
                Seed(host);
                ContactLookup lookup = Service(host, flags, "", offset).GetContactLookupByPxSetting();
                Assert.Equal(expected, string.Join(",", lookup.GetContacts(null).Select(c => c.FullName)));
            }
        }

        [Fact]
        public void NoMatchOrNoFlagGivesNoContactLookup()
        {
            using (var host = new Host())
            {
                host.AddContact("Bob Roe", "Other");
                // A flag with no matching record gives null, not an empty lookup, and so does an
                // empty flag list even when a record would match.
                Assert.Null(Service(host, "6", "").GetContactLookupByPxSetting());
                host.AddContact("Ann Poe", "Acme Ltd");
                Assert.Null(Service(host, "", "").GetContactLookupByPxSetting());
            }
        }

        /// <summary>
        /// Flags 6, 8, 13, 15 and 26 compare the company's name, division, city, zip and phone with
        /// caller fields 6, 8, 13, 15 and 26. Each company matches on only one of them, and no
        /// flags at all gives null.
        /// </summary>
        [Theory]
        [InlineData("6", "Acme Ltd")]
        [InlineData("8", "Sales Co")]
        [InlineData("13", "City Co")]
        [InlineData("15", "Zip Co")]
        [InlineData("26", "Phone Co")]
        [InlineData("", null)]
        public void CompanyLookupsUseTheContactFlags(string flags, string expected)
        {
            using (var host = new Host())
            {
                host.AddCompany("Acme Ltd");
                host.AddCompany("Sales Co").Fields[Company.ColumnNames.Division, true] = "Sales";
                host.AddCompany("City Co").Fields[Company.ColumnNames.City, true] = "Springfield";
                host.AddCompany("Zip Co").Fields[Company.ColumnNames.Zip, true] = "62701-0001";
                host.AddCompany("Phone Co").Fields[Company.ColumnNames.CompanyPhone, true] = "5551234567";

                CompanyLookup lookup = Service(host, "", flags).GetCompanyLookupByPxSetting();
                Assert.Equal(expected, lookup == null ? null : string.Join(",", lookup.GetCompanies(null).Select(c => c.Name)));
            }
        }

        [Fact]
        public void CompanyDupeIsTheStoredCompanyOfTheCallersName()
        {
            using (var host = new Host())
            {
                // With no company stored the check returns null. A company whose name differs from
                // caller field 6 only in case comes back as the same instance, with no flag
                // needed.
                Assert.Null(Service(host, "", "").CheckForCompanyDupe());
                Company acme = host.AddCompany("ACME Ltd");
                Assert.Same(acme, Service(host, "", "").CheckForCompanyDupe());
            }
        }

        [Fact]
        public void ExtractZipKeepsFiveDigitsAndTheFourAfter()
        {
            // zip4 starts as "x" to show it gets overwritten. Nine digits split into five and
            // four, the padded hyphenated form yields an empty zip4, and null gives an empty zip.
            string zip4 = "x";
            Assert.Equal("62701", ActLookupService.ExtractZip("627011234", ref zip4));
            Assert.Equal("1234", zip4);
            Assert.Equal("62701", ActLookupService.ExtractZip(" 62701-1234 ", ref zip4));
            Assert.Equal("", zip4);
            Assert.Equal("", ActLookupService.ExtractZip(null, ref zip4));
        }

        [Fact]
        public void ExtractCurrencyAndPhoneKeepTheirDigits()
        {
            // Only digits and the decimal point survive, so currency signs, letters, spaces,
            // commas, parentheses, '-' and '+' are dropped.
            Assert.Equal("1234.50", ActLookupService.ExtractCurrencyValue("$1,234.50"));
            Assert.Equal("12", ActLookupService.ExtractCurrencyValue("USD 12"));
            Assert.Equal("5551234567", ActLookupService.ExtractFormatlessPhone("+(555) 123-4567"));
        }
    }
}
