// Stand-in for the host CRM's API: activity types, priorities and activities, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Contacts;

namespace Act.Framework.Activities
{
    public class ActivityType
    {
        public ActivityType(int activityTypeId, string name, bool isActive)
        {
            ActivityTypeId = activityTypeId;
            Name = name;
            IsActive = isActive;
        }

        public int ActivityTypeId { get; private set; }
        public string Name { get; private set; }
        public bool IsActive { get; private set; }
    }

    public class ActivityPriority
    {
        internal ActivityPriority(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public bool IsActive { get { return true; } }
    }

    public class Activity
    {
        internal Activity()
        {
            ActivityId = Guid.NewGuid();
            ActivityContacts = new ContactList();
        }

        public Guid ActivityId { get; private set; }
        public ActivityType Type { get; set; }
        public string Regarding { get; set; }
        public bool IsTimeless { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Location { get; set; }
        public ActivityPriority Priority { get; set; }
        public bool IsAlarmed { get; set; }
        public int LeadMinutes { get; set; }
        public ContactList ActivityContacts { get; private set; }
    }

    public class ActivityTemplate : Activity
    {
        private readonly ActFramework framework;

        internal ActivityTemplate(ActFramework framework, ActivityType type)
        {
            this.framework = framework;
            Type = type;
        }

        public void Update()
        {
            if (!framework.Activities.stored.Contains(this)) framework.Activities.stored.Add(this);
        }
    }

    public class ActivityList : List<Activity>
    {
        public ActivityList(IEnumerable<Activity> activities) : base(activities) { }
    }

    public class ActivityManager
    {
        private readonly ActFramework framework;
        private readonly ActivityType[] types =
        {
            new ActivityType(1, "Call", true), new ActivityType(2, "Meeting", true),
            new ActivityType(3, "To-do", true), new ActivityType(4, "Personal Activity", false),
        };
        private readonly ActivityPriority[] priorities =
        {
            new ActivityPriority(0, "Low"), new ActivityPriority(1, "Medium"), new ActivityPriority(2, "High"),
        };
        internal readonly List<Activity> stored = new List<Activity>();

        internal ActivityManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public ActivityType[] GetActivityTypes(bool includeInactive)
        {
            return types.Where(t => includeInactive || t.IsActive).ToArray();
        }

        public ActivityType GetActivityType(string name)
        {
            return types.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public ActivityType GetDefaultActivityType()
        {
            return types[0];
        }

        public ActivityPriority[] GetActivityPriorities(bool activeOnly)
        {
            return (ActivityPriority[])priorities.Clone();
        }

        public ActivityPriority GetActivityPriority(string name)
        {
            return priorities.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public ActivityPriority GetDefaultPriority()
        {
            return priorities[1];
        }

        public ActivityTemplate CreateActivity(ActivityType type)
        {
            return new ActivityTemplate(framework, type);
        }

        public ActivityList GetActivityInstancesByActivityId(Guid[] activityIds)
        {
            return new ActivityList(stored.Where(a => activityIds.Contains(a.ActivityId)));
        }
    }
}
