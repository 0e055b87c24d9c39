using System.ComponentModel;
using System.Windows.Forms;
using Act.UI;
using Act.UI.Contacts.Views;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Notes;
using Act.Shared;

namespace VelviBex
{
	public partial class ActSyncForm : System.Windows.Forms.Form
	{
		public const string AppNameKey = "AppName";
		public const string TitleSuffix = " Contact Linker";

		private LogWriter log;
		private string activityDataPath;
		private Contact contact;
		private Company company;
		private Note currentNote;
		private bool isLinking;
		private bool activitiesSuppressed;
		private bool isEditingActivity;
		private GroupContactManager contactGroupAdder;
		private ActLookupService lookupProvider;
		private ColumnNameMap contactFieldMap;
		private CapabilityNameMap activityFieldMap;
		private ExportPhase pendingPhase;
		private ActivityImporter activityReader;

		private string[] commonDetailFields = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 892975382)), string.Intern(StringLookup.cc381ffa3ede662f("", 1791934546)), string.Intern(StringLookup.cc381ffa3ede662f("", 1114096015)), string.Intern(StringLookup.cc381ffa3ede662f("", 1111881397)), string.Intern(StringLookup.cc381ffa3ede662f("", 1649551370)), string.Intern(StringLookup.cc381ffa3ede662f("", 18676106)), string.Intern(StringLookup.cc381ffa3ede662f("", 1210347966)), string.Intern(StringLookup.cc381ffa3ede662f("", 1984548274))};

		private string[] contactEmailFields = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 140476583)), string.Intern(StringLookup.cc381ffa3ede662f("", 1391559063))};

		private string[] bizDetailFields = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 1507151615)), string.Intern(StringLookup.cc381ffa3ede662f("", 2045883922)), string.Intern(StringLookup.cc381ffa3ede662f("", 1175324572)), string.Intern(StringLookup.cc381ffa3ede662f("", 1339740850)), string.Intern(StringLookup.cc381ffa3ede662f("", 1679519675)), string.Intern(StringLookup.cc381ffa3ede662f("", 1459201368)), string.Intern(StringLookup.cc381ffa3ede662f("", 61782988)), string.Intern(StringLookup.cc381ffa3ede662f("", 2036647237)), string.Intern(StringLookup.cc381ffa3ede662f("", 525091391)), string.Intern(StringLookup.cc381ffa3ede662f("", 1951312518)), string.Intern(StringLookup.cc381ffa3ede662f("", 2004406552)), string.Intern(StringLookup.cc381ffa3ede662f("", 1935126774)), string.Intern(StringLookup.cc381ffa3ede662f("", 906977888)), string.Intern(StringLookup.cc381ffa3ede662f("", 1053810078)), string.Intern(StringLookup.cc381ffa3ede662f("", 632964624))};

		private string[] contactHomeFields = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 1778595134)), string.Intern(StringLookup.cc381ffa3ede662f("", 517489481)), string.Intern(StringLookup.cc381ffa3ede662f("", 1928475308)), string.Intern(StringLookup.cc381ffa3ede662f("", 1347504211)), string.Intern(StringLookup.cc381ffa3ede662f("", 1460730422)), string.Intern(StringLookup.cc381ffa3ede662f("", 1918409489)), string.Intern(StringLookup.cc381ffa3ede662f("", 652315591)), string.Intern(StringLookup.cc381ffa3ede662f("", 213099075)), string.Intern(StringLookup.cc381ffa3ede662f("", 2064961491)), string.Intern(StringLookup.cc381ffa3ede662f("", 857753848)), string.Intern(StringLookup.cc381ffa3ede662f("", 1668372950)), string.Intern(StringLookup.cc381ffa3ede662f("", 80155272)), string.Intern(StringLookup.cc381ffa3ede662f("", 726796762)), string.Intern(StringLookup.cc381ffa3ede662f("", 1228151716))};

		private string[] companyFieldNames = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 880049435)), string.Intern(StringLookup.cc381ffa3ede662f("", 1734226189)), string.Intern(StringLookup.cc381ffa3ede662f("", 1633537228)), string.Intern(StringLookup.cc381ffa3ede662f("", 1016658410)), string.Intern(StringLookup.cc381ffa3ede662f("", 1834681875)), string.Intern(StringLookup.cc381ffa3ede662f("", 567760412)), string.Intern(StringLookup.cc381ffa3ede662f("", 1824101885)), string.Intern(StringLookup.cc381ffa3ede662f("", 831209871)), string.Intern(StringLookup.cc381ffa3ede662f("", 1700228190)), string.Intern(StringLookup.cc381ffa3ede662f("", 1092247219)), string.Intern(StringLookup.cc381ffa3ede662f("", 422866551)), string.Intern(StringLookup.cc381ffa3ede662f("", 831009605))};

		private string[] companyBusinessFields = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 1399778558)), string.Intern(StringLookup.cc381ffa3ede662f("", 1023190968)), string.Intern(StringLookup.cc381ffa3ede662f("", 335913829)), string.Intern(StringLookup.cc381ffa3ede662f("", 1267526431)), string.Intern(StringLookup.cc381ffa3ede662f("", 1105332255)), string.Intern(StringLookup.cc381ffa3ede662f("", 884956658)), string.Intern(StringLookup.cc381ffa3ede662f("", 60285937)), };

		private string[] companyBusinessFieldsAlt = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 478916773)), string.Intern(StringLookup.cc381ffa3ede662f("", 2018439883)), string.Intern(StringLookup.cc381ffa3ede662f("", 1648670272)), string.Intern(StringLookup.cc381ffa3ede662f("", 1429356305)), string.Intern(StringLookup.cc381ffa3ede662f("", 637044063)), string.Intern(StringLookup.cc381ffa3ede662f("", 827229808)), string.Intern(StringLookup.cc381ffa3ede662f("", 1620633221))};

		private string[] ExportNames = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 854836024)), string.Intern(StringLookup.cc381ffa3ede662f("", 1832784847)), string.Intern(StringLookup.cc381ffa3ede662f("", 1257846728)), string.Intern(StringLookup.cc381ffa3ede662f("", 481987002)), string.Intern(StringLookup.cc381ffa3ede662f("", 11146725)), string.Intern(StringLookup.cc381ffa3ede662f("", 1379046096)), string.Intern(StringLookup.cc381ffa3ede662f("", 1482469873)), string.Intern(StringLookup.cc381ffa3ede662f("", 808495521)), string.Intern(StringLookup.cc381ffa3ede662f("", 1792525604)), string.Intern(StringLookup.cc381ffa3ede662f("", 217086329)), string.Intern(StringLookup.cc381ffa3ede662f("", 370869324)), string.Intern(StringLookup.cc381ffa3ede662f("", 918468364)), string.Intern(StringLookup.cc381ffa3ede662f("", 1219779660)), string.Intern(StringLookup.cc381ffa3ede662f("", 486049666)), string.Intern(StringLookup.cc381ffa3ede662f("", 956346386)), string.Intern(StringLookup.cc381ffa3ede662f("", 947385263)), string.Intern(StringLookup.cc381ffa3ede662f("", 964744938)), string.Intern(StringLookup.cc381ffa3ede662f("", 836228089)), string.Intern(StringLookup.cc381ffa3ede662f("", 924637660))};

		private string[] HeaderNames = new string[]
		{ string.Intern(StringLookup.cc381ffa3ede662f("", 629720817)), string.Intern(StringLookup.cc381ffa3ede662f("", 518630931)), string.Intern(StringLookup.cc381ffa3ede662f("", 1776608270))};

		public ActFramework Framework;
		public System.Windows.Forms.Button ExportButton;
		private System.Windows.Forms.Label StatusLabel;
		private System.Windows.Forms.Label ResultLabel;
		private ContactState pxSettings = new ContactState();
		private ContactRecord callerInfo = new ContactRecord();
		private System.ComponentModel.Container components = null;
		private ActApplication application;

		public ActSyncForm(ActApplication APP)
		{
			InitializeComponent();
			pxSettings.IsEnabled = true;
			isLinking = false;
			activitiesSuppressed = false;
			application = APP;
		}
	}
}
