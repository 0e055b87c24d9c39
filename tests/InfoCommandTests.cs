/*
 * Sends single informational commands through Host and checks the reply left in label2, the form's
 * Outcome and, for LOG, the file that LOG names.
 */
using System.IO;
using Xunit;

namespace VelviBex.Tests
{
    public class InfoCommandTests
    {
        [Fact]
        public void LogWritesThePluginsLinesToTheNamedFile()
        {
            using (var host = new Host())
            {
                // LOG takes the log file's path in field 1. The GAT command sent afterwards is
                // what writes the "GAT:: Started" line into that file.
                host.Send("LOG|" + host.Path("plugin.log"));
                host.Send("GAT|x");
                string log = File.ReadAllText(host.Path("plugin.log"));
                Assert.Contains("LOG:: Plugin=1.0.0.0 Act=1.0:", log);
                Assert.Contains("GAT:: Started", log);
            }
        }

        [Fact]
        public void GatListsActivityTypesThenPriorities()
        {
            using (var host = new Host())
            {
                // The expected reply is a header, the four activity types, a separator and then
                // the three priorities, with the separators exactly as the plug-in emits them.
                Assert.Equal("GET ACTIVITY TYPES1㎉Call㎉1㏦2㎉Meeting㎉1㏦3㎉To-do㎉1㏦4㎉Personal Activity㎉0㏦앐#"
                    + "0㎉Low㎉1㏦1㎉Medium㎉1㏦2㎉High㎉1㏦", host.Send("GAT|x"));
                Assert.Equal(ExportPhase.VCARD_NOTE_GAT_SUCCESSFULL, host.Form.Outcome);
            }
        }

        [Fact]
        public void AsoListsTheUserFieldsButYesNoAndMemoFields()
        {
            using (var host = new Host())
            {
                Assert.Equal("num|38|Region|Birthday|Member|Budget|Pager 2|", host.Send("ASO|x"));
                Assert.Equal(ExportPhase.VCARD_NOTE_GET_PREVIOUS_ACTIVITY_DATA_SUCCESSFUL, host.Form.Outcome);
            }
        }

        [Fact]
        public void AsoFailsWhenNotLoggedOn()
        {
            using (var host = new Host(logOn: false))
            {
                // Without a logon the reply is exactly what Send put in label2, the buffer path
                // with no settings, so the command leaves label2 untouched.
                string settings = host.Path("buffer.txt");
                Assert.Equal(settings, host.Send("ASO|x"));
                Assert.Equal(ExportPhase.VCARD_NOTE_ERROR, host.Form.Outcome);
            }
        }
    }
}
