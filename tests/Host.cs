/*
 * Drives the plug-in from tests the way its host would: the constructor creates a temporary
 * folder, optionally logs on, loads the one IPlugin type in the plug-in's assembly and keeps the
 * form that loading opens. Send writes a command buffer to a file, puts the file's path and any
 * settings into label2 and clicks Pick_OK, so each command runs at once and its reply is read back
 * from label2. Buffer and Settings build those two inputs, Answer deals with dialogs the plug-in
 * opens while a command runs, and Print dumps the in-memory host. The assembly attribute turns off
 * parallel test runs, since the open-forms list that the constructor and Answer search is shared
 * by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelviBex.Tests
{
    // Loads the plug-in as the host does and plays the telephony program: writes the buffer,
    // puts the settings into label2 and clicks Pick_OK.
    public sealed class Host : IDisposable
    {
        public readonly ActApplication App = new ActApplication();
        public readonly string Dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "velvibex-" + Guid.NewGuid().ToString("N"));
        public readonly ActSyncForm Form;
        private readonly IPlugin plugin;
        private readonly List<Timer> timers = new List<Timer>();

        /// <summary>
        /// The folder exists before any command writes its buffer, and LogOn runs before OnLoad, so
        /// the plug-in loads against a logged-on framework unless logOn is false, as the
        /// not-logged-on tests need. Single throws unless exactly one type in the plug-in assembly
        /// implements IPlugin.
        /// </summary>
        public Host(bool logOn = true)
        {
            Directory.CreateDirectory(Dir);
            if (logOn)
                App.ActFramework.LogOn("test", "");
            Type type = typeof(SolroviaPlugClass).Assembly.GetTypes().Single(t => typeof(IPlugin).IsAssignableFrom(t));
            plugin = (IPlugin)Activator.CreateInstance(type);
            plugin.OnLoad(App);
            Form = Application.OpenForms.OfType<ActSyncForm>().Last(); // a closed form with a dialog of its own can stay listed
        }

        public ActFramework Fw { get { return App.ActFramework; } }

        /// <summary>
        /// Find searches child controls recursively, and index 0 throws if the form has no label2.
        /// </summary>
        public string Label2 { get { return Form.Controls.Find("label2", true)[0].Text; } }

        public string Path(string name) { return System.IO.Path.Combine(Dir, name); }

        /// <summary>
        /// The settings text is either the buffer path alone or the path and the settings joined by
        /// ';'. For example, Send("GAT|x") gives label2 only the path of buffer.txt in Dir. Every
        /// call overwrites the same buffer file.
        /// </summary>
        public string Send(string buffer, string settings = null)
        {
            File.WriteAllText(Path("buffer.txt"), buffer);
            return SendText(settings == null ? Path("buffer.txt") : Path("buffer.txt") + ";" + settings);
        }

        /// <summary>
        /// PerformClick runs the button's handler before it returns, so the label2 text read
        /// afterwards is the plug-in's reply. If the handler leaves label2 alone, the input comes
        /// back unchanged.
        /// </summary>
        public string SendText(string settingsText)
        {
            Form.Controls.Find("label2", true)[0].Text = settingsText;
            ((Button)Form.Controls.Find("Pick_OK", true)[0]).PerformClick();
            return Label2;
        }

        // A buffer with the command in field 0 and the given fields ("index=value").
        public static string Buffer(string command, params string[] fields)
        {
            // Every buffer has 160 fields with indexes 0 to 159, so an index outside that range
            // throws. The split keeps any further '=' in the value, and a later item for the same
            // index wins. For example, Buffer("GAT", "2=x") gives "GAT||x" followed by 157 more
            // '|'.
            string[] values = new string[160];
            for (int i = 0; i < values.Length; i++) values[i] = "";
            values[0] = command;
            foreach (string field in fields)
            {
                string[] kv = field.Split(new[] { '=' }, 2);
                values[int.Parse(kv[0])] = kv[1];
            }
            return string.Join("|", values);
        }

        /// <summary>
        /// These are caller fields in the index=value form that Buffer takes. Tests append items
        /// such as "29=..." to add fields, and the lookup tests match seeded records against these
        /// values.
        /// </summary>
        public static readonly string[] Caller =
        {
            "1=Jane", "2=Doe", "4=Jane Doe", "6=Acme Ltd", "7=CEO", "8=Sales", "9=1 Main St", "13=Springfield",
            "15=62701", "16=United States", "18=5 Home Rd", "21=Shelbyville", "26=555-123-4567", "28=555-9999",
            "39=jane@acme.example", "85=Dr.", "118=jane@home.example", "120=555-7777",
        };

        // Full settings (more than 12 parts), overridden by "KEY=VALUE" items.
        public static string Settings(params string[] overrides)
        {
            // Each of the 19 keys starts at "0". An override either replaces a key's value or adds
            // a new key, and for a repeated key the last override wins, so Settings("SB=1") yields
            // 20 parts separated by ';'.
            var map = new Dictionary<string, string>();
            foreach (string key in ("LOGTOUSER ADDTODB SHOWMAINUI USECOMPANYCONNAME AUTOFILLCOMPANY AUTOFILLCOMPANYOPTION "
                + "LIKENONSPACE AUTOCREATECOMPANY AUTOLINKTHISCALL GETRTN BROADCAST USEREGEX USECARETERR USESTONER "
                + "REPLACERECVGROUP SHOWDIALOGOPTION LOGGEDBYAPPID CALLDIRECTION INCOMINGCALLOPTION").Split(' '))
                map[key] = "0";
            foreach (string item in overrides)
            {
                string[] kv = item.Split(new[] { '=' }, 2);
                map[kv[0]] = kv[1];
            }
            return string.Join(";", map.Select(kv => kv.Key + "=" + kv.Value));
        }

        // Answers the next dialog of that form or type name: looks at it, then clicks its button.
        public void Answer(string formName, Action<Form> answer)
        {
            // A WinForms timer ticks on the UI thread only while messages are pumped, such as
            // inside a modal dialog the plug-in shows. Answer must therefore be called before the
            // Send that opens the dialog. The timer stops before the callback runs, so each Answer
            // handles one dialog, and the list lets Dispose stop timers that never found one.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A form matches on either its Name property or its class name. Hidden forms are
                // skipped, so a form that is listed but not shown is not answered.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => (f.Name == formName || f.GetType().Name == formName) && f.Visible);
                if (dialog == null) return;
                timer.Stop();
                answer(dialog);
            };
            timers.Add(timer);
            timer.Start();
        }

        public static void Click(Form form, string name)
        {
            Control control = form.Controls.Find(name, true)[0];
            // A radio button is selected rather than clicked. Any other control is cast to Button,
            // which throws if it is not one.
            if (control is RadioButton) ((RadioButton)control).Checked = true;
            else ((Button)control).PerformClick();
        }

        public List<Contact> Contacts()
        {
            // This looks up full names that begin with an empty string; the tests treat the result
            // as every stored contact.
            CriteriaColumn column = Fw.Lookups.GetCriteriaColumn("Contact", Contact.ColumnNames.FullName, true);
            return Fw.Lookups.LookupContactsReplace(new[] { new Criteria { CriteriaColumn = column, Operator = OperatorEnum.BeginsWith, Value = "" } },
                true, true).GetContacts(null).ToList();
        }

        public List<Company> Companies()
        {
            CriteriaColumn column = Fw.Lookups.GetCriteriaColumn("Company", Company.ColumnNames.CompanyName, true);
            return Fw.Lookups.LookupCompaniesReplace(new[] { new Criteria { CriteriaColumn = column, Operator = OperatorEnum.BeginsWith, Value = "" } })
                .GetCompanies(null).ToList();
        }

        public Contact AddContact(string name, string company)
        {
            Contact contact = Fw.Contacts.CreateContact();
            contact.FullName = name;
            contact.Company = company;
            contact.Update();
            return contact;
        }

        public Company AddCompany(string name)
        {
            Company company = Fw.Companies.CreateCompany();
            company.Name = name;
            company.Update();
            return company;
        }

        // A field the plug-in names by the opaque key of that id.
        public static object Field(MutableEntity entity, int id)
        {
            return entity.Fields[StringLookup.GetString("", id), true];
        }

        public string Print()
        {
            // StringWriter ends lines with Environment.NewLine, which is why tests strip '\r'
            // before matching '\n'.
            var writer = new StringWriter();
            App.Print(writer);
            return writer.ToString();
        }

        public void Dispose()
        {
            // The timers stop first, so no pending tick answers a dialog during or after
            // unloading. The folder, with its buffer and any log file, is deleted last.
            foreach (Timer timer in timers) timer.Stop();
            plugin.OnUnloading();
            Directory.Delete(Dir, true);
        }
    }
}
