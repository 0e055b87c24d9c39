// Stand-in for the host CRM's API: the framework that holds the in-memory database.
using System.Collections.Generic;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Notes;
using Act.Framework.Phones;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;

namespace Act.Framework
{
    public class ActFramework
    {
        public ActFramework()
        {
            Contacts = new ContactManager(this);
            Companies = new CompanyManager(this);
            Lookups = new LookupManager(this);
            Groups = new GroupManager(this);
            Notes = new NoteManager(this);
            Histories = new HistoryManager(this);
            Activities = new ActivityManager(this);
            SupplementalFileManager = new SupplementalFileManager();
            PhoneManager = new PhoneManager(this);
            Preferences = new Preferences();
        }

        public bool IsLoggedOn { get; private set; }
        public ContactManager Contacts { get; private set; }
        public CompanyManager Companies { get; private set; }
        public LookupManager Lookups { get; private set; }
        public GroupManager Groups { get; private set; }
        public NoteManager Notes { get; private set; }
        public HistoryManager Histories { get; private set; }
        public ActivityManager Activities { get; private set; }
        public SupplementalFileManager SupplementalFileManager { get; private set; }
        public PhoneManager PhoneManager { get; private set; }
        public Preferences Preferences { get; private set; }

        // Sign-in is not rebuilt: any user is let in.
        public void LogOn(string userName, string password)
        {
            IsLoggedOn = true;
        }

        public MutableEntityFieldDescriptor GetFieldDescriptor(string name, bool isRealName)
        {
            return new MutableEntityFieldDescriptor(name, name, FieldDataType.Character);
        }
    }
}

namespace Act.Framework.Users
{
    public class Preferences
    {
        internal Preferences()
        {
            UserPreferences = new UserPreferences();
        }

        public UserPreferences UserPreferences { get; private set; }
    }

    public class UserPreferences
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>
        {
            { "Contacts.DetailPane.Grouping", "Grouped" },
        };

        public string GetStringValue(string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : "";
        }
    }
}
