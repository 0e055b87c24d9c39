// Stand-in for the host CRM's API: entities as bags of named fields and their field descriptors.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.Database;

namespace Act.Framework.Database
{
    public enum FieldDataType
    {
        Character, Boolean, BusinessAddressCollection, Date, DateOrNull, DateTime, DateTimeOrNull,
        ACTBoolean, Money, MoneyFloat, MutableEntitySequenceInt32, PhoneNumberOrNull, YesNoCheck, MemoNote
    }
}

namespace Act.Framework.MutableEntities
{
    public abstract class MutableEntity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal readonly ActFramework framework;

        protected MutableEntity(ActFramework framework)
        {
            this.framework = framework;
            ID = Guid.NewGuid();
        }

        public Guid ID { get; private set; }

        public EntityFields Fields { get { return new EntityFields(this); } }

        internal IDictionary<string, object> Values { get { return values; } }

        internal object Get(string name)
        {
            object value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        internal void Set(string name, object value)
        {
            values[name] = value;
        }

        public abstract void Update();
    }

    public class EntityFields
    {
        private readonly MutableEntity entity;

        internal EntityFields(MutableEntity entity)
        {
            this.entity = entity;
        }

        public object this[string name, bool isRealName]
        {
            get { return entity.Get(name); }
            set { entity.Set(name, value); }
        }
    }

    public class MutableEntityFieldDescriptor : PropertyDescriptor
    {
        private readonly string displayName;

        public MutableEntityFieldDescriptor(string name, string displayName, FieldDataType type)
            : base(name, null)
        {
            this.displayName = displayName;
            ACTFieldType = type;
        }

        public FieldDataType ACTFieldType { get; private set; }
        public override string DisplayName { get { return displayName; } }
        public override Type ComponentType { get { return typeof(MutableEntity); } }
        public override bool IsReadOnly { get { return false; } }
        public override Type PropertyType { get { return typeof(object); } }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }

        public override object GetValue(object component)
        {
            return ((MutableEntity)component).Get(Name);
        }

        public override void SetValue(object component, object value)
        {
            ((MutableEntity)component).Set(Name, value);
        }
    }
}

namespace Act.Framework.ComponentModel
{
    public class DBFieldDescriptor : Act.Framework.MutableEntities.MutableEntityFieldDescriptor
    {
        public DBFieldDescriptor(string tableName, string columnName, string displayName, FieldDataType type)
            : base(columnName, displayName, type)
        {
            TableName = tableName;
            ColumnName = columnName;
        }

        public string TableName { get; private set; }
        public string ColumnName { get; private set; }
    }
}
