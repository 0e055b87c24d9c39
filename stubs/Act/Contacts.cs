// Stand-in for the host CRM's API: contacts, their field table and company links, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Database;
using Act.Framework.MutableEntities;

namespace Act.Framework.Contacts
{
    public class Contact : MutableEntity
    {
        public static class ColumnNames
        {
            public const string FullName = "FULLNAME";
            public const string Company = "COMPANYNAME";
            public const string LastName = "LASTNAME";
            public const string Email = "PERSONAL_EMAIL";
            public const string WorkEmail = "BUSINESS_EMAIL";
            public const string HomePhone = "HOME_PHONE";
            public const string WorkPhone = "BUSINESS_PHONE";
            public const string HomeZip = "HOME_POSTALCODE";
            public const string WorkZip = "BUSINESS_POSTALCODE";
        }

        internal Company linkedCompany;

        internal Contact(ActFramework framework) : base(framework) { }

        public string FullName
        {
            get { return (string)Get(ColumnNames.FullName); }
            set { Set(ColumnNames.FullName, value); }
        }

        public string Company
        {
            get { return (string)Get(ColumnNames.Company); }
            set { Set(ColumnNames.Company, value); }
        }

        public Guid CompanyID { get { return linkedCompany == null ? Guid.Empty : linkedCompany.ID; } }

        public override void Update()
        {
            if (!framework.Contacts.stored.Contains(this)) framework.Contacts.stored.Add(this);
        }
    }

    public class ContactList : List<Contact>
    {
        public ContactList() { }
        public ContactList(IEnumerable<Contact> contacts) : base(contacts) { }
    }

    public class ContactFieldDescriptor : DBFieldDescriptor
    {
        public ContactFieldDescriptor(string tableName, string columnName, string displayName, FieldDataType type)
            : base(tableName, columnName, displayName, type) { }
    }

    public class ContactManager
    {
        private const string Table = "TBL_CONTACT";
        private static readonly ContactFieldDescriptor[] fieldTable =
        {
            new ContactFieldDescriptor(Table, Contact.ColumnNames.FullName, "Contact", FieldDataType.Character),
            new ContactFieldDescriptor(Table, Contact.ColumnNames.WorkPhone, "Phone", FieldDataType.PhoneNumberOrNull),
            new ContactFieldDescriptor(Table, "CUST_ContactsRegion", "Region", FieldDataType.Character),
            new ContactFieldDescriptor(Table, "CUST_ContactsBirthday", "Birthday", FieldDataType.Date),
            new ContactFieldDescriptor(Table, "CUST_ContactsMember", "Member", FieldDataType.ACTBoolean),
            new ContactFieldDescriptor(Table, "CUST_ContactsBudget", "Budget", FieldDataType.Money),
            new ContactFieldDescriptor(Table, "CUST_ContactsPager", "Pager 2", FieldDataType.PhoneNumberOrNull),
            new ContactFieldDescriptor(Table, "CUST_ContactsDoNotCall", "Do not call", FieldDataType.YesNoCheck),
            new ContactFieldDescriptor(Table, "CUST_ContactsHistoryNote", "History note", FieldDataType.MemoNote),
        };

        private readonly ActFramework framework;
        internal readonly ContactList stored = new ContactList();

        internal ContactManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public Contact CreateContact()
        {
            return new Contact(framework);
        }

        public ContactFieldDescriptor[] GetContactFieldDescriptors()
        {
            return (ContactFieldDescriptor[])fieldTable.Clone();
        }

        // A field of the table by its column or table.column name; any other name is a character field.
        public MutableEntityFieldDescriptor GetContactFieldDescriptor(string name, bool isRealName)
        {
            return fieldTable.FirstOrDefault(d => string.Equals(d.ColumnName, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(d.TableName + "." + d.ColumnName, name, StringComparison.OrdinalIgnoreCase))
                ?? new ContactFieldDescriptor(Table, name, name, FieldDataType.Character);
        }

        public ContactList GetContactAsContactList(Contact contact)
        {
            return new ContactList { contact };
        }

        public Company GetLinkedCompany(Contact contact)
        {
            return contact.linkedCompany;
        }

        public void SetCompanyLink(Contact contact, Company company)
        {
            contact.linkedCompany = company;
        }

        public void DeleteCompanyLink(Contact contact)
        {
            contact.linkedCompany = null;
        }
    }
}
