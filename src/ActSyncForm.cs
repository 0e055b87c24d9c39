/*
 * Defines a Windows Forms window that keeps the working state for an Act application session: the
 * current contact, company and note, several flags, helper objects, and nine string arrays. Each
 * array element is fetched through StringLookup.GetString and interned when the form is created.
 * The constructor builds the form's controls, then enables pxSettings, clears two flags and stores
 * the application it is given. Most reference fields start null and are filled in later through
 * other code that works with this form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Act.UI;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Notes;

namespace VelviBex
{
	public partial class ActSyncForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Being public consts, these values are copied into any calling assembly at compile time,
		/// so changing them means recompiling those callers.
		/// </summary>
		public const string AppNameKey = "AppName";
		/// <summary>
		/// The leading space lets this be appended straight after a name without adding a
		/// separator.
		/// </summary>
		public const string TitleSuffix = " Contact Linker";

		/// <summary>
		/// These fields keep their default null or false values until they are assigned; the
		/// constructor sets only isLinking and activitiesSuppressed explicitly.
		/// </summary>
		private LogWriter log;
		private string activityDataPath;
		private Contact contact;
		private Company company;
		private Note currentNote;
		private bool isLinking;
		private bool activitiesSuppressed;
		/// <summary>
		/// Unlike the two flags above, this one is not set in the constructor and relies on the
		/// default false.
		/// </summary>
		private bool isEditingActivity;
		private GroupContactManager contactGroupAdder;
		private ActLookupService lookupProvider;
		private ColumnNameMap contactFieldMap;
		private CapabilityNameMap activityFieldMap;
		private ExportPhase pendingPhase;
		private ActivityImporter activityReader;

		/// <summary>
		/// Each element is looked up with an empty first argument and a numeric second argument,
		/// then interned so equal strings share one instance. Field initializers run before the
		/// constructor body, so all the arrays are already filled when InitializeComponent runs.
		/// This array holds 8 entries.
		/// </summary>
		private string[] commonDetailFields = new string[]
		{ string.Intern(StringLookup.GetString("", 892975382)), string.Intern(StringLookup.GetString("", 1791934546)), string.Intern(StringLookup.GetString("", 1114096015)), string.Intern(StringLookup.GetString("", 1111881397)), string.Intern(StringLookup.GetString("", 1649551370)), string.Intern(StringLookup.GetString("", 18676106)), string.Intern(StringLookup.GetString("", 1210347966)), string.Intern(StringLookup.GetString("", 1984548274))};

		/// <summary>
		/// Holds 2 entries.
		/// </summary>
		private string[] contactEmailFields = new string[]
		{ string.Intern(StringLookup.GetString("", 140476583)), string.Intern(StringLookup.GetString("", 1391559063))};

		/// <summary>
		/// Holds 15 entries.
		/// </summary>
		private string[] bizDetailFields = new string[]
		{ string.Intern(StringLookup.GetString("", 1507151615)), string.Intern(StringLookup.GetString("", 2045883922)), string.Intern(StringLookup.GetString("", 1175324572)), string.Intern(StringLookup.GetString("", 1339740850)), string.Intern(StringLookup.GetString("", 1679519675)), string.Intern(StringLookup.GetString("", 1459201368)), string.Intern(StringLookup.GetString("", 61782988)), string.Intern(StringLookup.GetString("", 2036647237)), string.Intern(StringLookup.GetString("", 525091391)), string.Intern(StringLookup.GetString("", 1951312518)), string.Intern(StringLookup.GetString("", 2004406552)), string.Intern(StringLookup.GetString("", 1935126774)), string.Intern(StringLookup.GetString("", 906977888)), string.Intern(StringLookup.GetString("", 1053810078)), string.Intern(StringLookup.GetString("", 632964624))};

		/// <summary>
		/// Holds 14 entries.
		/// </summary>
		private string[] contactHomeFields = new string[]
		{ string.Intern(StringLookup.GetString("", 1778595134)), string.Intern(StringLookup.GetString("", 517489481)), string.Intern(StringLookup.GetString("", 1928475308)), string.Intern(StringLookup.GetString("", 1347504211)), string.Intern(StringLookup.GetString("", 1460730422)), string.Intern(StringLookup.GetString("", 1918409489)), string.Intern(StringLookup.GetString("", 652315591)), string.Intern(StringLookup.GetString("", 213099075)), string.Intern(StringLookup.GetString("", 2064961491)), string.Intern(StringLookup.GetString("", 857753848)), string.Intern(StringLookup.GetString("", 1668372950)), string.Intern(StringLookup.GetString("", 80155272)), string.Intern(StringLookup.GetString("", 726796762)), string.Intern(StringLookup.GetString("", 1228151716))};

		/// <summary>
		/// Holds 12 entries.
		/// </summary>
		private string[] companyFieldNames = new string[]
		{ string.Intern(StringLookup.GetString("", 880049435)), string.Intern(StringLookup.GetString("", 1734226189)), string.Intern(StringLookup.GetString("", 1633537228)), string.Intern(StringLookup.GetString("", 1016658410)), string.Intern(StringLookup.GetString("", 1834681875)), string.Intern(StringLookup.GetString("", 567760412)), string.Intern(StringLookup.GetString("", 1824101885)), string.Intern(StringLookup.GetString("", 831209871)), string.Intern(StringLookup.GetString("", 1700228190)), string.Intern(StringLookup.GetString("", 1092247219)), string.Intern(StringLookup.GetString("", 422866551)), string.Intern(StringLookup.GetString("", 831009605))};

		/// <summary>
		/// Holds 7 entries, the same count as companyBusinessFieldsAlt below; the trailing comma
		/// inside the initializer adds no element.
		/// </summary>
		private string[] companyBusinessFields = new string[]
		{ string.Intern(StringLookup.GetString("", 1399778558)), string.Intern(StringLookup.GetString("", 1023190968)), string.Intern(StringLookup.GetString("", 335913829)), string.Intern(StringLookup.GetString("", 1267526431)), string.Intern(StringLookup.GetString("", 1105332255)), string.Intern(StringLookup.GetString("", 884956658)), string.Intern(StringLookup.GetString("", 60285937)), };

		private string[] companyBusinessFieldsAlt = new string[]
		{ string.Intern(StringLookup.GetString("", 478916773)), string.Intern(StringLookup.GetString("", 2018439883)), string.Intern(StringLookup.GetString("", 1648670272)), string.Intern(StringLookup.GetString("", 1429356305)), string.Intern(StringLookup.GetString("", 637044063)), string.Intern(StringLookup.GetString("", 827229808)), string.Intern(StringLookup.GetString("", 1620633221))};

		/// <summary>
		/// Holds 19 entries, the largest of the arrays.
		/// </summary>
		private string[] ExportNames = new string[]
		{ string.Intern(StringLookup.GetString("", 854836024)), string.Intern(StringLookup.GetString("", 1832784847)), string.Intern(StringLookup.GetString("", 1257846728)), string.Intern(StringLookup.GetString("", 481987002)), string.Intern(StringLookup.GetString("", 11146725)), string.Intern(StringLookup.GetString("", 1379046096)), string.Intern(StringLookup.GetString("", 1482469873)), string.Intern(StringLookup.GetString("", 808495521)), string.Intern(StringLookup.GetString("", 1792525604)), string.Intern(StringLookup.GetString("", 217086329)), string.Intern(StringLookup.GetString("", 370869324)), string.Intern(StringLookup.GetString("", 918468364)), string.Intern(StringLookup.GetString("", 1219779660)), string.Intern(StringLookup.GetString("", 486049666)), string.Intern(StringLookup.GetString("", 956346386)), string.Intern(StringLookup.GetString("", 947385263)), string.Intern(StringLookup.GetString("", 964744938)), string.Intern(StringLookup.GetString("", 836228089)), string.Intern(StringLookup.GetString("", 924637660))};

		/// <summary>
		/// Holds 3 entries.
		/// </summary>
		private string[] HeaderNames = new string[]
		{ string.Intern(StringLookup.GetString("", 629720817)), string.Intern(StringLookup.GetString("", 518630931)), string.Intern(StringLookup.GetString("", 1776608270))};

		/// <summary>
		/// The constructor does not assign this public field, so it stays null until something
		/// outside sets it.
		/// </summary>
		public ActFramework Framework;
		public System.Windows.Forms.Button ExportButton;
		private System.Windows.Forms.Label StatusLabel;
		private System.Windows.Forms.Label ResultLabel;
		/// <summary>
		/// pxSettings and callerInfo are created as the form is initialized, so unlike contact or
		/// company they are never null after construction.
		/// </summary>
		private ContactState pxSettings = new ContactState();
		private ContactRecord callerInfo = new ContactRecord();
		/// <summary>
		/// Starts null and nothing in the constructor assigns it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ActApplication application;

		/// <summary>
		/// The app argument is stored as given, with no null check.
		/// </summary>
		public ActSyncForm(ActApplication app)
		{
			// This runs first so the controls exist before the rest of the setup. The flag and
			// settings assignments that follow do not touch the controls.
			InitializeComponent();
			pxSettings.IsEnabled = true;
			isLinking = false;
			activitiesSuppressed = false;
			application = app;
		}
	}
}
