// Stand-in for the host CRM's API: companies, kept in memory.
using System.Collections.Generic;
using Act.Framework.ComponentModel;
using Act.Framework.Database;
using Act.Framework.MutableEntities;

namespace Act.Framework.Companies
{
    public class Company : MutableEntity
    {
        public static class ColumnNames
        {
            public const string CompanyName = "NAME";
            public const string Division = "DIVISION";
            public const string CompanyPhone = "PHONE";
            public const string City = "CITY";
            public const string Zip = "POSTALCODE";
        }

        internal Company(ActFramework framework) : base(framework) { }

        public string Name
        {
            get { return (string)Get(ColumnNames.CompanyName); }
            set { Set(ColumnNames.CompanyName, value); }
        }

        public override void Update()
        {
            if (!framework.Companies.stored.Contains(this)) framework.Companies.stored.Add(this);
        }
    }

    public class CompanyList : List<Company>
    {
        public CompanyList(IEnumerable<Company> companies) : base(companies) { }
    }

    public class CompanyManager
    {
        private readonly ActFramework framework;
        internal readonly List<Company> stored = new List<Company>();

        internal CompanyManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public Company CreateCompany()
        {
            return new Company(framework);
        }

        public MutableEntityFieldDescriptor GetCompanyFieldDescriptor(string name, bool isRealName)
        {
            return new DBFieldDescriptor("TBL_COMPANY", name, name, FieldDataType.Character);
        }
    }
}
