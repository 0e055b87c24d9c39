// Stand-in for the host CRM's API: groups, notes, histories and attachments, kept in memory.
using System;
using System.Collections.Generic;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.SupplementalFiles;

namespace Act.Framework.Groups
{
    public class Group
    {
        private readonly ActFramework framework;
        internal readonly ContactList members = new ContactList();

        internal Group(ActFramework framework)
        {
            this.framework = framework;
        }

        public string Name { get; set; }

        public void AppendStaticContacts(ContactList contacts)
        {
            foreach (Contact contact in contacts)
                if (!members.Contains(contact)) members.Add(contact);
        }

        public ContactList GetContacts(Act.Shared.Collections.SortCriteria[] sort)
        {
            return new ContactList(members);
        }

        public void Update()
        {
            if (!framework.Groups.stored.Contains(this)) framework.Groups.stored.Add(this);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class GroupList : List<Group>
    {
        public GroupList(IEnumerable<Group> groups) : base(groups) { }
    }

    public class GroupManager
    {
        private readonly ActFramework framework;
        internal readonly List<Group> stored = new List<Group>();

        internal GroupManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public GroupList GetGroups(Act.Shared.Collections.SortCriteria[] sort)
        {
            return new GroupList(stored);
        }

        public Group CreateGroup()
        {
            return new Group(framework);
        }
    }
}

namespace Act.Framework.Notes
{
    public enum SystemNoteType { All }

    public class NoteType
    {
        public NoteType(SystemNoteType type) { }
    }

    public class Note
    {
        private readonly ActFramework framework;

        internal Note(ActFramework framework, string text, Contact contact)
        {
            this.framework = framework;
            Text = text;
            Contact = contact;
        }

        internal string Text { get; private set; }
        internal Contact Contact { get; private set; }

        public void Update()
        {
            if (!framework.Notes.stored.Contains(this)) framework.Notes.stored.Add(this);
        }
    }

    public class NoteManager
    {
        private readonly ActFramework framework;
        internal readonly List<Note> stored = new List<Note>();

        internal NoteManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public Note CreateNote(NoteType type, string text, DateTime date, bool isPrivate, Contact contact)
        {
            return new Note(framework, text, contact);
        }
    }
}

namespace Act.Framework.SupplementalFiles
{
    public enum AttachmentMate { Contact }

    public class Attachment
    {
        internal Attachment(string displayName)
        {
            DisplayName = displayName;
        }

        internal string DisplayName { get; private set; }
    }

    public class SupplementalFileManager
    {
        internal readonly List<Attachment> stored = new List<Attachment>();

        public Attachment CreateAttachment(AttachmentMate mate, string filePath, string displayName, bool copyFile)
        {
            Attachment attachment = new Attachment(displayName);
            stored.Add(attachment);
            return attachment;
        }
    }
}

namespace Act.Framework.Histories
{
    public enum SystemHistoryType { AllHistories }

    public class HistoryType
    {
        public HistoryType(SystemHistoryType type)
        {
            Name = type.ToString();
        }

        internal HistoryType(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
    }

    public class History
    {
        private readonly ActFramework framework;

        internal History(ActFramework framework, ContactList contacts, HistoryType type,
            string regarding, string details, Attachment attachment)
        {
            this.framework = framework;
            Contacts = contacts;
            Type = type;
            Regarding = regarding;
            Details = details;
            Attachment = attachment;
        }

        internal ContactList Contacts { get; private set; }
        internal HistoryType Type { get; private set; }
        internal string Regarding { get; private set; }
        internal string Details { get; private set; }
        internal Attachment Attachment { get; private set; }

        public void Update()
        {
            if (!framework.Histories.stored.Contains(this)) framework.Histories.stored.Add(this);
        }
    }

    public class HistoryManager
    {
        private static readonly HistoryType[] types = { new HistoryType("Phone Call") };
        private readonly ActFramework framework;
        internal readonly List<History> stored = new List<History>();

        internal HistoryManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public HistoryType GetHistoryType(string name)
        {
            return Array.Find(types, t => t.Name == name);
        }

        public History CreateHistory(Contact contact, Guid activityId, HistoryType type, bool isPrivate,
            DateTime start, DateTime end, string regarding, string details)
        {
            return new History(framework, new ContactList { contact }, type, regarding, details, null);
        }

        // A history made for a contact list is stored at once.
        public History CreateHistory(ContactList contacts, Guid activityId, HistoryType type, bool isPrivate,
            DateTime start, DateTime end, string regarding, string details, Attachment attachment)
        {
            History history = new History(framework, contacts, type, regarding, details, attachment);
            history.Update();
            return history;
        }
    }
}
