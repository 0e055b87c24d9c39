using System;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Activities;

namespace VelviBex
{

    public class ActivityPriorityTracker
    {
        public ActFramework Framework;
        public string FieldSeparator;
        public string StateSeparator;

        public ActivityPriorityTracker()
        {
            FieldSeparator = String.Intern("~~nAme~~");
            StateSeparator = String.Intern("~~isAct~~");
        }


        public bool GetAllPriorities()
        {
            int id, x;
            string xstr, origStr, name, strFinal;
            PriorityStore actSettings;
            ActivityPriority[] acts;

            try
            {
                id = -1;
                x = 0;
                xstr = null;
                origStr = null;
                name = null;
                strFinal = null;
                actSettings = new PriorityStore();
                acts = Framework.Activities.GetActivityPriorities(false);

                for (int i = 0; i < acts.Length; i++)
                {
                    xstr = String.Intern("Priority" + "PXACT");
                    xstr += i.ToString();
                    name = acts[i].Name;
                    id = acts[i].Id;
                    if (acts[i].IsActive)
                    {
                        x = 1;
                    }
                    else
                    {
                        x = 0;
                    }

                    origStr = Convert.ToString(actSettings.Read(xstr));

                    if (origStr.Equals("") || origStr == null)
                    {
                        strFinal = id + FieldSeparator + name + StateSeparator + x;
                    }
                    else
                    {
                        strFinal = ActivityPriorityUpdate(acts[i], origStr);

                    }
                    actSettings.Write(xstr, strFinal);
                }

                ActivityPriority tact = Framework.Activities.GetDefaultPriority();
                actSettings.Write(String.Intern("pxactDef-xactivity"), tact.Name);
                actSettings.Write(String.Intern("NumPrioritiesPXAct"), acts.Length);
                actSettings.Write(String.Intern("LastPriorityImported"), 1);

                return true;
            }
            catch
            {
                return false;
            }

        }



        private string ActivityPriorityUpdate(ActivityPriority actpri, string Orig)
        {
            try
            {
                int id = -1, x = 0;
                string strID = null, origActiveStr = null, name;

                string origStr = Orig;
                if (origStr == null)
                {
                    return null;
                }
                if (actpri.IsActive) // active
                {
                    x = 1;
                }
                else
                {
                    x = 0;
                }
                name = actpri.Name;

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
                            strID = origStr + StateSeparator + Convert.ToString(x);
                            return strID;
                        } // if name
                    } // if id
                } // if id


                origStr = Orig;
                id = origStr.IndexOf(FieldSeparator);


                if (id > 0) // update a v2.0 priority
                {

                    System.Convert.ToInt32(origStr.Substring(0, id));
                    strID = origStr.Substring(0, id);
                    strID += FieldSeparator;
                    origStr = origStr.Substring(id + FieldSeparator.Length);

                    id = origStr.IndexOf(FieldSeparator);
                    if (id > 0) // hmm, updating an r5 string, risky business for updated
                    {
                        origStr = origStr.Substring(id + FieldSeparator.Length); //wipe it out
                    }
                    id = origStr.IndexOf(StateSeparator);
                    if (id > 0)
                    {
                        origActiveStr = origStr.Substring(0, id);
                        strID = strID + origActiveStr + FieldSeparator + name + StateSeparator;
                        strID += Convert.ToString(x);
                    }
                }

                return strID;
            }
            catch
            {
                return null;
            }
        }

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
