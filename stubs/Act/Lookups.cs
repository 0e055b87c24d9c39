// Stand-in for the host CRM's API: lookups that filter the stored contacts and companies.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Shared.Collections
{
    public class SortCriteria { }
}

namespace Act.Framework.Lookups
{
    public enum OperatorEnum { EqualTo, BeginsWith }

    public enum LogicalOperator { And, Or }

    public class CriteriaColumn
    {
        internal CriteriaColumn(string table, string column)
        {
            Table = table;
            Column = column;
        }

        internal string Table { get; private set; }
        internal string Column { get; private set; }
    }

    public class Criteria
    {
        public LogicalOperator LogicalOperator { get; set; }
        public CriteriaColumn CriteriaColumn { get; set; }
        public OperatorEnum Operator { get; set; }
        public object Value { get; set; }

        internal bool Matches(object fieldValue)
        {
            string actual = Convert.ToString(fieldValue) ?? "";
            string wanted = Convert.ToString(Value) ?? "";
            return Operator == OperatorEnum.BeginsWith
                ? actual.StartsWith(wanted, StringComparison.OrdinalIgnoreCase)
                : string.Equals(actual, wanted, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class ContactLookup
    {
        private readonly ContactList contacts;

        internal ContactLookup(ContactList contacts)
        {
            this.contacts = contacts;
        }

        public ContactList GetContacts(SortCriteria[] sort)
        {
            return contacts;
        }
    }

    public class CompanyLookup
    {
        private readonly CompanyList companies;

        internal CompanyLookup(CompanyList companies)
        {
            this.companies = companies;
        }

        public CompanyList GetCompanies(SortCriteria[] sort)
        {
            return companies;
        }
    }

    public class LookupManager
    {
        private readonly ActFramework framework;

        internal LookupManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public CriteriaColumn GetCriteriaColumn(string table, string column, bool isRealName)
        {
            return new CriteriaColumn(table, column);
        }

        // A contact lookup on a Company column looks at the contact's company.
        public ContactLookup LookupContactsReplace(Criteria[] criteria, bool replace, bool includePrivate)
        {
            return new ContactLookup(new ContactList(framework.Contacts.stored.Where(c => Matches(criteria,
                column => column.Table == "Company" ? c.Company : c.Fields[column.Column, true]))));
        }

        public CompanyLookup LookupCompaniesReplace(Criteria[] criteria)
        {
            return new CompanyLookup(new CompanyList(framework.Companies.stored.Where(c => Matches(criteria,
                column => c.Fields[column.Column, true]))));
        }

        // Each criterion's LogicalOperator joins it to the next one, left to right.
        private static bool Matches(Criteria[] criteria, Func<CriteriaColumn, object> valueOf)
        {
            bool result = criteria[0].Matches(valueOf(criteria[0].CriteriaColumn));
            for (int i = 1; i < criteria.Length; i++)
            {
                bool next = criteria[i].Matches(valueOf(criteria[i].CriteriaColumn));
                result = criteria[i - 1].LogicalOperator == LogicalOperator.And ? result && next : result || next;
            }
            return result;
        }
    }
}
