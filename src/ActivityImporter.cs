using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using Act.Shared.Collections;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;

using Act.UI;

namespace VelviBex

{
  public class ActivityImporter
  {
    public ActivityList ActivityInstances;
    ArrayList pxArrayList = new ArrayList();
    private int pxInt;
    bool bDataAvailable;
    string[] pxActivityFileList;
    LogWriter pxLogWriter;
    // 생성자
	public ActivityImporter()
	{
        //Initialize pointer
      pxArrayList.Clear();
      pxInt = 0;
      bDataAvailable = false;

    }

    public void SetLogClassPointer(LogWriter pxLog)
    {
        pxLogWriter = pxLog;
    }

    public int GetCount()
    {
      return pxInt;    
    }

    private enum ImportField
    {
        Regarding,
        StartDay,
        StartMonth,
        StartYear,
        EndDay,
        EndMonth,
        EndYear,
        StartTime,
        EndTime,
        Description,
        Notes,
        Location,
        LeadMinutes,
        ActivityTypeName,
        PriorityName,
        SortOrder,
        ActivityTypeId,
        Status,
        Comment,
        Owner,
    }

    public bool ReadActivityData(string csActivityFile)
    {
        int pxDate = 1, pxMonth = 1, pxYear = 1, pxEDate = 1, pxEMonth = 1, pxEYear = 1;
        string sValue, sVNames;
        string[] Line1;
            
        StreamReader pxSR;
        DateTime kk;
        DateTime kk1;
        ActivityRecord actyIF;
        int i;
        string currentValue;
        int position;

        Hashtable hash = new Hashtable(34, 0.5f);
        //--< Create the key dictionary >--
        hash.Add(string.Intern("PXACTATYMEMO"), (int)ImportField.Regarding);
        hash.Add(string.Intern("PXACTSHOW"), (int)ImportField.Description);
        hash.Add(string.Intern("PXACTSTARTDAY"), (int)ImportField.StartDay);
        hash.Add(string.Intern("PXACTSTARTMONTH"), (int)ImportField.StartMonth);
        hash.Add(string.Intern("PXACTSTARTDATE"), (int)ImportField.StartYear);
        hash.Add(string.Intern("PXACTENDDAY"), (int)ImportField.EndDay);
        hash.Add(string.Intern("PXACTENDMONTH"), (int)ImportField.EndMonth);
        hash.Add(string.Intern("PXACTENDDATE"), (int)ImportField.EndYear);
        hash.Add(string.Intern("PXACTTIME"), (int)ImportField.StartTime);
        hash.Add(string.Intern("PXACTLOCATION"), (int)ImportField.Location);
        hash.Add(string.Intern("PXACTPRIORITY"), (int)ImportField.PriorityName);
        hash.Add(string.Intern("PXACTALARM"), (int)ImportField.LeadMinutes);
        hash.Add(string.Intern("PXACTTITLE"), (int)ImportField.ActivityTypeName);
        hash.Add(string.Intern("PXACTTIMEALARM"), (int)ImportField.Notes);
        hash.Add(string.Intern("PXACTALARMID"), (int)ImportField.SortOrder);
        hash.Add(string.Intern("PXACTENDHOUR"), (int)ImportField.EndTime);
        hash.Add(string.Intern("PXENDID"), (int)ImportField.ActivityTypeId);
    
        try
        {
          pxDate = 1;
          pxMonth = 1;
          pxYear = 1;
          pxEDate = 1;
          pxEMonth = 1;
          pxEYear = 1;
          pxInt = 0;

          using (pxSR = new StreamReader(csActivityFile))
          {
          pxArrayList.Clear();
          pxInt = 0;
          while ((sValue = pxSR.ReadLine()) != null)
          {
              if (sValue.Length == 0)
              {
                  continue;
              }
              pxActivityFileList = sValue.Split('&');
              pxInt++;
              actyIF = new ActivityRecord();

              for (i = 0; i < (pxActivityFileList.Length - 1); i++)
              {
                  if (!bDataAvailable)
                      bDataAvailable = true;

                  currentValue = pxActivityFileList[i];
                  Line1 = currentValue.Split('=');
                  sVNames = Line1[0];
                  if (hash.ContainsKey(sVNames))
                  {
                      switch ((int)hash[sVNames])
                      {
                          case (int)ImportField.Regarding:
                              actyIF.Regarding = Line1[1];
                              break;

                          case (int)ImportField.StartDay:
                              pxDate = System.Convert.ToInt32(Line1[1]);
                              break;

                          case (int)ImportField.StartMonth:
                              pxMonth = System.Convert.ToInt32(Line1[1]);
                              break;

                          case (int)ImportField.StartYear:
                              pxYear = System.Convert.ToInt32(Line1[1]);
                              break;

                          case (int)ImportField.EndDay:
                              pxEDate = System.Convert.ToInt32(Line1[1]);
                              break;

                          case (int)ImportField.EndMonth:
                              pxEMonth = System.Convert.ToInt32(Line1[1]);
                              break;

                          case (int)ImportField.EndYear:
                              pxEYear = System.Convert.ToInt32(Line1[1]);
                              break;

                          case (int)ImportField.StartTime:
                              if (Line1[1].CompareTo("NaN") != 0)
                              {
                                  actyIF.StartTime = System.DateTime.Parse(Line1[1]);
                              }
                              else
                              {
                                  actyIF.IsTimeless = true;
                              }
                              kk = new System.DateTime(pxYear, pxMonth, pxDate, actyIF.StartTime.Hour, actyIF.StartTime.Minute, actyIF.StartTime.Second);
                              actyIF.StartTime = kk;
                              break;

                          case (int)ImportField.EndTime:
                              if (Line1[1].CompareTo("NaN") != 0)
                              {
                                  actyIF.EndTime = System.DateTime.Parse(Line1[1]);
                              }
                              kk1 = new System.DateTime(pxEYear, pxEMonth, pxEDate, actyIF.EndTime.Hour, actyIF.EndTime.Minute, actyIF.EndTime.Second);
                              actyIF.EndTime = kk1;
                              break;

                          case (int)ImportField.Description:
                              actyIF.Description = Line1[1];
                              break;

                          case (int)ImportField.Notes:
                              actyIF.Notes = Line1[1];
                              break;

                          case (int)ImportField.Location:
                              actyIF.Location = Line1[1];
                              break;

                          case (int)ImportField.LeadMinutes:
                              sValue = Line1[1];
                              if (sValue.CompareTo("NaN") == 0)// Compare String = 0
                              {
                                  actyIF.IsAlarmed = false;
                              }
                              else
                              {
                                  position = sValue.IndexOf("min");// search "min"
                                  if (position > 0)
                                  {
                                      sValue = sValue.Substring(0, position);
                                      sValue.Trim();
                                      actyIF.LeadMinutes = System.Convert.ToInt32(sValue); //For Activity setting
                                  }
                                  else
                                  {
                                      continue;// Continue
                                  }
                              }
                              break;

                          case (int)ImportField.ActivityTypeName:
                              actyIF.ActivityTypeName = Line1[1];
                              break;

                          case (int)ImportField.PriorityName:
                              actyIF.PriorityName = Line1[1];
                              break;

                          case (int)ImportField.SortOrder:
                              actyIF.SortOrder = int.Parse(Line1[1]);
                              break;

                          case (int)ImportField.ActivityTypeId:
                              actyIF.TypeId = int.Parse(Line1[1]);
                              break;
                      }// end of switch key
                  }// end of if
              }// end of for
              pxArrayList.Add(actyIF);
          }
          }
          return true;
      }
      catch (Exception addActivityError)
      {
          if(pxLogWriter != null)
          {
                pxLogWriter.WL(">>>ReadActivityError::add to Activity" 
                                    + addActivityError.Message + "<<<");
          }
          return false;
      }
        
    }

    public bool SetActivitiesToAct(ActApplication ACTAPP, ActFramework ACTFM, Contact newContact)
    {
        try
        {
            int i;
            ActivityRecord actyIF;
            System.Guid[] myGuid = new System.Guid[1];
            System.Guid[] Guides;
            if (!bDataAvailable)
            {
                return false;
            }
            if (pxArrayList.Count <= 0)
            {
                return false;
            }
            for (i = 0; i < pxArrayList.Count; i++)
            {
                actyIF = (ActivityRecord)pxArrayList[i];
                if (actyIF.TypeId != 0)
                {
                    ActivityType ActyType = ACTFM.Activities.GetActivityType(actyIF.ActivityTypeName);
                    if(ActyType != null)
                    {
                        if(pxLogWriter != null)
                        {
                            pxLogWriter.WL("Before Act.CreateActivity()");
                        }
                        ActivityTemplate Actyb = ACTFM.Activities.CreateActivity(ActyType);
                        if(pxLogWriter != null)
                        {
                            pxLogWriter.WL("After Act.CreateActivity()");
                        }

                        if( Actyb != null)
                        {
                            Actyb.Regarding = actyIF.Regarding;

                            if (actyIF.IsTimeless == true)
                            {
                                Actyb.IsTimeless = true;
                            }
                            else if (actyIF.ActivityTypeName.CompareTo("NOTE") == 0)
                            {
                                Actyb.IsTimeless = false;
                            }

                            Actyb.StartTime = actyIF.StartTime;
                            Actyb.EndTime = actyIF.EndTime;
                            Actyb.Location = actyIF.Location;
                            ActivityPriority actvyP = ACTFM.Activities.GetActivityPriority(actyIF.PriorityName);

                            if (actvyP != null)
                            {
                              Actyb.Priority = actvyP;
                              Actyb.Location = actyIF.Location;
                              // Check alarm
                              Actyb.IsAlarmed = actyIF.IsAlarmed;
                              if (actyIF.IsAlarmed == true)
                              {
                                Actyb.LeadMinutes = actyIF.LeadMinutes;
                              }
                              Actyb.Type = ActyType;
                              // DB Contact setting
                              Actyb.ActivityContacts.Add(newContact);

                              Actyb.Update();

                              Guides = new System.Guid[1]{Actyb.ActivityId};
                              myGuid = Guides;
                            }

                        }
                    } // End of If contains setting
                }
            }
            ActivityInstances = ACTFM.Activities.GetActivityInstancesByActivityId(myGuid);
            return true;
        }
        catch (Exception setError)
        {
                if(pxLogWriter != null)
                {
                      pxLogWriter.WL(">>>Activity Insert Error::add to Activity"
                      + setError.Message + "<<<");
                }
          return false;
        }
    } // End of function
  }
}
