/*
 * Mirrors the framework's activity priorities into a RegistryStore, one delimited string per
 * priority index. GetAllPriorities writes a fresh "id, FieldSeparator, name, StateSeparator, flag"
 * string for an empty slot and passes any stored string to ActivityPriorityUpdate to merge. It
 * then records the default priority name, the count and an import marker. Framework must be
 * assigned before either public method runs.
 */
using System;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Activities;

namespace VelviBex
{

    public class ActivityPriorityTracker
    {
        /// <summary>
        /// Must be set by the caller; while null, GetAllPriorities throws inside its try and
        /// returns false.
        /// </summary>
        public ActFramework Framework;
        public string FieldSeparator;
        public string StateSeparator;

        /// <summary>
        /// The two markers split each stored string; the parsing in ActivityPriorityUpdate depends
        /// on these exact values.
        /// </summary>
        public ActivityPriorityTracker()
        {
            FieldSeparator = String.Intern("~~nAme~~");
            StateSeparator = String.Intern("~~isAct~~");
        }


        /// <summary>
        /// Returns false on any exception, which can leave earlier slots already rewritten.
        /// </summary>
        public bool GetAllPriorities()
        {
            int id, activeFlag;
            string key, origStr, name, strFinal;
            RegistryStore store;
            ActivityPriority[] priorities;

            try
            {
                id = -1;
                activeFlag = 0;
                key = null;
                origStr = null;
                name = null;
                strFinal = null;
                store = new RegistryStore();
                priorities = Framework.Activities.GetActivityPriorities(false);

                for (int i = 0; i < priorities.Length; i++)
                {
                    // Slots are keyed by array position, not by priority Id, so reordering
                    // priorities changes which stored string each one is merged with.
                    key = String.Intern("Priority" + "PXACT");
                    key += i.ToString();
                    name = priorities[i].Name;
                    id = priorities[i].Id;
                    if (priorities[i].IsActive)
                    {
                        activeFlag = 1;
                    }
                    else
                    {
                        activeFlag = 0;
                    }

                    origStr = Convert.ToString(store.Read(key));

                    // An empty read means the slot was never written, so a new string is built
                    // from the current Id, name and active state.
                    if (origStr.Equals("") || origStr == null)
                    {
                        strFinal = id + FieldSeparator + name + StateSeparator + activeFlag;
                    }
                    else
                    {
                        strFinal = ActivityPriorityUpdate(priorities[i], origStr);

                    }
                    store.Write(key, strFinal);
                }

                ActivityPriority defaultPriority = Framework.Activities.GetDefaultPriority();
                store.Write(String.Intern("pxactDef-xactivity"), defaultPriority.Name);
                store.Write(String.Intern("NumPrioritiesPXAct"), priorities.Length);
                store.Write(String.Intern("LastPriorityImported"), 1);

                return true;
            }
            catch
            {
                return false;
            }

        }



        /// <summary>
        /// Returns the stored string with its active flag replaced by the current one, or null when
        /// it cannot be parsed.
        /// </summary>
        private string ActivityPriorityUpdate(ActivityPriority actpri, string Orig)
        {
            try
            {
                int id = -1, activeFlag = 0;
                string strID = null, origActiveStr = null, name;

                string origStr = Orig;
                if (origStr == null)
                {
                    return null;
                }
                if (actpri.IsActive) // active
                {
                    activeFlag = 1;
                }
                else
                {
                    activeFlag = 0;
                }
                name = actpri.Name;

                // Current-format path: the text between the last FieldSeparator and the last
                // StateSeparator is the stored name. If it equals the current name, only the flag
                // changes, e.g. "7~~nAme~~High~~isAct~~1" with High inactive gives
                // "7~~nAme~~High~~isAct~~0".
                id = origStr.LastIndexOf(StateSeparator);

                if (id > 0) // is format is current, last string after last delim is data to compare
                {
                    origStr = origStr.Substring(0, id);
                    id = origStr.LastIndexOf(FieldSeparator);
                    if (id > 0)
                    {
                        origActiveStr = origStr.Substring(id + FieldSeparator.Length);
                        if (origActiveStr.CompareTo(name) == 0)
                        {
                            strID = origStr + StateSeparator + Convert.ToString(activeFlag);
                            return strID;
                        } // if name
                    } // if id
                } // if id


                // Renamed or older strings restart from the full original.
                origStr = Orig;
                id = origStr.IndexOf(FieldSeparator);


                if (id > 0) // update a v2.0 priority
                {

                    // Throws, and so yields null, when the leading Id is not an integer; the
                    // stored Id is kept rather than actpri.Id.
                    System.Convert.ToInt32(origStr.Substring(0, id));
                    strID = origStr.Substring(0, id);
                    strID += FieldSeparator;
                    origStr = origStr.Substring(id + FieldSeparator.Length);

                    id = origStr.IndexOf(FieldSeparator);
                    // For a three-field string, the oldest name is dropped:
                    // "7~~nAme~~A~~nAme~~B~~isAct~~1" renamed to C gives
                    // "7~~nAme~~B~~nAme~~C~~isAct~~1".
                    if (id > 0) // hmm, updating an r5 string, risky business for updated
                    {
                        origStr = origStr.Substring(id + FieldSeparator.Length); //wipe it out
                    }
                    // Without a StateSeparator, the result is only the Id plus FieldSeparator.
                    id = origStr.IndexOf(StateSeparator);
                    if (id > 0)
                    {
                        origActiveStr = origStr.Substring(0, id);
                        strID = strID + origActiveStr + FieldSeparator + name + StateSeparator;
                        strID += Convert.ToString(activeFlag);
                    }
                }

                return strID;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Refreshes the store and ignores the success result.
        /// </summary>
        public void ActivityPriorityUpdated()
        {
            try
            {
                GetAllPriorities();
            }
            catch { }


        }



    }
}
