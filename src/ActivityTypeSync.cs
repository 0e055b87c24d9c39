/*
 * Exports Act activity types and priorities as one delimited string, and mirrors the activity
 * types into numbered registry entries through RegistryStore. The entries are stored under
 * ACTYDATAKEY0, ACTYDATAKEY1 and so on, with ACTYnum holding how many of them to scan. Each entry
 * has the form id, FieldSeparator, name, ValueSeparator, then an active flag of 1 or 0; a renamed
 * type gains a second FieldSeparator and the newer name. GetActivityTypes with bIsUpdate false
 * rebuilds every entry, and the add, change and remove handlers read ACTYnum and patch single
 * entries. Framework must be set before any method that queries types or priorities, and every
 * method logs its errors to the optional LogWriter instead of throwing.
 */
using System;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;

namespace VelviBex
{
  public class ActivityTypeSync
  {
    LogWriter pxLogWriter;
	public ActFramework Framework;
    /// <summary>
    /// These separators are written into the registry entries and the exported buffer, and are also
    /// parsed back from them, so changing one makes entries written earlier unreadable. The parsing
    /// code steps over a FieldSeparator with a fixed offset of 2, which matches its current length.
    /// </summary>
    public string FieldSeparator;
    public string ValueSeparator;
    public string EntryEnd;
	
    public ActivityTypeSync()
	{
        FieldSeparator = "앐#";
        ValueSeparator = "㎉";
        EntryEnd = "㏦";
    }

    public void SetLogClassPointer(LogWriter pxLog)
    {
        pxLogWriter = pxLog;
    }

    /// <param name="sBuffer">
    /// Activity types and priorities etc as text.
    /// </param>
    public bool GetActivityTypesNPriority(ref string sBuffer)
    {
        // Appends to sBuffer instead of replacing it. Each type is added as id, ValueSeparator,
        // name, ValueSeparator, 1 or 0 for active, then EntryEnd; one FieldSeparator follows, then
        // each priority in the same form. Because sBuffer is passed by ref, text appended before a
        // failure stays with the caller even though the method returns false.
        ActivityType[] types;
        int j;
        ActivityPriority[] priorities;
        int i;

        try
        {
            types = Framework.Activities.GetActivityTypes(true);
            for (j = 0; j < types.Length; j++)
            {
                if (types[j].IsActive == true)
                {
                    sBuffer += types[j].ActivityTypeId + ValueSeparator + types[j].Name + ValueSeparator + System.Convert.ToString(1) + EntryEnd;
                }
                else
                {
                    sBuffer += types[j].ActivityTypeId + ValueSeparator + types[j].Name + ValueSeparator + System.Convert.ToString(0) + EntryEnd;
                }
            }
            // This single FieldSeparator divides the type list from the priority list, and it is
            // added even when there are no types.
            sBuffer = sBuffer + FieldSeparator;

            priorities = Framework.Activities.GetActivityPriorities(false);
            for (i = 0; i < priorities.Length; i++)
            {
                if (priorities[i].IsActive == true)
                {
                    sBuffer += priorities[i].Id + ValueSeparator + priorities[i].Name + ValueSeparator + System.Convert.ToString(1) + EntryEnd;
                }
                else
                {
                    sBuffer += priorities[i].Id + ValueSeparator + priorities[i].Name + ValueSeparator + System.Convert.ToString(0) + EntryEnd;
                }
            }
            return true;
        }
        catch (Exception getActyError)
        {
                if(pxLogWriter != null)
                {
                      pxLogWriter.WL(">>>Get Activity Error " 
                                    + getActyError.Message + "<<<");
                }

          return false;
        }
    } // End of function

    /// <summary>
    /// With bIsUpdate false, it ignores ActyType and sChanged and rewrites every entry from
    /// Framework. With true, it patches the one entry whose id matches ActyType: a null sChanged
    /// means the type was removed, and a non-null one is the name to record.
    /// </summary>
    public void GetActivityTypes(ActivityType ActyType, string sChanged, bool bIsUpdate)
    {
        try
        {
            int iMax = -1;
            int iActyID = 0;
            int activeFlag = -1;
            int iPrevActyID = -1;
            int iPrevActInd = -1;
            int i;
            string sRegistry;
            string sChangedString;
            string bufferstring;
            RegistryStore store = new RegistryStore();

            ActivityType[] actyType;
            string separator;

            if (bIsUpdate == true)
            {
                // Only the first ACTYnum entries are scanned, and the loop stops at the first
                // entry whose id matches.
                iMax = System.Convert.ToInt32(store.Read("ACTYnum"));
                iActyID = ActyType.ActivityTypeId;
                if (ActyType.IsActive == true)
                {
                    activeFlag = 1;
                }
                else
                {
                    activeFlag = 0;
                }

                for (i = 0; i < iMax; i++)
                {
                    sRegistry = "ACTYDATAKEY";
                    sRegistry += i.ToString();

                    sChangedString = ActyType.Name.ToString();
                    bufferstring = System.Convert.ToString(store.Read(sRegistry));
                    separator = bufferstring;

                    // Entries with no FieldSeparator are skipped. Otherwise the id is read from
                    // before the first separator, and any second FieldSeparator is stepped over so
                    // that a renamed entry yields its latest name. The text is then cut at
                    // ValueSeparator. A non-numeric id throws, which ends the whole update in the
                    // catch below.
                    iPrevActInd = separator.IndexOf(FieldSeparator);
                    if (iPrevActInd < 0)
                    {
                        continue;
                    }

                    iPrevActyID = System.Convert.ToInt32(separator.Substring(0, iPrevActInd));
                    separator = separator.Substring(iPrevActInd + 2);
                    iPrevActInd = separator.IndexOf(FieldSeparator);
                    if (iPrevActInd >= 0)
                    {
                        separator = separator.Substring(iPrevActInd + 2);
                    }
                    iPrevActInd = separator.IndexOf(ValueSeparator);
                    if (iPrevActInd >= 0)
                    {
                        separator = separator.Substring(0, iPrevActInd);
                    }

                    if (iActyID == iPrevActyID)
                    {
                        // Removal sets the flag to 0. Writing FS and VS for the separators, a
                        // stored '7 FS Call VS 1' for type 7 named Call keeps everything through
                        // VS and becomes '7 FS Call VS 0'. If the stored name differs, the entry
                        // becomes 'id FS stored FS current VS 0' instead.
                        if (sChanged == null)
                        {
                            activeFlag = 0;
                            string entry = "";
                            if (separator.CompareTo(sChangedString) == 0)
                            {
                                iPrevActInd = bufferstring.IndexOf(ValueSeparator);
                                if (iPrevActInd > 0)
                                {
                                    bufferstring = bufferstring.Substring(0, iPrevActInd + ValueSeparator.Length);
                                    bufferstring += System.Convert.ToInt32(activeFlag);
                                    entry = bufferstring;
                                }
                            }
                            else
                            {
                                entry = System.Convert.ToString(iActyID) + FieldSeparator + separator + FieldSeparator + sChangedString + ValueSeparator + System.Convert.ToString(activeFlag);
                            }
                            store.Write(sRegistry, entry);
                            break;
                        }
                        else
                        {
                            // For a change, nothing is written when the stored name already equals
                            // sChanged. Otherwise the entry becomes 'id FS stored FS sChanged VS
                            // flag', with the flag taken from ActyType.IsActive; for example, '7
                            // FS Call FS Phone VS 1'.
                            if (separator.CompareTo(sChanged) == 0)
                            {
                                break;
                            }
                            else
                            {
                                string entry = System.Convert.ToString(iActyID) + FieldSeparator + separator + FieldSeparator + sChanged + ValueSeparator + System.Convert.ToString(activeFlag);
                                store.Write(sRegistry, entry);
                                break;
                            }
                        }
                    } // End of if iActyID=iPrevActyID...
                }
            } // End of if Is Update...
            else
            {
                // A full rebuild writes the entries at consecutive indexes, in the order Framework
                // returns the types, and then sets ACTYnum to the count. Entries beyond the new
                // count are left in place but fall outside the scanned range.
                actyType = Framework.Activities.GetActivityTypes(true);
                for (i = 0; i < actyType.Length; i++)
                {
                    sRegistry = "ACTYDATAKEY";
                    sRegistry += i.ToString();

                    sChangedString = actyType[i].Name.ToString();
                    iPrevActyID = actyType[i].ActivityTypeId;
                    if (actyType[i].IsActive == true)
                    {
                        activeFlag = 1;
                    }
                    else
                    {
                        activeFlag = 0;
                    }

                    string entry = System.Convert.ToString(iPrevActyID) + FieldSeparator + sChangedString + ValueSeparator + System.Convert.ToString(activeFlag);
                    store.Write(sRegistry, entry);
                }

                store.Write("ACTYnum", actyType.Length);
                store.Write("MaxnKey", 1);
            }
        }
        catch (Exception updateError)
        {
                if(pxLogWriter != null)
                {
                      pxLogWriter.WL(">>>UpdateGetActivityTypes Error "
                      + updateError.Message + "<<<");
                }
        }
    } // End of function

    /// <summary>
    /// Rewrites the entry whose id matches ActyType, or appends a new entry when none matches.
    /// </summary>
    public void CustomActivityAdded(ActivityType ActyType)
    {
      try
      {
          string sRegistry;
          int iTmpInd = -1;

          int iActyID = -1;
          int iPrevActyID = -1;
          int activeFlag = 0;
          int iPrevActInd = -1;
          int j;
          int iMax = -1;
          iActyID = ActyType.ActivityTypeId;

          string typeName = ActyType.Name.ToString();
          RegistryStore store = new RegistryStore();
          // iMax also serves as the index for a new entry. With ACTYnum 3, the scan covers keys 0
          // to 2, a new type goes to ACTYDATAKEY3 and ACTYnum becomes 4.
          iMax = System.Convert.ToInt32(store.Read("ACTYnum"));
          if (ActyType.IsActive == true)
          {
              activeFlag = 1;
          }
          else
          {
              activeFlag = 0;
          }

          for (j = 0; j < iMax; j++)
          {
              sRegistry = "ACTYDATAKEY";
              sRegistry += j.ToString();
              string bufferstring = System.Convert.ToString(store.Read(sRegistry));
              string sChangedString = bufferstring;
              string separator = bufferstring;
              iPrevActInd = separator.IndexOf(FieldSeparator);
              // An entry is considered only when its FieldSeparator sits after at least one
              // character, so an entry with no id text before the separator is skipped.
              if (iPrevActInd > 0)
              {
                  separator = separator.Substring(0, iPrevActInd);
                  iPrevActyID = System.Convert.ToInt32(separator);
                  if (iPrevActyID == iActyID)
                  {
                      iTmpInd = sChangedString.IndexOf(FieldSeparator);
                      if (iTmpInd >= 0)
                      {
                          sChangedString = sChangedString.Substring((iTmpInd + 2));
                          iTmpInd = sChangedString.IndexOf(FieldSeparator);
                          if (iTmpInd >= 0)
                          {
                              sChangedString = sChangedString.Substring((iTmpInd + 2));
                          }
                          iTmpInd = sChangedString.IndexOf(ValueSeparator);
                          if (iTmpInd >= 0)
                          {
                              sChangedString = sChangedString.Substring(0, iTmpInd);
                          }

                          // A matching entry becomes 'id FS stored FS typeName VS flag'. When the
                          // stored name already equals typeName, the existing text through
                          // ValueSeparator is kept instead, so only the flag changes.
                          string encodeString = System.Convert.ToString(iActyID) + FieldSeparator + sChangedString + FieldSeparator + typeName + ValueSeparator;

                          if (sChangedString.CompareTo(typeName) == 0)
                          {
                              iTmpInd = bufferstring.IndexOf(ValueSeparator);
                              if (iTmpInd > 0)
                              {
                                  bufferstring = bufferstring.Substring(0, iTmpInd + ValueSeparator.Length);
                                  encodeString = bufferstring;
                              }
                          }

                          if (activeFlag == 1)
                          {
                              encodeString += System.Convert.ToInt32(1);
                          }
                          else
                          {
                              encodeString += System.Convert.ToInt32(0);
                          }

                          // write
                          store.Write(sRegistry, encodeString);
                          // Returning here skips the append below, so an id that is already stored
                          // never gets a second entry.
                          return;
                      } // End of if iTmpInd
                  }
              }
          } 
          // Inserting new one...end of for (j = 0; j < iMax; j++)...

          sRegistry = "ACTYDATAKEY";
          sRegistry += iMax.ToString();

          string entry = System.Convert.ToString(iActyID) + FieldSeparator + typeName + ValueSeparator + System.Convert.ToString(activeFlag);

          // write
          store.Write(sRegistry, entry);
          iMax = iMax + 1;
          store.Write("ACTYnum", iMax);
          store.Write("MaxnKey", 1);
      }
      catch (Exception insertError)
      {
            if(pxLogWriter != null)
            {
                  pxLogWriter.WL(">>>Add Custome Activity Type Error::" 
                  + insertError.Message + "<<<");
            }
      }
    } // End of function

    // This function uses GetActivityType function with bool TRUE
    public void CustomActivityChanged(ActivityType ActyType, string sChanged)
    {
        try
        {
            // sChanged is the name written into the entry. GetActivityTypes catches and logs its
            // own exceptions.
            GetActivityTypes(ActyType, sChanged, true);
        }
        catch (Exception changedError)
        {
            if(pxLogWriter != null)
            {
                  pxLogWriter.WL(">>>Changed Custome Activity Type Error::" 
                  + changedError.Message + "<<<");
            }
        }
    } // End of function

    // This function uses GetActivityType function with bool TRUE
    public void CustomActivityRemoved(ActivityType ActyType)
    {
        try
        {
            // Passing null selects the removal branch, which keeps the type's entry with an active
            // flag of 0 rather than deleting it.
            GetActivityTypes(ActyType, null, true);
        }
        catch (Exception removeError)
        {
              if(pxLogWriter != null)
              {
                    pxLogWriter.WL(">>>Removed Custome Activity Type Error::" 
                    + removeError.Message + "<<<");
              }
        }        
    }
  }
}
