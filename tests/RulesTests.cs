/*
 * Tests four smaller parts on their own: the activity importer, the two key-to-name maps, the
 * choice dialog, and the contact record's serialization and getters. The activity test writes a
 * text file of ampersand-separated fields and reads it with the importer. It then pushes the
 * activities into a Host and checks the printed dump. UI and store tests each run inside their own
 * disposable Host, which gives temp paths, the app and framework objects, dialog answering and
 * that dump. The tests share nothing but the Plan constant.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VelviBex.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Every activity field except time and alarm, which each case appends. The trailing
        /// "&amp;" makes the appended text start a new field.
        /// </summary>
        private const string Plan = "PXACTATYMEMO=Plan&PXACTSTARTDAY=5&PXACTSTARTMONTH=6&PXACTSTARTDATE=2027&PXACTTITLE=Call&PXENDID=1&PXACTPRIORITY=Low&";

        /// <summary>
        /// The cases show that an alarm with a unit prints as given and a bare "30" prints as 5
        /// min. A NaN time prints as 00:00 timeless with no alarm. An unknown priority or a PXENDID
        /// of 0 leaves nothing printed, which is the null case.
        /// </summary>
        [Theory]
        [InlineData("PXACTTIME=14:15&PXACTALARM=30min&", "Call 2027-06-05 14:15 Low Plan alarm 30 min with Jane Doe")]
        [InlineData("PXACTTIME=14:15&PXACTALARM=30&", "Call 2027-06-05 14:15 Low Plan alarm 5 min with Jane Doe")]
        [InlineData("PXACTTIME=NaN&PXACTALARM=NaN&", "Call 2027-06-05 00:00 timeless Low Plan with Jane Doe")]
        [InlineData("PXACTTIME=14:15&PXACTPRIORITY=Urgent&", null)]
        [InlineData("PXACTTIME=14:15&PXENDID=0&", null)]
        public void TheActivityFilesFieldsMakeTheActivity(string fields, string expected)
        {
            using (var host = new Host())
            {
                // The same record goes in twice with a blank line between, so a count of 2 checks
                // that the blank line is not read as a record.
                File.WriteAllText(host.Path("acts.txt"), Plan + fields + "\n\n" + Plan + fields + "\n");
                var importer = new ActivityImporter();
                Assert.True(importer.ReadActivityData(host.Path("acts.txt")));
                Assert.Equal(2, importer.GetCount());
                Assert.True(importer.SetActivitiesToAct(host.App, host.Fw, host.AddContact("Jane Doe", "Acme Ltd")));

                // Carriage returns are stripped so the split works with either line ending. Index
                // 1 is everything printed after the activities header.
                string activities = host.Print().Replace("\r", "").Split(new[] { "activities:\n" }, System.StringSplitOptions.None)[1];
                // For a rejected activity the activities section is empty, so the next section
                // header follows at once.
                if (expected == null)
                    Assert.StartsWith("ui calls:", activities);
                else
                    Assert.StartsWith("  " + expected + "\n  " + expected + "\n", activities);
            }
        }

        [Fact]
        public void AnUnreadableActivityFileIsReported()
        {
            // An unopenable path gives false rather than an exception.
            Assert.False(new ActivityImporter().ReadActivityData("/nonexistent/acts.txt"));
        }

        [Fact]
        public void NameMapsReplaceAndRemoveByKey()
        {
            var columns = new ColumnNameMap();
            columns.AddDefaultKeyValuePairs();
            var capabilities = new CapabilityNameMap();
            capabilities.AddDefaultKeyValuePairs();
            // The defaults hold 16 and 19 entries. The counts below check that replacing key 68
            // adds nothing, while the new key 200 adds one.
            Assert.Equal(16, columns.Count);
            Assert.Equal(19, capabilities.Count);

            columns.AddOrReplace(68, "Contacts.Site");
            capabilities.AddOrReplace(68, "Site");
            columns.AddOrReplace(200, "Contacts.New");
            Assert.Equal(17, columns.Count);
            // The maps enumerate as DictionaryEntry with int keys, so each key is found by a cast
            // and Single.
            Assert.Equal("Contacts.Site", columns.Cast<System.Collections.DictionaryEntry>().Single(e => (int)e.Key == 68).Value);
            Assert.Equal("Site", capabilities.Cast<System.Collections.DictionaryEntry>().Single(e => (int)e.Key == 68).Value);

            columns.RemoveAKeyValuePair(200);
            // Removing a key that is not present leaves the count unchanged and does not throw.
            capabilities.RemoveAKeyValuePair(999);
            Assert.Equal(16, columns.Count);
            Assert.Equal(19, capabilities.Count);
            columns.RemoveAllKeyValuePair();
            Assert.Equal(0, columns.Count);
        }

        /// <summary>
        /// Clicking "oz" returns the preselected index 2 and "Pl" returns -1.
        /// </summary>
        [Theory]
        [InlineData("oz", 2)]
        [InlineData("Pl", -1)]
        public void ChoiceFormShowsTheGivenOptionsAndGivesTheAnswer(string button, int answer)
        {
            using (var host = new Host())
            {
                var form = new ChoiceForm();
                form.SetOptionsText(new[] { "A", "B", "C" });
                // Flag 0 disables the matching option, giving "B-off" below. SetDefaultSelection
                // is zero-based, so 2 checks "C".
                form.SetOptionsEnabled(new[] { 1, 0, 1 });
                form.SetDefaultSelection(2);
                form.SetTopLabelText("Pick one");
                string shown = null;
                // ShowDialog blocks, so the handler registered under the dialog's name reads the
                // controls and must click a button to close it.
                host.Answer("ActMsgBox", dialog =>
                {
                    // The five radio buttons are read in a fixed order and only visible ones are
                    // kept, so three options give three entries. Each entry has "-off" when
                    // disabled and "*" when checked.
                    shown = string.Join(",", new[] { "Pc", "Cca83f358f726f52", "Pb", "Bf685af24c011f3f", "Pe" }
                        .Select(n => (RadioButton)dialog.Controls.Find(n, true)[0])
                        .Where(r => r.Visible).Select(r => r.Text + (r.Enabled ? "" : "-off") + (r.Checked ? "*" : "")));
                    shown += "|" + dialog.Controls.Find("Pd", true)[0].Text;
                    Host.Click(dialog, button);
                });
                form.ShowDialog();
                Assert.Equal("A,B-off,C*|Pick one", shown);
                Assert.Equal(answer, form.GetUserSelection());
            }
        }

        [Fact]
        public void SerializeForPrdEndsEachValueAndMarksEmptyOnes()
        {
            var record = new ContactRecord();
            // The middle value is empty. The expected text is built from the same StringLookup
            // entries the code uses, so no literal marker appears in the test.
            record.SetDataArr("a||b" + StringLookup.GetString("", 942986433), '|');
            string text = "";
            Assert.True(record.SerializeForPrd(ref text));
            string end = StringLookup.GetString("", 505969008);
            Assert.Equal("a" + end + StringLookup.GetString("", 1900461147) + "b" + StringLookup.GetString("", 844859877) + end, text);
        }

        [Fact]
        public void ContactRecordGettersReadTheirIndexOrNothing()
        {
            var record = new ContactRecord();
            // With no data set, getters return an empty string rather than throwing.
            Assert.Equal("", record.GetBizCountry());
            // Host.Buffer makes a pipe-separated record with "USA" first and index=value pairs
            // placed by index. Indexes 1 and 2 join into GetContact. Index 16 comes back
            // lowercased from GetBizCountry. Index 26 feeds both the company and the main phone.
            record.SetDataArr(Host.Buffer("USA", "1=Jane", "2=Doe", "16=USA", "26=555-1", "31=555-2", "130=u130"), '|');
            Assert.Equal("Jane" + StringLookup.GetString("", 619383029) + "Doe", record.GetContact());
            Assert.Equal("usa", record.GetBizCountry());
            Assert.Equal("", record.GetHomeCountry());
            Assert.Equal("555-1", record.GetCompanyPhone());
            Assert.Equal("555-1", record.GetContactMainPhone());
            Assert.Equal("555-2", record.GetContactFax());
            Assert.Equal("u130", record.GetUserField(130));

            // SetContact trims surrounding spaces before storing.
            record.SetContact(" Jane Doe ");
            Assert.Equal("Jane Doe", record.GetContact());

            // A two-field record: any getter past its end returns an empty string, and SetCompany
            // returns false because that index is not present.
            record.SetDataArr("USA|Jane", '|');
            Assert.Equal("Jane", record.GetFirstName());
            Assert.Equal("", record.GetContact());
            Assert.Equal("", record.GetCompany());
            Assert.Equal("", record.GetUserField(130));
            Assert.False(record.SetCompany("Acme"));
        }
    }
}
