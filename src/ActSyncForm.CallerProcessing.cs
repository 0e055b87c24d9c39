/*
 * Fills pxSettings from a semicolon-separated settings string, then handles one call against the
 * Act database using those settings. ProcessContact checks the logon, optionally adds callers,
 * runs the action picked by IncomingCallOption, and for calls that are neither outgoing nor
 * internal matches the caller's company to the current contact. In that matching it may create a
 * company, link it or save company details, as the settings allow. The methods share the form's
 * pxSettings, callerInfo, contact, company, log and activitiesSuppressed fields. Several of them
 * set company as a side effect, and later steps read it. Errors are logged and turned into integer
 * return codes instead of being thrown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Shared.Collections;

namespace VelviBex
{
    public partial class ActSyncForm :
        System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns 1 when a long settings string parses and converts, 0 when a value fails to
        /// convert, 2 when the string has 12 parts or fewer, and 1 if splitting itself throws.
        /// </summary>
        private int ParseSettings(string settingsText)
        {
            string[]                        parts = settingsText.Split(';');
            string part, key, value;
            int separatorIndex=-1;
            Hashtable          settings;

            int index;

            try
            {
                // Only strings with at least 13 parts are read as key=value settings; shorter text
                // is kept whole as CallData and the method returns 2.
                if (parts.Length>12)
                {
                    settings = new Hashtable();
                    // Starts at 1 because part 0 is the call data, not a setting; empty parts,
                    // such as the one a trailing ';' leaves, are skipped.
                    for (index=1; index < parts.Length; index++)
                    {
                        part = parts[index];
                        
                        if (part != null && part.Length!=0)
                        {
                            // IndexOf finds the first '=', so "A=b=c" gives key "A" and value
                            // "b=c", while a bare "X" gives key "X" with value "".
                            separatorIndex = part.IndexOf("=");
                            key = separatorIndex > -1 ? part.Substring(0, separatorIndex) : part;
                            if(separatorIndex>-1)
                            {
                                value = part.Substring(separatorIndex+1);
                            }
                            else
                            {
                                value = "";
                            }
                            // A repeated key overwrites the earlier one, so the last occurrence
                            // wins; keys are compared case-sensitively by the default Hashtable.
                            settings[key] = value;
                        }
                    }

                    try
                    {
                        // The raw first part is kept as-is, so it may itself contain '=' without
                        // being split.
                        pxSettings.CallData    = parts[0];
						
						// A key absent from the string yields null, which Convert.ToInt32 turns
						// into 0 and Convert.ToBoolean then into false; a non-numeric value such
						// as "yes" throws and lands in the catch below.
						pxSettings.LogToUser   = Convert.ToInt32                          (settings["LOGTOUSER"]);
                        pxSettings.AddToDb    = Convert.ToInt32                          (settings["ADDTODB"]);
                        pxSettings.ShowMainUi    = Convert.ToBoolean(Convert.ToInt32        (settings["SHOWMAINUI"]));
                        pxSettings.UseCompanyContactName   = Convert.ToBoolean(Convert.ToInt32        (settings["USECOMPANYCONNAME"]));
                        pxSettings.AutoFillCompany    = Convert.ToBoolean(Convert.ToInt32        (settings["AUTOFILLCOMPANY"]));
						pxSettings.AutoFillCompanyOption   = Convert.ToInt32                          (settings["AUTOFILLCOMPANYOPTION"]);
						pxSettings.LikeNonSpace = Convert.ToBoolean(Convert.ToInt32						(settings["LIKENONSPACE"])); 
						pxSettings.AutoCreateCompany = Convert.ToBoolean(Convert.ToInt32						(settings["AUTOCREATECOMPANY"])); 
						
                        pxSettings.AutoLinkThisCall = Convert.ToBoolean(Convert.ToInt32        (settings["AUTOLINKTHISCALL"]));
                        pxSettings.GetRtn = Convert.ToBoolean(Convert.ToInt32        (settings["GETRTN"]));
						pxSettings.IncomingCallOption=Convert.ToInt32(settings["INCOMINGCALLOPTION"]);
						// A plain cast keeps null when the key is absent, unlike the
						// Convert.ToString calls below, which give an empty string for a missing
						// key.
						pxSettings.RtnPrefix = (string)settings["RTNPREFIX"];
						pxSettings.RtnSuffix = (string)settings["RTNSUFFIX"];
						pxSettings.Broadcast = Convert.ToBoolean(Convert.ToInt32(settings["BROADCAST"]));
						pxSettings.UseRegex = Convert.ToBoolean(Convert.ToInt32(settings["USEREGEX"]));
						pxSettings.UseCareTerr = Convert.ToBoolean(Convert.ToInt32(settings["USECARETERR"]));
						pxSettings.UseStoner = Convert.ToBoolean(Convert.ToInt32(settings["USESTONER"]));
						pxSettings.ReplaceRecvGroup = Convert.ToBoolean(Convert.ToInt32(settings["REPLACERECVGROUP"]));
						pxSettings.ShowDialogOption = Convert.ToBoolean(Convert.ToInt32(settings["SHOWDIALOGOPTION"]));
						// The settings object receives this value through a method rather than a
						// property assignment.
						pxSettings.SetCallerApp(Convert.ToInt32(settings["LOGGEDBYAPPID"]));
						pxSettings.DefaultNoUserSelection = Convert.ToString(settings["DEFAULTNOUSERSELECTION"]); 
						// The integer is cast straight to the enum, so a number with no named
						// ExportMode member is stored unchecked.
						pxSettings.CallDirection = (ExportMode)Convert.ToInt32(settings["CALLDIRECTION"]);
						pxSettings.ConflictMode = (ExportMode)Convert.ToInt32(settings["CONFLICTMODE"]);
						pxSettings.DuplicateOption = Convert.ToInt32(settings["DUPLICATEOPTION"]);
						pxSettings.AddressTarget = Convert.ToInt32(settings["ADDRESSTARGET"]);
						pxSettings.UseSalutation = Convert.ToBoolean(Convert.ToInt32(settings["USESALUTATION"]));
						pxSettings.UpdateCompanyAddress = Convert.ToBoolean(Convert.ToInt32(settings["UPDATECOMPANYADDRESS"]));
						pxSettings.UpdateCompanyAltAddress = Convert.ToBoolean(Convert.ToInt32(settings["UPDATECOMPANYALTADDRESS"]));
						pxSettings.OpenActivities = Convert.ToBoolean(Convert.ToInt32(settings["OPENACTIVITIES"]));
						pxSettings.ScheduleNewActivity = Convert.ToBoolean(Convert.ToInt32(settings["SD"]));
						pxSettings.ShowContact = Convert.ToBoolean(Convert.ToInt32(settings["SB"]));
						pxSettings.vcaMatchSolicitors = Convert.ToBoolean(Convert.ToInt32(settings["VCAMATCHSOLICITORS"]));
						pxSettings.Mode = (ExportMode)Convert.ToInt32(settings["MODE"]);
						pxSettings.CondoRegime = Convert.ToInt32(settings["CONDOREGIME"]);
						pxSettings.DBname = Convert.ToString(settings["DBNAME"]);
						pxSettings.IsMarked = Convert.ToBoolean(Convert.ToInt32(settings["ISMARKED"]));
						pxSettings.Offset = Convert.ToInt32(settings["OFFSET"]);
						pxSettings.PhoneFlagsText = Convert.ToString(settings["PHONEFLAGS"]);
						pxSettings.ContactFlagsText = Convert.ToString(settings["CONTACTFLAGS"]);
                    }
                    catch (Exception settingsError)
                    {
                        if (log != null)
                            log.WL("** Settings error** " + settingsError.Message +"\n");
						// Any one bad value aborts the rest, leaving settings before it already
						// assigned and those after it unchanged.
						return 0;
                    }
					return 1;
                }
				else
				{
					pxSettings.CallData    = settingsText;
				}
            }
            catch (Exception parseError)
            {
                if (log != null)
                    log.WL( "** ChunkDataString error** " + parseError.Message);
                // A failure here also returns 1, the same code as a full successful parse.
                return 1;
            }
			return 2;
        }

        private string ExtractValue(string text)
        {
            // With no '=', IndexOf gives -1, so the substring starts at 0 and the whole text comes
            // back; "KEY=val" gives "val".
            return text.Substring( text.IndexOf("=")+1 );
        }

  
        int GetSuccessCode()
        {
            return 1;
        }

        /// <summary>
        /// Returns -1 when not logged on or when the chosen action gives -1, 1 when the caller has
        /// no company name, 0 on an exception, otherwise the result of LinkCompany or of the
        /// action.
        /// </summary>
        private int ProcessContact()
        {
            try
            {
                activitiesSuppressed=false;
				if (log != null)
                    log.WL("RTN2");
				
                if (!Framework.IsLoggedOn) 
                {
					if (log != null) log.WL("Error connecting to database");
					// Clearing ShowMainUi records in the settings that no main window should
					// follow a failed logon.
					pxSettings.ShowMainUi=false;
					return -1;
                }

                int result = -1;
				if (pxSettings.AddToDb==1)
				{
					if (log != null)
						log.WL("RTN3: ADDTODB");
					AddCallersToDatabase();
				}
				// A result of -1 from the action switch stops processing before any company work
				// and marks activities as suppressed.
				result = ProcessByAction();
				if (result==-1)
				{
					if (log != null)
						log.WL("RTN3: INCOMINGCALLOPTION");
					activitiesSuppressed=true;
					return result;
				}
				else
					activitiesSuppressed=false;

				// Company handling runs only for directions other than Outgoing and Internal;
				// those two directions go through ProcessOutgoingCall further down instead.
				if (pxSettings.CallDirection!=ExportMode.Outgoing && pxSettings.CallDirection!=ExportMode.Internal && !activitiesSuppressed)
				{
					
					if (callerInfo.GetCompany().Length==0)
					{
						if (log != null)
							log.WL("CompanyIsNull");
						return 1;
					}

					// Creating the company first lets LinkCompany find it by name in the same
					// pass.
					if (pxSettings.AutoCreateCompany)
                    {
						CreateCompanyIfMissing();
					}
					result = LinkCompany();


					if (pxSettings.Broadcast && company!=null)
					{
						if (log != null)
							log.WL("Sending broadcast to native app");
						SetCompanyName(company);
					}
					
					// Both address writers work on the same company object, and one Update saves
					// whichever of them ran.
					if (company!=null)
					{
						if (pxSettings.UseCompanyContactName)
						{
							if (log != null)
								log.WL("Saving updated company record");
							WriteCompanyAddress(company);
						}
					
						if(pxSettings.AutoFillCompany)
						{
							if (log != null)
								log.WL("Updating company with fields from source DB tables");
							WriteCompanyAddressAlt(company);
						}
							
						company.Update();
					}

				}
				 
				if (pxSettings.CallDirection==ExportMode.Outgoing || pxSettings.CallDirection==ExportMode.Internal)
				{
					if (log != null)
						log.WL("RTN3: Processing outgoing non native call");
					ProcessOutgoingCall();
				}
				
                return result;
            }
            catch (Exception error)
            {
                if (log != null) 
                    log.WL( "**Errors in ProcessNewCallerId: " + error.Message);
                return 0;
            }
        }

        bool IsCompanyMatch()
        {
            // Compares the contact field held at index 1 of commonDetailFields with the caller's
            // company, ignoring case through ToLower, so "ACME" equals "acme".
            string contactCompany = GetContactFieldValue(contact,commonDetailFields[1]); 
            if(log!=null)
                log.WL("RTN3: Testing contact company " + contactCompany.ToLower() + " vs. " + callerInfo.GetCompany().ToLower());
                
            if (contactCompany.ToLower()!=callerInfo.GetCompany().ToLower())
                return false;

            return true;
        }


        /// <summary>
        /// Returns the link result when a company is found or resolved, 1 when names match but no
        /// company of that name exists, and 0 when resolution or an exception fails.
        /// </summary>
        int LinkCompany()
        {
            /* see if the customer we are calling is the one in the database */
			bool expected=true;
            bool isMatch;

            try
            {
                if (log != null) 
                    log.WL("RTN3: GetCompany"); 
                isMatch=IsCompanyMatch();
				if(!isMatch)
				{
					if (ResolveContactCompany()==1)
						return SaveCompanyLink();
				}
				else if (isMatch==expected)
				{
					
					// On a name match the company field is replaced by the first company found
					// under the caller's company name, or null.
					company = FindExistingCompany();
					if ((company != null))
					   return SaveCompanyLink();
					   
					return 1;
				}

				return 0;
            }
            catch (Exception error)
            {
                if (log != null) 
                    log.WL("**FetchOrMakeCompanyMatch** " + error.Message );
                return 0;
            }
        }

        /// <summary>
        /// Returns the first company from a lookup by the caller's company name, or null when the
        /// lookup is missing, empty or throws.
        /// </summary>
        Company FindExistingCompany()
        {
            Company  found = null;

            try
            {
            CompanyLookup lookup = lookupProvider.GetCompanyLookupByCompanyName(callerInfo.GetCompany());
			if (lookup==null)
			{
				if (log != null) log.WL("sc7 is null");
				return found;
			}

            // The lookup's company list is fetched twice: once for the count and once for the
            // first element.
            if (lookup.GetCompanies((SortCriteria[])null).Count>0)
            {
				if (log != null) log.WL("sc7.GetCompanies('Datalist') IS NOT NULL");
                found = lookup.GetCompanies((SortCriteria[])null)[0];
                return found;
            }
			return found;
            }
            catch (Exception error)
            {
                if (log != null) {log.WL( "** GetCompanyMatch error **" + error.Message);}
                return found;
            }
        }

        /// <summary>
        /// Returns 1 on every path that does not throw. On those paths it either uses the contact's
        /// linked company, takes another company found by name, or unlinks the contact and sets
        /// only its company text.
        /// </summary>
        int ResolveContactCompany()
        {
            /* either find matching company link with name, or unlink customer */

            Company   linked = null;
            

            try
            {
                if (log != null) 
                    log.WL("RTN3: GetLinkedCompany"); 

                linked = Framework.Contacts.GetLinkedCompany(contact);
               
                if (linked == null)
                {
                    if (log != null) {log.WL("Customer has no linked company record ");}
                    // A contact with no linked company gets the caller's company name as plain
                    // text and is saved before the name search below.
                    contact.Company = callerInfo.GetCompany();
                    contact.Update();
                }
                else
                {
                  // A result of 0 keeps the existing link; any other value falls through to the
                  // search by name.
                  if (CheckCompanyMatch() == 0)
                  {
                      if (log != null) {log.WL("Linked company matches, using linked");}
                      company = linked;
                      return 1;
                  }
            
                  if (log != null) {log.WL("CompanyMatch is false.");}
                }

                linked = null;
                //look for other companies with matching name 

                linked = FindExistingCompany();

                // When no company carries the caller's name, any existing link is deleted and only
                // the contact's company text is updated; the company field is left as it was.
                if (linked == null)
                {
                    linked = Framework.Contacts.GetLinkedCompany(contact);
                    if (linked != null)
                    {
                        if (log != null) {log.WL("Customer has unmatched company record");}
                        Framework.Contacts.DeleteCompanyLink(contact);
                    }

                    contact.Company = callerInfo.GetCompany();
                    contact.Update();

                    return 1;
                }
                else
                {
                      company = linked;
                      return 1;
                }
            }
            catch (Exception error)
            {
                if (log != null) { log.WL ( "**GetLinkedCompany error **" + error.Message);}
                return 0;
            }
        }

        /// <summary>
        /// Returns 0 when the contact's company field is blank, 1 for incoming calls with the
        /// dialog turned off, and otherwise whatever selection the user makes in the dialog.
        /// </summary>
        int CheckCompanyMatch()
        {
            /* test a non-blank linked company name against the 'COMPANY' name */

            string        companyName;
            companyName = GetContactFieldValue(contact,commonDetailFields[1]);
            
            if (companyName.Length==0)
            {
                return 0;
            }
            
            if (pxSettings.CallDirection==ExportMode.Incoming && !pxSettings.ShowDialogOption)
				return 1;
				
			return AskCompanyChoice(companyName,callerInfo.GetCompany());
        }

        int SaveCompanyLink()
        {
            /* Create a contact to company link record using Act7 API */

            try
            {
			
                // Without AutoLinkThisCall, or with no contact or company, nothing is linked, yet
                // the method still reports 1.
                if (pxSettings.AutoLinkThisCall)
                {
                    if (contact!=null && company!=null)
                    {
                        Framework.Contacts.SetCompanyLink(contact, company);
                    }
                }
                
                return 1;
            }
            catch (Exception e)
            {
                if (log != null) {log.WL("CreateCustomerCompanyLink error " + e.Message);}
                return 0;
            }
        }

       
       
        /// <summary>
        /// Sets the company field only when it creates a new company; when one already exists,
        /// LinkCompany finds it later. Errors are only logged.
        /// </summary>
        void CreateCompanyIfMissing()
        {
            /* Create the company if none with this name exists */

            try
            {
				
					Company                     newCompany=null;
					newCompany = FindExistingCompany();
					if (newCompany==null)
					{
						newCompany = Framework.Companies.CreateCompany();
						FillCompany(newCompany);
						newCompany.Update();
						company = newCompany;
					}
            }
            catch (Exception error)
            {
                if (log != null) { log.WL("**CreateNewCompany: " + error.Message);}
            }
        }
		/// <summary>
		/// Prefixing with "" turns a null name into an empty option text. The caller's name goes
		/// first, the contact's name second, and entry 0 is preselected.
		/// </summary>
		int AskCompanyChoice(string contactCompany,string callerCompany)
		{
					string callerOption = "" + callerCompany;
					string contactOption = "" + contactCompany;
			
			string[] options;

			string[] optionTexts = new string[2];
			optionTexts[0]=callerOption;
			optionTexts[1]=contactOption;
			options = optionTexts;
            using (AdvancedSettingsForm dialog = new AdvancedSettingsForm())
            {
				dialog.DefaultSelection=pxSettings.DefaultNoUserSelection;
				if (pxSettings.CallDirection==ExportMode.Incoming)
					dialog.showDialogCheckBox.Visible = true;
				dialog.SetOptionsText(options);
				dialog.SetCompanyLabelText(contactCompany , callerCompany);
				dialog.SetDefaultSelection(0);
                
                dialog.ShowDialog();
					// The checkbox result is written back to the settings, so if it clears
					// ShowDialogOption, later incoming calls return 1 from CheckCompanyMatch
					// without showing the dialog.
					pxSettings.ShowDialogOption=dialog.GetShowDialogOption();
				return dialog.GetUserSelection();
            }
		}

		int ProcessByAction()
		{
            if (log != null)
                log.WL("AddCallersToDB option " + pxSettings.IncomingCallOption);
			
			// Only the exact values 2, 4, 16 and 32 run an action; 8, 1 and every other value,
			// including combinations such as 6, end with -1.
			switch (pxSettings.IncomingCallOption)
			{
				case 2:
					return RunBasicSync();
				case 4:
					return SyncByContactCount();
				case 16:
					return SyncWithUserChoice();
				case 32:
					return ReportMultipleContacts();
				
				case 8:
					return -1;
				case 1:
				default:
					
					if (log != null)
						log.WL("AddCallersToDB option returned ");
					break;
			}
            
       		if (log != null)
					log.WL("No options chosen, return to IPM");
			return -1;
		}

        /// <summary>
        /// The contact field is pointed at the new record before it is filled and saved, so code
        /// that reads contact during filling sees the new one.
        /// </summary>
        private void CreateNewContact()
        {
            Contact newContact = null;
            newContact = Framework.Contacts.CreateContact();
            contact = newContact;
            FillContactFromData(newContact);
            newContact.Update();
        }
    }
}
