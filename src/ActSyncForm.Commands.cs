/*
 * Handles one request: it reads settings from ResultLabel's text, pulls a pipe-delimited record
 * out of the call data buffer into callerInfo, and then runs the branch that matches the record's
 * three-letter command. Most branches first set Outcome to a pending or failure value, call a
 * helper, and move Outcome to a success value only when that helper succeeds. The helpers share
 * the form's fields (log, pxSettings, application, contact, activityReader, activitiesSuppressed),
 * so order matters. LOG creates the log writer that later requests write to, and TSK fills
 * activityReader, which EditFirstActivity reads afterwards.
 */
using System;
using System.Windows.Forms;

namespace VelviBex
{
    public partial class ActSyncForm : Form
    {
        /// <summary>
        /// Returns 1 when the command was handled and 0 otherwise. Any exception thrown inside is
        /// logged and turned into 0, so callers never see it and must rely on the return value and
        /// Outcome.
        /// </summary>
        int HandleRequest()
        {
            int settingsResult;
            string bufferText;
            string resultText;
            try
            {
                if (log != null)  log.WL("SolroviaPlugClass::SolroviaStart():: Started");
                // Outcome is preset to the error value so that every early return below, and any
                // unrecognised command, leaves it reporting an error.
                Outcome = ExportPhase.VCARD_NOTE_ERROR;
                // A parse result of 0 stops the request. The value is kept because the USA branch
                // runs only when it is exactly 1.
                settingsResult = ParseSettings(ResultLabel.Text);
                if (settingsResult == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: Phone number==0: ");
                    return 0;
                }

                // An empty buffer means there is no record to dispatch on, so the request ends
                // with the error outcome.
                bufferText = PxGetVCardDataFromBuffer(pxSettings.CallData);
                if (bufferText.Length == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: PxGetVCardDataFromBuffer:: retStr==0:");
                    return 0;
                }


                // The record is split on '|'. A field count of zero or less (empty or failed
                // split) is treated as failure.
                if (callerInfo.SetDataArr(bufferText, new char[] { '|' }) <= 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: SolroviaPlugClass:: vcard1.SetDataArr <= 0:");
                    return 0;
                }
                if (!callerInfo.HasData())
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: vcard1.isempty");
                    return 0;
                }

                // UFT does no work beyond choosing the Outcome, and that choice depends only on
                // whether a log writer exists yet.
                if (callerInfo.GetCommand().CompareTo("UFT") == 0)
                {
                    if (log == null) Outcome = ExportPhase.VCARD_NOTE_UPDATE_FAMILYTREE_UNLOGGED;
                    else Outcome = ExportPhase.VCARD_NOTE_UPDATE_FAMILYTREE_CREATED;
                    return 1;
                }

                if (callerInfo.GetCommand().CompareTo("LOG") == 0)
                {
                    // The first-name field is reused as the argument here, as it is in the UNA,
                    // MNA and TSK branches. Any previous log writer is replaced, and every later
                    // log call goes through the new one.
                    log = new LogWriter(callerInfo.GetFirstName());
                    log.WL("SolroviaPlugClass::SolroviaStart():: LOG:: Started");
                    if (application != null)
                        log.WL("SolroviaPlugClass::SolroviaStart():: LOG:: Plugin=" + pxSettings.PluginVersion + " Act=" + application.ProductVersion + ":");
                    return 1;
                }

                //UIA=11
                if (callerInfo.GetCommand().CompareTo("UIA") == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: UIA");
                    Outcome = ExportPhase.VCARD_NOTE_UPDATE_STATUS_BETA_INSTALLED;
                    // Only a code of exactly 1 counts as success. Any other value leaves Outcome
                    // at the installed value and returns 0.
                    if (GetSuccessCode() == 1)
                    {
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: UIA-Sucess");
                        Outcome = ExportPhase.VCARD_NOTE_UPDATE_STATUS_BETA_AVAILABLE;
                        return 1;
                    }
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: UIA-Fail");
                    return 0;
                }

                //USA=12
                if (callerInfo.GetCommand().CompareTo("USA") == 0 && settingsResult == 1)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: USA");
                    Outcome = ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_UNSUCCESSFULL;
                    // Clearing contact and company keeps a previous request's records from being
                    // reused. If ProcessContact does not set contact again, a later
                    // ShowContactAndActivate skips ShowContact.
                    contact = null;
                    company = null;
                    // A fresh lookup service is built for each request and wired with the
                    // framework, the parsed record and the settings. The log writer is passed only
                    // when one exists.
                    lookupProvider = new ActLookupService();
                    lookupProvider.SetActFramework(Framework);
                    lookupProvider.SetPxDataPtr(callerInfo);
                    lookupProvider.SetPxSettings(pxSettings);

                    if (log != null) lookupProvider.SetLogClassPointer(log);

                    if (ProcessContact() == 1)
                    {
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::USA:: Success");
                        Outcome = ExportPhase.VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL;
                        return 1;
                    }
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::USA:: Fail");
                    return 0;
                }

                //UFL=13
                if (callerInfo.GetCommand().CompareTo("UFL") == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: UFL");
                    Outcome = ExportPhase.VCARD_NOTE_DEBUG_FAMILYTREE_COULD_NOT_INSTALL;
                    if (ExportSelectedContact() == 1)
                    {
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::UFL:: Success");
                        Outcome = ExportPhase.VCARD_NOTE_DEBUG_FAMILYTREE_NOT_INSTALLED;
                        return 1;
                    }
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::UFL:: Fail");
                    return 0;
                }

                //UNA=14
                if (callerInfo.GetCommand().CompareTo("UNA") == 0)
                {
                    // When vcaMatchSolicitors is off, UNA is refused quietly, with no log entry
                    // and Outcome left at the error value.
                    if (!pxSettings.vcaMatchSolicitors) return 0;
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::UNA");
                    Outcome = ExportPhase.VCARD_NOTE_ADD_NEW_CONTACT_ONLY;
                    if (PxAddNewContactOnly(callerInfo.GetFirstName()))
                    {
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::UNA:: Success");
                        Outcome = ExportPhase.VCARD_NOTE_UNKNOWN_NUMBER_IGNORE;
                        return 1;
                    }
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::UNA:: Fail");
                    return 0;
                }

                if (callerInfo.GetCommand().CompareTo("MNA") == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::MNA");
                    Outcome = ExportPhase.VCARD_NOTE_MISSED_CALL;

                    if (PxActMissedCallAct(callerInfo.GetFirstName()))
                    {
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::MNA:: Success");
                        Outcome = ExportPhase.VCARD_NOTE_MISSED_CALL_INSERTED;
                        return 1;
                    }
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::MNA:: Fail");
                    return 0;
                }

                if (callerInfo.GetCommand().CompareTo("TSK") == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: TSK:: Started");
                    Outcome = ExportPhase.VCARD_NOTE_TASK_UNSUCCESSFULL;

                    if (LoadActivities(callerInfo.GetFirstName()))
                    {
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: TSK:: PxShowTaskForm Success");
                        Outcome = ExportPhase.VCARD_NOTE_TASK_SUCCESSFULL;
                        return 1;
                    }
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: TSK:: PxShowTaskForm Fail");
                    return 0;
                }

                if (callerInfo.GetCommand().CompareTo("STS") == 0)
                {
                    // STS always returns 1 with a successful Outcome, and the bool results of both
                    // activity calls are ignored. With OpenActivities off, nothing is opened.
                    // Otherwise ScheduleNewActivity picks between editing the first loaded
                    // activity (false) and scheduling a new one (true).
                    if (pxSettings.OpenActivities)
                    {
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::STS:: ");
                        if (pxSettings.ScheduleNewActivity == false)
                        {
                            if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::STS:: PxActOpenExistingActivityRecord()");
                            EditFirstActivity();
                        }
                        else
                        {
                            if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::STS:: PxActScheduleNewActivity ");
                            ScheduleDefaultActivity();
                        }
                    }
                    Outcome = ExportPhase.VCARD_NOTE_STATUS_SUCCESSFULL;
                    return 1;
                }

                if (callerInfo.GetCommand().CompareTo("ASO") == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::ASO:: ");

                    resultText = "";
                    // Both maps are rebuilt with their default pairs before GetUserFields runs, so
                    // each ASO request starts from the defaults. On success the result text
                    // replaces ResultLabel.Text, which is the same text ParseSettings reads at the
                    // start of the next request.
                    contactFieldMap = new ColumnNameMap();
                    activityFieldMap = new CapabilityNameMap();
                    contactFieldMap.RemoveAllKeyValuePair();
                    contactFieldMap.AddDefaultKeyValuePairs();
                    activityFieldMap.RemoveAllKeyValuePair();
                    activityFieldMap.AddDefaultKeyValuePairs();
                    if (!GetUserFields(ref resultText))
                    {
                        return 0;
                    }

                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::ASO:: Success");
                    Outcome = ExportPhase.VCARD_NOTE_GET_PREVIOUS_ACTIVITY_DATA_SUCCESSFUL;

                    ResultLabel.Text = resultText;
                    return 1;
                }

                if (callerInfo.GetCommand().CompareTo("GAT") == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: GAT:: Started");
                    // The result text is seeded and then passed by ref, so
                    // GetActivityTypesNPriority can replace it. On failure the label is left
                    // unchanged.
                    resultText = "GET ACTIVITY TYPES";
                    var activityTypes = new ActivityTypeSync();
                    activityTypes.Framework = Framework;
                    if (log != null) activityTypes.SetLogClassPointer(log);
                    Outcome = ExportPhase.VCARD_NOTE_GAT_UNSUCCESSFULL;
                    if (!activityTypes.GetActivityTypesNPriority(ref resultText))
                    {
                        return 0;
                    }
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart()::GAT:: Success");
                    Outcome = ExportPhase.VCARD_NOTE_GAT_SUCCESSFULL;
                    ResultLabel.Text = resultText;
                    return 1;
                }

                if (callerInfo.GetCommand().CompareTo("ERR") == 0)
                {
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: ERR:: Started");
                    // ERR always returns 1. The result of ShowContactAndActivate is ignored, and
                    // that call runs only when ShowContact is set.
                    RefreshViews();
                    if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: ERR:: Success");
                    if (pxSettings.ShowContact)
                    {
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: ERR:: Run Ext Program");
                        ShowContactAndActivate();
                        if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: ERR:: Run Ext Program Success");
                    }
                    return 1;
                }
                // An unrecognised command, or USA when the settings result is not 1, falls through
                // to here with Outcome still at the error value.
                return 0;
            }
            catch (Exception e)
            {
                if (log != null) log.WL("SolroviaPlugClass::SolroviaStart():: Exception=" + e.Message + ":");
                return 0;
            }
        }

        /// <summary>
        /// Shows the current contact only when one is set, then brings the application to the front
        /// in either case. Returns 0 if either call throws, for example when application is null.
        /// </summary>
        int ShowContactAndActivate()
        {
            try
            {
                if (contact != null)
                    application.UIContactManager.ShowContact(contact);
                application.BringToFront();
                return 1;
            }
            catch (Exception e)
            {
                if (log != null) log.WL("SolroviaPlugClass::PxActShowContactRecord():: Exception=" + e.Message + ":");
                return 0;
            }
        }

        /// <summary>
        /// Runs the edit, schedule and refresh steps in that order. Each step checks its own
        /// settings, so any of them may do nothing.
        /// </summary>
        public void ActivityLightShow()
        {

            EditFirstActivity();
            ScheduleDefaultActivity();
            RefreshViews();
        }

        /// <summary>
        /// Returns false only when no activity list is loaded or an exception occurs. It returns
        /// true even when nothing was opened because activities are suppressed, the list is empty
        /// or OpenActivities is off.
        /// </summary>
        bool EditFirstActivity()
        {
            try
            {
                if (activityReader.ActivityInstances == null)
                    return false;
                if (activitiesSuppressed == false && activityReader.ActivityInstances.Count > 0
                    && pxSettings.OpenActivities)
                {
                    // The flag is true only for the span of the EditActivity call on the first
                    // loaded activity.
                    isEditingActivity = true;
                    application.UIActivityManager.EditActivity(activityReader.ActivityInstances[0], false);
                    isEditingActivity = false;
                }
                return true;

            }
            catch (Exception e)
            {
                if (log != null) log.WL("SolroviaPlugClass::PxActOpenExistingActivityRecord():: Exception=" + e.Message + ":");
                return false;
            }
        }

        bool ScheduleDefaultActivity()
        {
            try
            {
                // A new activity is opened with the framework's default activity type. The method
                // returns false when scheduling is turned off in the settings.
                if (pxSettings.ScheduleNewActivity == true)
                {
                    application.UIActivityManager.ScheduleNewActivity(application.ActFramework.Activities.GetDefaultActivityType());
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                if (log != null) log.WL("SolroviaPlugClass::PxActScheduleNewActivity():: Exception=" + e.Message + ":");
                return false;
            }
        }


        /// <summary>
        /// Replaces activityReader with a new importer filled from the given file, so later
        /// EditFirstActivity calls see only this file's activities. Returns false when activities
        /// are suppressed, the read fails or an exception occurs. It returns true after a
        /// successful read even if the file held zero activities.
        /// </summary>
        bool LoadActivities(String activityFilePath)
        {
            try
            {
                if (activitiesSuppressed) return false;

                if (log != null) log.WL("SolroviaPlugClass::PxActAct():: Started");
                activityDataPath = activityFilePath;

                activityReader = new ActivityImporter();
                if (log != null)
                {
                    activityReader.SetLogClassPointer(log);
                }

                if (activityReader.ReadActivityData(activityDataPath))
                {
                    if (activityReader.GetCount() > 0)
                    {
                        // The activities are attached to whatever contact is current, which stays
                        // null unless an earlier USA request found one.
                        activityReader.SetActivitiesToAct(application, Framework, contact);
                        if (log != null) log.WL("SolroviaPlugClass::PxActAct():: Successfull");
                    }
                    else if (log != null) log.WL("SolroviaPlugClass::PxActAct():: No activities found");
                }
                else
                {
                    if (log != null) log.WL("SolroviaPlugClass::PxActAct():: Read UserField Failed");
                    return false;
                }
                return true;

            }
            catch (Exception e)
            {
                if (log != null) log.WL("SolroviaPlugClass::PxActAct():: Exception=" + e.Message + ":");
                return false;
            }
        }
    }
}
