/*
 * Covers the main USA path: copying the caller's fields onto a contact, picking the address side
 * and converting user fields to their types. It also covers matching existing contacts and
 * handling several matches through the incoming call option or the picker dialog. The constants
 * name the picker and its controls. Incoming is the base settings list, and Settings appends
 * overrides after it. Each test uses a fresh Host, seeds contacts, registers any picker answer
 * before Send, then checks contacts, companies and Form.Outcome. The last test sends a second
 * request to the same form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Phones;
using Xunit;

namespace VelviBex.Tests
{
    public class UsaTests
    {
        /// <summary>
        /// Aliases for the picker's radio buttons, named by what the theory below shows each one
        /// does. Use overwrites the first match. Skip and Ignore leave the store unchanged with
        /// their own outcomes. New adds a contact.
        /// </summary>
        private const string Pick = "ActMsgBox", Use = "Pc", Skip = "Cca83f358f726f52", Ignore = "Pb", New = "Bf685af24c011f3f";
        /// <summary>
        /// Option 2 is the one the several-matches theory shows adding a new contact when two
        /// match.
        /// </summary>
        private static readonly string[] Incoming = { "INCOMINGCALLOPTION=2", "AUTOCREATECOMPANY=1", "AUTOLINKTHISCALL=1", "PHONEFLAGS=6" };

        private static string Usa(params string[] fields) { return Host.Buffer("USA", Host.Caller.Concat(fields).ToArray()); }

        private static string Settings(params string[] overrides) { return Host.Settings(Incoming.Concat(overrides).ToArray()); }

        [Fact]
        public void UsaMakesTheCallerAContactLinkedToTheCompany()
        {
            using (var host = new Host())
            {
                // With USESALUTATION=1 the salutation is put before the full name.
                host.Send(Usa(), Settings("USESALUTATION=1"));

                Assert.Equal(ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL, host.Form.Outcome);
                Contact contact = host.Contacts().Single();
                Assert.Equal("Dr. Jane Doe", contact.FullName);
                Assert.Equal("Acme Ltd", contact.Company);
                Assert.Equal("CEO", contact.Fields[FieldNames.JobTitleAutomationID, true]);
                Assert.Equal("Sales", contact.Fields[FieldNames.DivisionAutomationID, true]);
                // Host.Field reads a contact field by numeric key, and the keys are used as given.
                Assert.Equal("jane@acme.example", Host.Field(contact, 140476583));
                Assert.Equal("jane@home.example", Host.Field(contact, 1391559063));
                Company company = host.Companies().Single();
                Assert.Equal("Acme Ltd", company.Name);
                Assert.Same(company, host.Fw.Contacts.GetLinkedCompany(contact));
            }
        }

        /// <summary>
        /// Target 0 writes only the business address and phone, 1 only the home ones, and 2 both. A
        /// side that is not written reads back null.
        /// </summary>
        [Theory]
        [InlineData("0", true, false)]
        [InlineData("1", false, true)]
        [InlineData("2", true, true)]
        public void AddressTargetPicksBusinessHomeOrBoth(string target, bool business, bool home)
        {
            using (var host = new Host())
            {
                host.Send(Usa(), Settings("ADDRESSTARGET=" + target));

                Contact contact = host.Contacts().Single();
                Assert.Equal(business ? "1 Main St" : null, Host.Field(contact, 1507151615));
                Assert.Equal(business ? "555-123-4567" : null, Host.Field(contact, 2036647237));
                Assert.Equal(home ? "5 Home Rd" : null, Host.Field(contact, 1778595134));
                Assert.Equal(home ? "555-9999" : null, Host.Field(contact, 213099075));
            }
        }

        [Fact]
        public void SalutationIsLeftOutUnlessAskedFor()
        {
            using (var host = new Host())
            {
                host.Send(Usa(), Settings("USESALUTATION=0"));
                Assert.Equal("Jane Doe", host.Contacts().Single().FullName);
            }
        }

        [Fact]
        public void UserFieldsAreConvertedToTheirFieldType()
        {
            using (var host = new Host())
            {
                // Both user-field tests send this request before the call. The typed fields are
                // checked only after it.
                host.Send("ASO|x");
                // The parsed values are a date from "2020-05-17" and true from "Yes". Currency
                // "$1,234.50" becomes 1234.50m. The phone loses its punctuation to "5552223333"
                // with country code 1.
                host.Send(Usa("128=CNI-7", "148=North", "149=2020-05-17", "150=Yes", "151=$1,234.50", "152=(555) 222-3333"), Settings());

                Contact contact = host.Contacts().Single();
                Assert.Equal("CNI-7", contact.Fields["numCniContrat", true]);
                Assert.Equal("North", contact.Fields["CUST_ContactsRegion", true]);
                Assert.Equal(new DateTime(2020, 5, 17), contact.Fields["CUST_ContactsBirthday", true]);
                Assert.Equal(true, contact.Fields["CUST_ContactsMember", true]);
                Assert.Equal(1234.50m, contact.Fields["CUST_ContactsBudget", true]);
                var phone = (PhoneNumber)contact.Fields["CUST_ContactsPager", true];
                Assert.Equal("5552223333", phone.Number);
                Assert.Equal(1, phone.CountryCode);
            }
        }

        [Fact]
        public void ABooleanFieldIsFalseForAnyOtherText()
        {
            using (var host = new Host())
            {
                host.Send("ASO|x");
                host.Send(Usa("150=maybe"), Settings());
                // "maybe" is not "Yes", so the field is stored as false, not left empty.
                Assert.Equal(false, host.Contacts().Single().Fields["CUST_ContactsMember", true]);
            }
        }

        [Fact]
        public void ASingleMatchIsUpdatedNotDuplicated()
        {
            using (var host = new Host())
            {
                // The tests show a stored contact at the caller's company counts as a match
                // whatever its name.
                Contact old = host.AddContact("J. Doe", "Acme Ltd");
                host.Send(Usa(), Settings("INCOMINGCALLOPTION=4"));

                // The match is updated in place: the same object now carries the caller's name and
                // title.
                Assert.Same(old, host.Contacts().Single());
                Assert.Equal("Jane Doe", old.FullName);
                Assert.Equal("CEO", old.Fields[FieldNames.JobTitleAutomationID, true]);
                Assert.Equal(ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL, host.Form.Outcome);
            }
        }

        [Fact]
        public void NoMatchMakesANewContact()
        {
            using (var host = new Host())
            {
                host.AddContact("Bob Roe", "Other Inc");
                host.Send(Usa(), Settings("INCOMINGCALLOPTION=4"));
                Assert.Equal(new[] { "Bob Roe", "Jane Doe" }, host.Contacts().Select(c => c.FullName));
            }
        }

        /// <summary>
        /// With two matches, option 2 adds a third contact. Options 32, 8 and 1 add nothing and
        /// report unsuccessful.
        /// </summary>
        [Theory]
        [InlineData("2", 3, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL)]
        [InlineData("32", 2, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_UNSUCCESSFULL)]
        [InlineData("8", 2, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_UNSUCCESSFULL)]
        [InlineData("1", 2, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_UNSUCCESSFULL)]
        public void TheIncomingCallOptionDecidesWhatHappensWithSeveralMatches(string option, int contacts, ExportPhase outcome)
        {
            using (var host = new Host())
            {
                host.AddContact("Bob Roe", "Acme Ltd");
                host.AddContact("Ann Poe", "Acme Ltd");
                host.Send(Usa(), Settings("INCOMINGCALLOPTION=" + option));
                Assert.Equal(contacts, host.Contacts().Count);
                Assert.Equal(outcome, host.Form.Outcome);
            }
        }

        [Fact]
        public void AddToDbAddsAnUnmatchedCallerEvenWhenTheCallIsSkipped()
        {
            using (var host = new Host())
            {
                // Option 8 skips the call, but ADDTODB=1 still adds the unmatched caller. The
                // second send finds that contact, so no duplicate is made.
                host.Send(Usa(), Settings("INCOMINGCALLOPTION=8", "ADDTODB=1"));
                Assert.Equal("Jane Doe", host.Contacts().Single().FullName);
                host.Send(Usa(), Settings("INCOMINGCALLOPTION=8", "ADDTODB=1"));
                Assert.Single(host.Contacts());
            }
        }

        [Fact]
        public void ThePickerSaysHowManyMatchedAndPreselectsTheDuplicateOption()
        {
            using (var host = new Host())
            {
                host.AddContact("Bob Roe", "Acme Ltd");
                host.AddContact("Ann Poe", "Acme Ltd");
                string label = null;
                bool ignoreEnabled = true, newChecked = false;
                // The handler reads the picker, then closes it with "Pl". The label starts with
                // the match count, Ignore is disabled, and DUPLICATEOPTION=3 preselects New.
                host.Answer(Pick, dialog =>
                {
                    label = dialog.Controls.Find("Pd", true)[0].Text;
                    ignoreEnabled = dialog.Controls.Find(Ignore, true)[0].Enabled;
                    newChecked = ((RadioButton)dialog.Controls.Find(New, true)[0]).Checked;
                    Host.Click(dialog, "Pl");
                });
                host.Send(Usa(), Settings("INCOMINGCALLOPTION=4", "DUPLICATEOPTION=3"));

                Assert.StartsWith("2 ", label);
                Assert.False(ignoreEnabled);
                Assert.True(newChecked);
            }
        }

        /// <summary>
        /// Options 4 and 16 behave alike once the picker is shown. The Ignore cases use
        /// CONFLICTMODE=3, and in the earlier picker test with the default mode Ignore was
        /// disabled.
        /// </summary>
        [Theory]
        [InlineData("4", Use, "0", 2, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL)]
        [InlineData("4", Skip, "0", 2, ExportPhase.MultipleContactsInAfSkippedOnUser)]
        [InlineData("4", Ignore, "3", 2, ExportPhase.MultipleContactsInAfSkippedInSettings)]
        [InlineData("4", New, "0", 3, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL)]
        [InlineData("4", "Pl", "0", 2, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_UNSUCCESSFULL)]
        [InlineData("16", Use, "0", 2, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL)]
        [InlineData("16", Skip, "0", 2, ExportPhase.MultipleContactsInAfSkippedOnUser)]
        [InlineData("16", Ignore, "3", 2, ExportPhase.MultipleContactsInAfSkippedInSettings)]
        [InlineData("16", New, "0", 3, ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL)]
        public void ThePickersAnswerIsActedOn(string option, string answer, string conflictMode, int contacts, ExportPhase outcome)
        {
            using (var host = new Host())
            {
                Contact first = host.AddContact("Bob Roe", "Acme Ltd");
                host.AddContact("Ann Poe", "Acme Ltd");
                host.Answer(Pick, dialog =>
                {
                    // A choice is clicked and then "oz" confirms it. "Pl" alone closes the picker
                    // with no choice.
                    if (answer != "Pl") Host.Click(dialog, answer);
                    Host.Click(dialog, answer == "Pl" ? "Pl" : "oz");
                });
                host.Send(Usa(), Settings("INCOMINGCALLOPTION=" + option, "CONFLICTMODE=" + conflictMode));

                Assert.Equal(contacts, host.Contacts().Count);
                Assert.Equal(outcome, host.Form.Outcome);
                // Only Use overwrites the first match's name, and every other answer leaves it
                // unchanged.
                Assert.Equal(answer == Use ? "Jane Doe" : "Bob Roe", first.FullName);
            }
        }

        [Fact]
        public void AfterThePickerIsAnsweredTheFormTakesTheNextRequest()
        {
            using (var host = new Host())
            {
                host.AddContact("Bob Roe", "Acme Ltd");
                host.AddContact("Ann Poe", "Acme Ltd");
                host.Answer(Pick, dialog => Host.Click(dialog, "Pl"));
                host.Send(Usa(), Settings("INCOMINGCALLOPTION=4"));

                // A UIA request sent after the picker closes sets its own outcome, so the form is
                // no longer held by the earlier call.
                host.Send("UIA|x");
                Assert.Equal(ExportPhase.VCARD_NOTE_UPDATE_STATUS_BETA_AVAILABLE, host.Form.Outcome);
            }
        }
    }
}
