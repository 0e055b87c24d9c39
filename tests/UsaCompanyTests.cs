/*
 * Sends full USA requests through a Host and checks how the caller's company is created, found,
 * linked and updated under the settings. Usa builds the request from the shared caller fields plus
 * extra index=value pairs. Settings starts from a base that updates a single match, creates
 * companies, links the call and sets phone flags. Overrides are appended after that base. Each
 * test seeds its own store and registers any dialog answer before Send. It then checks the
 * companies, the links and the form's outcome.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Xunit;

namespace VelviBex.Tests
{
    public class UsaCompanyTests
    {
        /// <summary>
        /// Numeric key given to StringLookup for the contact's company field that the code under
        /// test reads.
        /// </summary>
        private const int HostCompanyField = 1791934546;

        private static string Usa(params string[] fields) { return Host.Buffer("USA", Host.Caller.Concat(fields).ToArray()); }

        /// <summary>
        /// Overrides come last, and the AUTOCREATECOMPANY=0 case relies on the later entry winning
        /// over the default 1.
        /// </summary>
        private static string Settings(params string[] overrides)
        {
            return Host.Settings(new[] { "INCOMINGCALLOPTION=4", "AUTOCREATECOMPANY=1", "AUTOLINKTHISCALL=1", "PHONEFLAGS=6" }.Concat(overrides).ToArray());
        }

        /// <summary>
        /// Creating and linking are separate switches. With creation off nothing is made or linked.
        /// With linking off the company exists but stays unattached to the contact.
        /// </summary>
        [Theory]
        [InlineData("AUTOCREATECOMPANY=0", false, false)]
        [InlineData("AUTOLINKTHISCALL=0", true, false)]
        [InlineData("AUTOLINKTHISCALL=1", true, true)]
        public void TheCallersCompanyIsMadeAndLinkedAsTheSettingsSay(string setting, bool made, bool linked)
        {
            using (var host = new Host())
            {
                host.Send(Usa(), Settings(setting));
                Contact contact = host.Contacts().Single();
                Assert.Equal(made ? 1 : 0, host.Companies().Count);
                Assert.Equal(linked, host.Fw.Contacts.GetLinkedCompany(contact) != null);
            }
        }

        [Fact]
        public void ACallerWithoutCompanyMakesNoCompany()
        {
            using (var host = new Host())
            {
                // Index 6 is sent empty, so no company is made, yet the request still ends
                // successful.
                host.Send(Usa("6="), Settings());
                Assert.Single(host.Contacts());
                Assert.Empty(host.Companies());
                Assert.Equal(ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL, host.Form.Outcome);
            }
        }

        [Fact]
        public void AnExistingCompanyIsLinkedNotMadeAgain()
        {
            using (var host = new Host())
            {
                // The stored name differs from the caller's only in case, and it is reused rather
                // than duplicated.
                Company acme = host.AddCompany("ACME LTD");
                host.Send(Usa(), Settings());
                Assert.Same(acme, host.Companies().Single());
                Assert.Same(acme, host.Fw.Contacts.GetLinkedCompany(host.Contacts().Single()));
            }
        }

        [Fact]
        public void AContactWhoseCompanyMatchesIsLinkedToTheStoredCompany()
        {
            using (var host = new Host())
            {
                Company acme = host.AddCompany("Acme Ltd");
                Contact contact = host.AddContact("Jane Doe", "Acme Ltd");
                // Creation is off, so the link can only come from the existing company matched
                // through this lowercase field.
                contact.Fields[StringLookup.GetString("", HostCompanyField), true] = "acme ltd";
                host.Send(Usa(), Settings("AUTOCREATECOMPANY=0"));
                Assert.Same(acme, host.Fw.Contacts.GetLinkedCompany(contact));
            }
        }

        // The contact is linked to another company than the caller's.
        private static Contact LinkedElsewhere(Host host, Company old)
        {
            Contact contact = host.AddContact("Jane Doe", "Acme Ltd");
            contact.Fields[StringLookup.GetString("", HostCompanyField), true] = old.Name;
            // The field and the link both point at the old company, which conflicts with the
            // caller's company.
            host.Fw.Contacts.SetCompanyLink(contact, old);
            return contact;
        }

        [Fact]
        public void WithoutTheDialogAnIncomingCallMovesTheLinkToTheCallersCompany()
        {
            using (var host = new Host())
            {
                Company old = host.AddCompany("Old Co"), acme = host.AddCompany("Acme Ltd");
                Contact contact = LinkedElsewhere(host, old);
                // With the dialog off, the conflict is settled in favor of the caller's company.
                host.Send(Usa(), Settings("SHOWDIALOGOPTION=0"));
                Assert.Same(acme, host.Fw.Contacts.GetLinkedCompany(contact));
            }
        }

        [Fact]
        public void WithNoCompanyToMoveToTheLinkIsDropped()
        {
            using (var host = new Host())
            {
                Contact contact = LinkedElsewhere(host, host.AddCompany("Old Co"));
                // With creation off there is no caller company to move to. The old link is
                // dropped, while the contact's company text keeps the caller's name.
                host.Send(Usa(), Settings("SHOWDIALOGOPTION=0", "AUTOCREATECOMPANY=0"));
                Assert.Null(host.Fw.Contacts.GetLinkedCompany(contact));
                Assert.Equal("Acme Ltd", contact.Company);
            }
        }

        [Theory]
        [InlineData("rbExisting", "Old Co")]
        [InlineData("rbIncoming", "Acme Ltd")]
        public void TheCompanyDialogDecidesWhichCompanyTheContactKeeps(string answer, string linkedTo)
        {
            using (var host = new Host())
            {
                Company old = host.AddCompany("Old Co");
                host.AddCompany("Acme Ltd");
                Contact contact = LinkedElsewhere(host, old);
                string existing = null, incoming = null;
                bool checkBoxShown = false;
                // The dialog shows the old and incoming names and a visible checkbox. Picking a
                // radio button and then btnSave decides which link stays.
                host.Answer("Advanced_Settings", dialog =>
                {
                    existing = dialog.Controls.Find("lblExisting", true)[0].Text;
                    incoming = dialog.Controls.Find("lblIncoming", true)[0].Text;
                    checkBoxShown = dialog.Controls.Find("cbShowAgain", true)[0].Visible;
                    Host.Click(dialog, answer);
                    Host.Click(dialog, "btnSave");
                });
                host.Send(Usa(), Settings("SHOWDIALOGOPTION=1"));

                Assert.Equal("Old Co", existing);
                Assert.Equal("Acme Ltd", incoming);
                Assert.True(checkBoxShown);
                Assert.Equal(linkedTo, host.Fw.Contacts.GetLinkedCompany(contact).Name);
            }
        }

        /// <summary>
        /// Each case runs with the setting off and then on. The off run sends BROADCAST=0 so that
        /// only the setting changes. "existing" says whether the company is stored before the call.
        /// A non-null value in the named field means it was written.
        /// </summary>
        [Theory]
        [InlineData(true, "BROADCAST=1", "Multiline")]
        [InlineData(true, "USECOMPANYCONNAME=1", "1399778558")]
        [InlineData(true, "AUTOFILLCOMPANY=1", "478916773")]
        [InlineData(false, "UPDATECOMPANYADDRESS=1", "1399778558")]
        [InlineData(false, "UPDATECOMPANYALTADDRESS=1", "478916773")]
        public void CompanyAddressUpdatesFollowTheirSetting(bool existing, string setting, string field)
        {
            foreach (bool on in new[] { false, true })
                using (var host = new Host())
                {
                    if (existing) host.AddCompany("Acme Ltd");
                    host.Send(Usa(), Settings(on ? setting : "BROADCAST=0"));
                    Assert.Equal(on, host.Companies().Single().Fields[field, true] != null);
                }
        }

        [Fact]
        public void AnOutgoingCallIsRecordedOnTheContact()
        {
            using (var host = new Host())
            {
                // CALLDIRECTION=1 with extra group, note and attachment fields. The dump below
                // shows the call, address, note, attachment and group entry, plus a refresh of the
                // groups view.
                host.Send(Usa("32=VIP", "59=Called about the invoice", @"127=C:\docs\quote.pdf"), Settings("CALLDIRECTION=1"));

                string held = host.Print();
                Assert.Contains("Jane Doe: Phone Call", held);
                Assert.Contains("Address:\t1 Main St", held);
                Assert.Contains("Jane Doe: Called about the invoice", held);
                Assert.Contains(@"C:\docs\quote.pdf | attachment quote.pdf", held);
                Assert.Contains("VIP: Jane Doe", held);
                // No company is made here even though the base settings turn auto-creation on.
                Assert.Empty(host.Companies());
                Assert.Contains("RefreshView Groups", held);
            }
        }

        [Theory]
        [InlineData("not logged on")]
        [InlineData("bad value")]
        [InlineData("no buffer")]
        [InlineData("short settings")]
        public void AFailedRequestChangesNothing(string failure)
        {
            // Four ways to fail, and each must leave the store empty and the outcome unsuccessful.
            // The LOG request first sends logging to a temp file so the bad-value case can be
            // checked there.
            using (var host = new Host(logOn: failure != "not logged on"))
            {
                host.Send("LOG|" + host.Path("plugin.log"));
                if (failure == "no buffer")
                    host.SendText(host.Path("missing.txt") + ";" + Settings());
                else if (failure == "short settings")
                    host.Send(Usa());
                else
                    host.Send(Usa(), Settings(failure == "bad value" ? "ADDTODB=x" : "ADDTODB=0"));

                Assert.Empty(host.Contacts());
                Assert.Empty(host.Companies());
                Assert.NotEqual(ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL, host.Form.Outcome);
                if (failure == "bad value")
                    Assert.Contains("** Settings error**", File.ReadAllText(host.Path("plugin.log")));
            }
        }
    }
}
