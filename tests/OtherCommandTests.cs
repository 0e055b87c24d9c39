/*
 * Runs the remaining commands end to end through Host. Most tests first send a USA buffer built
 * from Host.Caller, then send the command under test and check label2, the form's Outcome or the
 * host state that Print dumps, including its log of UI calls. MirrorTests instead check the
 * registry values that loading, ActivityTypeSync and ActivityPriorityTracker write through
 * RegistryStore, and each starts from a deleted key.
 */
using System.IO;
using System.Linq;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Microsoft.Win32;
using Xunit;

namespace VelviBex.Tests
{
    public class OtherCommandTests
    {
        private static string Usa() { return Host.Buffer("USA", Host.Caller); }

        /// <summary>
        /// PHONEFLAGS=6 makes lookups match on company name. The overrides come after the two
        /// defaults, so a test can replace either one.
        /// </summary>
        private static string Settings(params string[] overrides)
        {
            return Host.Settings(new[] { "INCOMINGCALLOPTION=2", "PHONEFLAGS=6" }.Concat(overrides).ToArray());
        }

        /// <summary>
        /// This is one activity line of KEY=VALUE items separated by '&amp;', with a trailing
        /// '&amp;'. The DAY, MONTH and DATE keys give the start's day, month and year, TITLE
        /// becomes the type, MEMO the regarding text and "15min" an alarm of 15 minutes, as the
        /// printed line in the tests shows.
        /// </summary>
        private const string Meeting = "PXACTATYMEMO=Review&PXACTSTARTDAY=3&PXACTSTARTMONTH=4&PXACTSTARTDATE=2027&PXACTTIME=09:30"
            + "&PXACTENDDAY=3&PXACTENDMONTH=4&PXACTENDDATE=2027&PXACTENDHOUR=10:00&PXACTTITLE=Meeting&PXACTPRIORITY=High"
            + "&PXACTALARM=15min&PXENDID=2&";

        /// <summary>
        /// UFT answers only through Outcome, which tells whether a LOG command has set a log file.
        /// </summary>
        [Theory]
        [InlineData(false, ExportPhase.VCARD_NOTE_UPDATE_FAMILYTREE_UNLOGGED)]
        [InlineData(true, ExportPhase.VCARD_NOTE_UPDATE_FAMILYTREE_CREATED)]
        public void UftTellsWhetherThePluginLogs(bool logging, ExportPhase outcome)
        {
            using (var host = new Host())
            {
                if (logging) host.Send("LOG|" + host.Path("plugin.log"));
                host.Send("UFT|x");
                Assert.Equal(outcome, host.Form.Outcome);
            }
        }

        [Fact]
        public void UiaSaysAnUpdateIsAvailable()
        {
            using (var host = new Host())
            {
                host.Send("UIA|x");
                Assert.Equal(ExportPhase.VCARD_NOTE_UPDATE_STATUS_BETA_AVAILABLE, host.Form.Outcome);
            }
        }

        [Fact]
        public void UflExportsTheShownContactIntoLabel2()
        {
            using (var host = new Host())
            {
                // After USA, ERR with SB=1 shows the caller's contact, which makes it the
                // selection of the current view that UFL exports. Without that step the view's
                // selection is empty.
                host.Send(Usa(), Settings());
                host.Send("ERR|x", Settings("SB=1"));
                string exported = host.Send("UFL|x");

                Assert.Equal(ExportPhase.VCARD_NOTE_DEBUG_FAMILYTREE_NOT_INSTALLED, host.Form.Outcome);
                // Exported fields are joined by strings from StringLookup, so the test looks for
                // values followed by one of them rather than decoding the reply.
                Assert.Contains("1 Main St" + StringLookup.GetString("", 505969008), exported);
                Assert.Contains("Springfield" + StringLookup.GetString("", 505969008), exported);

                // In the second round fields 29 and 31 are added and ADDRESSTARGET=1 is set. The
                // export is then turned back into a record by replacing both lookup strings with
                // '|', so the alternate phone and the fax can be read by position.
                host.Send(Host.Buffer("USA", Host.Caller.Concat(new[] { "29=555-2929", "31=555-3131" }).ToArray()), Settings("ADDRESSTARGET=1"));
                host.Send("ERR|x", Settings("SB=1"));
                var back = new ContactRecord();
                back.SetDataArr(host.Send("UFL|x").Replace(StringLookup.GetString("", 505969008), "|").Replace(StringLookup.GetString("", 1900461147), "|"), '|');
                Assert.Equal("555-2929", back.GetContactAltPhone());
                Assert.Equal("555-3131", back.GetContactFax());
            }
        }

        [Fact]
        public void UflOutsideTheContactDetailViewShowsTheErrorBox()
        {
            using (var host = new Host())
            {
                // Any view name other than the detail view makes UFL show a message box. Answer is
                // registered before Send because the box is modal and only its message loop lets
                // the timer fire.
                host.App.CurrentViewName = "ActivityListView";
                bool shown = false;
                host.Answer("MessageBoxForm", box => { shown = true; box.Close(); });
                host.Send("UFL|x");
                Assert.True(shown);
                Assert.Equal(ExportPhase.StandardSmsText, host.Form.Outcome);
            }
        }

        [Fact]
        public void UnaAddsTheCallerOnlyWhenAsked()
        {
            using (var host = new Host())
            {
                // Without VCAMATCHSOLICITORS=1, UNA adds nothing. With it, the caller is added as
                // a contact and put in the group named in field 32, and no company is created even
                // though field 6 holds one.
                host.Send(Host.Buffer("UNA", Host.Caller.Concat(new[] { "32=Leads" }).ToArray()), Settings());
                Assert.Empty(host.Contacts());

                host.Send(Host.Buffer("UNA", Host.Caller.Concat(new[] { "32=Leads" }).ToArray()), Settings("VCAMATCHSOLICITORS=1"));
                Assert.Equal("Jane Doe", host.Contacts().Single().FullName);
                Assert.Contains("Leads: Jane Doe", host.Print());
                Assert.Empty(host.Companies());
                Assert.Equal(ExportPhase.VCARD_NOTE_UNKNOWN_NUMBER_IGNORE, host.Form.Outcome);
            }
        }

        [Fact]
        public void MnaRecordsAMissedCallOnTheCurrentContact()
        {
            using (var host = new Host())
            {
                // With no current contact the missed call is only reported. After USA it is
                // recorded under the caller both as a Phone Call history, the only history type
                // the stub names, and as a note holding the text of field 1.
                host.Send("MNA|Missed at 10:00");
                Assert.Equal(ExportPhase.VCARD_NOTE_MISSED_CALL, host.Form.Outcome);

                host.Send(Usa(), Settings());
                host.Send("MNA|Missed at 10:00");
                Assert.Equal(ExportPhase.VCARD_NOTE_MISSED_CALL_INSERTED, host.Form.Outcome);
                string held = host.Print();
                Assert.Contains("Jane Doe: Phone Call", held);
                Assert.Contains("Jane Doe: Missed at 10:00", held);
            }
        }

        [Fact]
        public void TskImportsTheActivitiesForTheCurrentContactAndStsOpensThem()
        {
            using (var host = new Host())
            {
                host.Send(Usa(), Settings());
                // TSK reads one activity per line from the named file and adds them for the
                // current contact. The printed line shows the type, start, priority, regarding
                // text, alarm and linked contact.
                File.WriteAllText(host.Path("acts.txt"), Meeting + "\n");
                host.Send("TSK|" + host.Path("acts.txt"));
                Assert.Equal(ExportPhase.VCARD_NOTE_TASK_SUCCESSFULL, host.Form.Outcome);
                Assert.Contains("Meeting 2027-04-03 09:30 High Review alarm 15 min with Jane Doe", host.Print());

                // STS with OPENACTIVITIES=1 opens the imported activity for editing, and adding
                // SD=1 also schedules a new activity of type Call.
                host.Send("STS|x", Settings("OPENACTIVITIES=1"));
                Assert.Contains("EditActivity Review", host.Print());
                host.Send("STS|x", Settings("OPENACTIVITIES=1", "SD=1"));
                Assert.Contains("ScheduleNewActivity Call", host.Print());
            }
        }

        [Fact]
        public void ActivityLightShowOpensSchedulesAndRefreshes()
        {
            using (var host = new Host())
            {
                host.Send(Usa(), Settings());
                File.WriteAllText(host.Path("acts.txt"), Meeting + "\n");
                host.Send("TSK|" + host.Path("acts.txt"));
                host.Send("STS|x", Settings("OPENACTIVITIES=1", "SD=1"));
                host.Form.ActivityLightShow();
                // EndsWith checks only the tail of the UI call log: these five calls in this
                // order, with any earlier calls left unchecked.
                Assert.EndsWith("ui calls: ScheduleNewActivity Call, EditActivity Review, ScheduleNewActivity Call, Refresh, RefreshLoadedViews\n", host.Print().Replace("\r", ""));
            }
        }

        /// <summary>
        /// SB=1 adds showing the contact and bringing the window to the front, after the two
        /// refreshes that appear in both rows.
        /// </summary>
        [Theory]
        [InlineData("SB=0", "ui calls: Refresh, RefreshLoadedViews\n")]
        [InlineData("SB=1", "ui calls: Refresh, RefreshLoadedViews, ShowContact Jane Doe, BringToFront\n")]
        public void ErrRefreshesAndWithSbShowsTheContact(string sb, string calls)
        {
            using (var host = new Host())
            {
                host.Send(Usa(), Settings());
                host.Send("ERR|x", Settings(sb));
                Assert.EndsWith(calls, host.Print().Replace("\r", ""));
            }
        }

        [Fact]
        public void AnUnknownCommandOrUnreadableFileEndsQuietly()
        {
            using (var host = new Host())
            {
                // An unknown command sets Outcome to VCARD_NOTE_ERROR. A TSK file that does not
                // exist adds no activity, and nothing is thrown out of Send.
                host.Send("XYZ|x");
                Assert.Equal(ExportPhase.VCARD_NOTE_ERROR, host.Form.Outcome);
                host.Send(Usa(), Settings());
                host.Send("TSK|" + host.Path("missing.txt"));
                // "activities:" directly followed by the "ui calls:" line means the activity list
                // is empty.
                Assert.Contains("activities:\nui calls:", host.Print().Replace("\r", ""));
            }
        }

        [Fact]
        public void UnloadingClosesTheForm()
        {
            // There is no using block here because the form is checked after Dispose, which runs
            // the plug-in's OnUnloading.
            var host = new Host();
            host.Dispose();
            Assert.True(host.Form.IsDisposed);
        }

        [Fact]
        public void GetCompanyDetailsListsTheStoredCompanysFields()
        {
            using (var host = new Host())
            {
                // The names F0 to F11 map by position onto the parts of the output. The expected
                // string shows positions 1, 2 and 11 joined in the DBA part, and 7 and 8 joined in
                // the state part.
                string[] names = Enumerable.Range(0, 12).Select(i => "F" + i).ToArray();
                Company company = host.AddCompany("Acme Ltd");
                foreach (string name in names) company.Fields[name, true] = "v" + name;
                var exporter = new ContactFieldExporter(host.Fw);
                string details = "";
                Assert.True(exporter.GetCompanyDetails(names, ref details, company));
                Assert.Equal("FNAME: CompanyName: vF0& DBA:vF1&vF2&vF11& COMPPName: vF3& COMPAd1: vF4& COMPAd2: vF5& COMPCity:vF6&"
                    + " COMPState:vF7&vF8& COMPCountry:vF9& COMPPhone:vF10&", details);

                // With field F5 null, the whole COMPAd2 part is left out rather than printed
                // empty.
                company.Fields["F5", true] = null;
                Assert.True(exporter.GetCompanyDetails(names, ref details, company));
                Assert.EndsWith("COMPAd1: vF4& COMPCity:vF6& COMPState:vF7&vF8& COMPCountry:vF9& COMPPhone:vF10&", details);
            }
        }
    }

    // The plug-in's mirror of the host's activity types and priorities in its registry key.
    public class MirrorTests
    {
        private static readonly RegistryStore Store = new RegistryStore();

        private static Host Load()
        {
            // Deleting the key under the current user, with no error if it is missing, makes
            // OnLoad write a fresh mirror for each test.
            Registry.CurrentUser.DeleteSubKeyTree(RegistryStore.KeyPath, false);
            return new Host();
        }

        [Fact]
        public void LoadingMirrorsTypesAndPriorities()
        {
            using (Load())
            {
                // Each type is stored under ACTYDATAKEY plus a zero-based index, with the count in
                // ACTYnum. Each priority is stored under PriorityPXACT plus its number, with the
                // count and the default name held in separate values.
                Assert.Equal("1앐#Call㎉1", Store.Read("ACTYDATAKEY0"));
                Assert.Equal("4앐#Personal Activity㎉0", Store.Read("ACTYDATAKEY3"));
                Assert.Equal(4, Store.Read("ACTYnum"));
                Assert.Equal("2~~nAme~~High~~isAct~~1", Store.Read("PriorityPXACT2"));
                Assert.Equal(3, Store.Read("NumPrioritiesPXAct"));
                Assert.Equal("Medium", Store.Read("pxactDef-xactivity"));
            }
        }

        [Fact]
        public void TypeChangesUpdateTheMirror()
        {
            using (var host = Load())
            {
                var sync = new ActivityTypeSync { Framework = host.Fw };
                // A new id is appended at the next index, 4, and the count rises to 5. Changing id
                // 3 twice with the same old name leaves the same value, so the rewrite does not
                // repeat names.
                sync.CustomActivityAdded(new ActivityType(7, "Demo", true));
                Assert.Equal("7앐#Demo㎉1", Store.Read("ACTYDATAKEY4"));
                Assert.Equal(5, Store.Read("ACTYnum"));

                sync.CustomActivityChanged(new ActivityType(3, "To-do", true), "Task");
                Assert.Equal("3앐#To-do앐#Task㎉1", Store.Read("ACTYDATAKEY2"));
                sync.CustomActivityChanged(new ActivityType(3, "To-do", true), "Task");
                Assert.Equal("3앐#To-do앐#Task㎉1", Store.Read("ACTYDATAKEY2"));

                // Removing a type keeps its entry and turns its last flag from 1 to 0. Removing
                // under a different name also rewrites the stored names as shown.
                sync.CustomActivityRemoved(new ActivityType(2, "Meeting", true));
                Assert.Equal("2앐#Meeting㎉0", Store.Read("ACTYDATAKEY1"));
                sync.CustomActivityRemoved(new ActivityType(3, "Chore", true));
                Assert.Equal("3앐#Task앐#Chore㎉0", Store.Read("ACTYDATAKEY2"));

                // Adding an id that is already mirrored rewrites its entry in place, which is why
                // id 8 then lands at index 5 rather than 6. Its false flag is stored as 0.
                sync.CustomActivityAdded(new ActivityType(1, "Call", true));
                Assert.Equal("1앐#Call㎉1", Store.Read("ACTYDATAKEY0"));
                sync.CustomActivityAdded(new ActivityType(8, "Visit", false));
                Assert.Equal("8앐#Visit㎉0", Store.Read("ACTYDATAKEY5"));
            }
        }

        /// <summary>
        /// An inactive entry is marked active. An entry whose stored name differs from the host's
        /// current name, Low, gets that name added after it. An entry that already holds two names
        /// keeps the newer one plus the current name.
        /// </summary>
        [Theory]
        [InlineData("0~~nAme~~Low~~isAct~~0", "0~~nAme~~Low~~isAct~~1")]
        [InlineData("0~~nAme~~Lowest~~isAct~~1", "0~~nAme~~Lowest~~nAme~~Low~~isAct~~1")]
        [InlineData("0~~nAme~~Least~~nAme~~Lowest~~isAct~~1", "0~~nAme~~Lowest~~nAme~~Low~~isAct~~1")]
        public void APriorityUpdateKeepsItsStoredForm(string stored, string updated)
        {
            using (var host = Load())
            {
                Store.Write("PriorityPXACT0", stored);
                new ActivityPriorityTracker { Framework = host.Fw }.ActivityPriorityUpdated();
                Assert.Equal(updated, Store.Read("PriorityPXACT0"));
            }
        }
    }
}
