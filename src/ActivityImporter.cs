/*
 * Parses a text file of activities into ActivityRecord objects, then creates matching activities
 * through the Act framework, each linked to one contact. Each line of the file holds one activity
 * as '&'-separated KEY=value fields. ReadActivityData must run first, because it fills the private
 * record list, the line count and the data flag that SetActivitiesToAct checks before doing
 * anything. Both methods catch every exception, write its message to the optional LogWriter and
 * return false. After a creation pass, ActivityInstances holds the instances looked up for the
 * last activity that was saved.
 */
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
    /// <summary>
    /// Assigned only at the end of SetActivitiesToAct, so it stays null until that method gets past
    /// its loop without throwing.
    /// </summary>
    public ActivityList ActivityInstances;
    /// <summary>
    /// Holds the ActivityRecord objects from the latest ReadActivityData call. It is cleared at the
    /// start of each read, so a failed read leaves only the records parsed before the error.
    /// </summary>
    ArrayList activityRecords = new ArrayList();
    /// <summary>
    /// Counts non-empty lines, including a line whose parsing later throws, so it can be one more
    /// than the number of stored records.
    /// </summary>
    private int activityCount;
    /// <summary>
    /// Set when the first field is seen and never cleared by this class, so after one read with
    /// data it stays true for every later call.
    /// </summary>
    bool bDataAvailable;
    string[] pxActivityFileList;
    /// <summary>
    /// Optional: every log call checks it for null, so the importer also works when
    /// SetLogClassPointer is never called.
    /// </summary>
    LogWriter pxLogWriter;
    // 생성자
	public ActivityImporter()
	{
        //Initialize pointer
      activityRecords.Clear();
      activityCount = 0;
      bDataAvailable = false;

    }

    public void SetLogClassPointer(LogWriter pxLog)
    {
        pxLogWriter = pxLog;
    }

    public int GetCount()
    {
      return activityCount;    
    }

    /// <summary>
    /// Labels the values in the key dictionary that route each file key to its switch case. Members
    /// with no key in the dictionary are never matched.
    /// </summary>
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

    /// <summary>
    /// Returns true when the whole file parses. It returns false after any exception, which is
    /// logged; examples are a missing file, a piece with no '=' or a non-numeric number field.
    /// </summary>
    public bool ReadActivityData(string csActivityFile)
    {
        // The date parts default to 1 and are reset once per call, not once per line, so a line
        // that lacks a date key reuses the value from an earlier line.
        int pxDate = 1, pxMonth = 1, pxYear = 1, pxEDate = 1, pxEMonth = 1, pxEYear = 1;
        string sValue, key;
        string[] keyValue;
            
        StreamReader pxSR;
        ActivityRecord record;
        int i;
        string currentValue;
        int position;

        // Maps each file key to an ImportField, and keys not in this table are ignored. Several
        // keys feed fields with other names: for example, PXACTSTARTDATE sets the start year and
        // PXACTTIMEALARM sets Notes.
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
          activityCount = 0;

          using (pxSR = new StreamReader(csActivityFile))
          {
          activityRecords.Clear();
          activityCount = 0;
          while ((sValue = pxSR.ReadLine()) != null)
          {
              // Blank lines are skipped before counting, so they neither add to activityCount nor
              // create a record.
              if (sValue.Length == 0)
              {
                  continue;
              }
              pxActivityFileList = sValue.Split('&');
              activityCount++;
              record = new ActivityRecord();

              // The piece after the last '&' is never parsed, so every field needs a trailing '&'.
              // For example, 'PXACTATYMEMO=Call&PXACTTIME=NaN&' splits into three pieces, and the
              // loop reads the first two.
              for (i = 0; i < (pxActivityFileList.Length - 1); i++)
              {
                  if (!bDataAvailable)
                      bDataAvailable = true;

                  currentValue = pxActivityFileList[i];
                  // Only the text between the first and second '=' is used as the value. A piece
                  // with no '=' makes keyValue[1] throw, which ends the whole read with false.
                  keyValue = currentValue.Split('=');
                  key = keyValue[0];
                  if (hash.ContainsKey(key))
                  {
                      switch ((int)hash[key])
                      {
                          case (int)ImportField.Regarding:
                              record.Regarding = keyValue[1];
                              break;

                          case (int)ImportField.StartDay:
                              pxDate = System.Convert.ToInt32(keyValue[1]);
                              break;

                          case (int)ImportField.StartMonth:
                              pxMonth = System.Convert.ToInt32(keyValue[1]);
                              break;

                          case (int)ImportField.StartYear:
                              pxYear = System.Convert.ToInt32(keyValue[1]);
                              break;

                          case (int)ImportField.EndDay:
                              pxEDate = System.Convert.ToInt32(keyValue[1]);
                              break;

                          case (int)ImportField.EndMonth:
                              pxEMonth = System.Convert.ToInt32(keyValue[1]);
                              break;

                          case (int)ImportField.EndYear:
                              pxEYear = System.Convert.ToInt32(keyValue[1]);
                              break;

                          // The date comes from whichever start day, month and year were read
                          // before this key, so those keys must come earlier on the line. For
                          // 'NaN' the record's default StartTime supplies 00:00:00 and the record
                          // is marked timeless; otherwise only the parsed hour, minute and second
                          // are kept. For example, start day 5 and month 3 with '14:30' give the
                          // 5th of month 3 at 14:30:00.
                          case (int)ImportField.StartTime:
                              if (keyValue[1].CompareTo("NaN") != 0)
                              {
                                  record.StartTime = System.DateTime.Parse(keyValue[1]);
                              }
                              else
                              {
                                  record.IsTimeless = true;
                              }
                              record.StartTime = new System.DateTime(pxYear, pxMonth, pxDate, record.StartTime.Hour, record.StartTime.Minute, record.StartTime.Second);
                              break;

                          // Built like the start time, except that 'NaN' keeps 00:00:00 without
                          // marking the record timeless. The end day, month and year must precede
                          // this key.
                          case (int)ImportField.EndTime:
                              if (keyValue[1].CompareTo("NaN") != 0)
                              {
                                  record.EndTime = System.DateTime.Parse(keyValue[1]);
                              }
                              record.EndTime = new System.DateTime(pxEYear, pxEMonth, pxEDate, record.EndTime.Hour, record.EndTime.Minute, record.EndTime.Second);
                              break;

                          case (int)ImportField.Description:
                              record.Description = keyValue[1];
                              break;

                          case (int)ImportField.Notes:
                              record.Notes = keyValue[1];
                              break;

                          case (int)ImportField.Location:
                              record.Location = keyValue[1];
                              break;

                          // 'NaN' turns the alarm off, and a value such as '15min' converts the
                          // text before 'min', giving 15 lead minutes. Without 'min', or with it
                          // at the very start, continue moves on to the next field and leaves the
                          // default 5 minutes and the alarm on. Reusing sValue here does not
                          // disturb the line loop, because the while condition reads the next line
                          // into it.
                          case (int)ImportField.LeadMinutes:
                              sValue = keyValue[1];
                              if (sValue.CompareTo("NaN") == 0)// Compare String = 0
                              {
                                  record.IsAlarmed = false;
                              }
                              else
                              {
                                  position = sValue.IndexOf("min");// search "min"
                                  if (position > 0)
                                  {
                                      sValue = sValue.Substring(0, position);
                                      sValue.Trim();
                                      record.LeadMinutes = System.Convert.ToInt32(sValue); //For Activity setting
                                  }
                                  else
                                  {
                                      continue;// Continue
                                  }
                              }
                              break;

                          case (int)ImportField.ActivityTypeName:
                              record.ActivityTypeName = keyValue[1];
                              break;

                          case (int)ImportField.PriorityName:
                              record.PriorityName = keyValue[1];
                              break;

                          case (int)ImportField.SortOrder:
                              record.SortOrder = int.Parse(keyValue[1]);
                              break;

                          // TypeId stays 0 unless PXENDID is present, and SetActivitiesToAct skips
                          // every record whose TypeId is 0.
                          case (int)ImportField.ActivityTypeId:
                              record.TypeId = int.Parse(keyValue[1]);
                              break;
                      }// end of switch key
                  }// end of if
              }// end of for
              // A record is added even when no known key appeared on the line, so such a line
              // becomes a record that holds only defaults.
              activityRecords.Add(record);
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

    /// <summary>
    /// Creates one Act activity for each stored record with a nonzero TypeId, attaches newContact
    /// to it and saves it. Returns false when no read has supplied data or the record list is
    /// empty.
    /// </summary>
    public bool SetActivitiesToAct(ActApplication ACTAPP, ActFramework ACTFM, Contact newContact)
    {
        try
        {
            int i;
            ActivityRecord record;
            // Replaced after each saved activity, so at the end it holds only the id of the last
            // activity that reached Update.
            System.Guid[] activityIds = new System.Guid[1];
            if (!bDataAvailable)
            {
                return false;
            }
            if (activityRecords.Count <= 0)
            {
                return false;
            }
            for (i = 0; i < activityRecords.Count; i++)
            {
                record = (ActivityRecord)activityRecords[i];
                if (record.TypeId != 0)
                {
                    // The type is looked up by name, not by TypeId. An unknown name, including the
                    // default CUSTOM2 when the file gave none, skips the record without a log
                    // entry.
                    ActivityType activityType = ACTFM.Activities.GetActivityType(record.ActivityTypeName);
                    if(activityType != null)
                    {
                        if(pxLogWriter != null)
                        {
                            pxLogWriter.WL("Before Act.CreateActivity()");
                        }
                        ActivityTemplate activity = ACTFM.Activities.CreateActivity(activityType);
                        if(pxLogWriter != null)
                        {
                            pxLogWriter.WL("After Act.CreateActivity()");
                        }

                        if( activity != null)
                        {
                            activity.Regarding = record.Regarding;

                            // Timeless records stay timeless, and NOTE activities are forced to be
                            // timed. Any other type keeps the template's own setting.
                            if (record.IsTimeless == true)
                            {
                                activity.IsTimeless = true;
                            }
                            else if (record.ActivityTypeName.CompareTo("NOTE") == 0)
                            {
                                activity.IsTimeless = false;
                            }

                            activity.StartTime = record.StartTime;
                            activity.EndTime = record.EndTime;
                            activity.Location = record.Location;
                            // When the priority name is not found, none of the steps below run:
                            // the contact is not attached, Update is not called and no id is
                            // collected for this record.
                            ActivityPriority priority = ACTFM.Activities.GetActivityPriority(record.PriorityName);

                            if (priority != null)
                            {
                              activity.Priority = priority;
                              activity.Location = record.Location;
                              // Check alarm
                              activity.IsAlarmed = record.IsAlarmed;
                              // LeadMinutes is copied only for alarmed records, so the lead time
                              // is dropped when the file gave 'NaN'.
                              if (record.IsAlarmed == true)
                              {
                                activity.LeadMinutes = record.LeadMinutes;
                              }
                              activity.Type = activityType;
                              // DB Contact setting
                              activity.ActivityContacts.Add(newContact);

                              activity.Update();

                              activityIds = new System.Guid[1]{activity.ActivityId};
                            }

                        }
                    } // End of If contains setting
                }
            }
            // Instances are fetched for one id only, the last one stored in activityIds.
            ActivityInstances = ACTFM.Activities.GetActivityInstancesByActivityId(activityIds);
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
