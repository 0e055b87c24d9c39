// Stand-in for the host CRM's API: the application window, its views and the plug-in interface.
// The UI calls are recorded so that they can be printed.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.UI.ContactViews;

namespace Act.UI
{
    public interface IPlugin
    {
        void OnLoad(ActApplication app);
        void OnUnloading();
    }

    public class ActApplication
    {
        internal readonly List<string> calls = new List<string>();

        public ActApplication()
        {
            ActFramework = new ActFramework();
            ProductVersion = "1.0";
            CurrentViewName = "ContactDetailView";
            UIContactManager = new UIContactManager(this);
            UIActivityManager = new UIActivityManager(this);
        }

        public ActFramework ActFramework { get; private set; }
        public string ProductVersion { get; private set; }
        public string CurrentViewName { get; set; }
        public UIContactManager UIContactManager { get; private set; }
        public UIActivityManager UIActivityManager { get; private set; }
        internal Contact ShownContact { get; set; }

        public object CurrentView { get { return new ContactDetailView(ShownContact); } }

        public void Refresh() { calls.Add("Refresh"); }
        public void RefreshLoadedViews() { calls.Add("RefreshLoadedViews"); }
        public void RefreshView(string viewName) { calls.Add("RefreshView " + viewName); }
        public void BringToFront() { calls.Add("BringToFront"); }

        // Prints what the host holds and the UI calls it was asked for.
        public void Print(TextWriter output)
        {
            ActFramework fw = ActFramework;
            output.WriteLine("contacts:");
            foreach (Contact c in fw.Contacts.stored)
            {
                var link = fw.Contacts.GetLinkedCompany(c);
                output.WriteLine("  " + c.FullName + (link == null ? "" : " -> company " + link.Name));
                foreach (var field in c.Values.OrderBy(v => v.Key))
                    output.WriteLine("    " + field.Key + " = " + field.Value);
            }
            output.WriteLine("companies:");
            foreach (var co in fw.Companies.stored)
            {
                output.WriteLine("  " + co.Name);
                foreach (var field in co.Values.OrderBy(v => v.Key))
                    output.WriteLine("    " + field.Key + " = " + field.Value);
            }
            output.WriteLine("groups:");
            foreach (var g in fw.Groups.stored)
                output.WriteLine("  " + g.Name + ": " + string.Join(", ", g.members.Select(m => m.FullName)));
            output.WriteLine("notes:");
            foreach (var n in fw.Notes.stored)
                output.WriteLine("  " + (n.Contact == null ? "" : n.Contact.FullName) + ": " + n.Text);
            output.WriteLine("histories:");
            foreach (var h in fw.Histories.stored)
                output.WriteLine("  " + string.Join(", ", h.Contacts.Select(c => c == null ? "" : c.FullName)) + ": "
                    + (h.Type == null ? "" : h.Type.Name) + " | " + h.Regarding
                    + (h.Attachment == null ? "" : " | attachment " + h.Attachment.DisplayName)
                    + " | " + (h.Details ?? "").Replace("\n", " / "));
            output.WriteLine("activities:");
            foreach (Activity a in fw.Activities.stored)
                output.WriteLine("  " + a.Type.Name + " " + a.StartTime.ToString("yyyy-MM-dd HH:mm") + " "
                    + (a.IsTimeless ? "timeless " : "") + (a.Priority == null ? "" : a.Priority.Name) + " "
                    + a.Regarding + (a.IsAlarmed ? " alarm " + a.LeadMinutes + " min" : "")
                    + " with " + string.Join(", ", a.ActivityContacts.Select(c => c == null ? "" : c.FullName)));
            output.WriteLine("ui calls: " + string.Join(", ", calls));
        }
    }

    public class UIContactManager
    {
        private readonly ActApplication app;

        internal UIContactManager(ActApplication app)
        {
            this.app = app;
        }

        public void ShowContact(Contact contact)
        {
            app.ShownContact = contact;
            app.calls.Add("ShowContact " + contact.FullName);
        }
    }

    public class UIActivityManager
    {
        private readonly ActApplication app;

        internal UIActivityManager(ActApplication app)
        {
            this.app = app;
        }

        public void EditActivity(Activity activity, bool modal)
        {
            app.calls.Add("EditActivity " + activity.Regarding);
        }

        public void ScheduleNewActivity(ActivityType type)
        {
            app.calls.Add("ScheduleNewActivity " + type.Name);
        }
    }
}

namespace Act.UI.ContactViews
{
    public class ContactDetailView
    {
        private readonly Contact selected;

        internal ContactDetailView(Contact selected)
        {
            this.selected = selected;
        }

        public ContactList GetSelectedContacts()
        {
            return selected == null ? new ContactList() : new ContactList { selected };
        }
    }
}
