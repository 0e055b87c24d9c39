/*
 * Records caller activity against the currently selected contact in the host contact framework and
 * supplies field lists and small file and string helpers for the form. SaveAttachmentHistory and
 * SaveNote both act on the form's shared contact field and are skipped while activitiesSuppressed
 * is set. LogContactHistory builds an exporter record for a contact, formats it through
 * GetFormattedData and stores the text as a "Phone Call" history. GetUserFields rebuilds
 * contactFieldMap and activityFieldMap and returns the contact column names as one pipe-delimited
 * string. Every method catches its own exceptions, logs them when log is set and reports failure
 * through its return value.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.ComponentModel;
using Act.Framework.Database;
using Act.Framework.Histories;
using Act.Framework.Notes;
using Act.Framework.SupplementalFiles;
using Act.UI;

namespace VelviBex
{
	public partial class ActSyncForm : Form
	{

		/// <summary>
		/// Static, so it is shared by every form instance in the process: the user field list is
		/// written to the log only on the first successful GetUserFields call.
		/// </summary>
		private static bool isUserFieldsLogged = false;


		/// <summary>
		/// Attaches the file at filePath to the current contact and records a history that carries
		/// the attachment. Returns true only when a contact is set and both framework calls
		/// complete; returns false when activities are suppressed, when there is no contact, or
		/// when an exception is caught.
		/// </summary>
		private bool SaveAttachmentHistory(string filePath)
		{
			try
			{
				if (activitiesSuppressed)
				{
					return false;
				}				
				if (log != null)
				{
					log.WL("m.CreateFileHistory() " + filePath + "  " );
				}
				
				string fileName = "";
				int separatorIndex = -1;
				// Only a backslash counts as a separator, so "C:\docs\a.txt" gives "a.txt", while
				// a path with no backslash, such as "a.txt", is used whole as the display name.
				separatorIndex = filePath.LastIndexOf("\\");
				if (separatorIndex > -1)
				{
					fileName = filePath.Substring(separatorIndex + 1);
				}
				else
				{
					fileName = filePath;
				}		


				if (log != null)
				{
					log.WL("m.CreateFileHistory() " + filePath + "  ");
				}		

				Attachment attachment;
				if (contact != null)
				{		
					if (log != null)
					{
						log.WL("m.CreateFileHistory() GetCSDK() DOING Contacts.CreateAttachment");
					}				
						
					// The attachment has to exist before CreateHistory, because the same object is
					// passed as that call's last argument.
					attachment = application.ActFramework.SupplementalFileManager.CreateAttachment(AttachmentMate.Contact, filePath, fileName, false);

					if (log != null)
					{
						log.WL("m.CreateFileHistory() GetCSDK() DOING Contact Update");
					}


					//
					// make the history to attach to
					//
					if (log != null)
					{
						log.WL("m.CreateFileHistory() GetCSDK() DOING CreateHistory");
					}				
					
					application.ActFramework.Histories.CreateHistory(	application.ActFramework.Contacts.GetContactAsContactList(contact),
					                                       		Guid.Empty, 
																new HistoryType(SystemHistoryType.AllHistories), 
																false, 
																System.DateTime.Now, 
																System.DateTime.Now, 
																filePath, 
																"", 
																attachment); 
					if (log != null)
					{
						log.WL("m.CreateFileHistory() GetCSDK() DONE CreateHistory");
					}	
						
					// Clears the linking flag that SaveNote sets, once the attachment history has
					// been written.
					isLinking = false;	
					return true;

				}
				else
				{
					if (log != null)
					{
						log.WL("m.CreateFileHistory() GetCSDK() is NOT DOING ANYTHING - no contact");
					}	
				}

				if (log != null)
				{
					log.WL("m.CreateFileHistory() GetCSDK() leaving 1");
				}	
			}
			catch (Exception ex)
			{
				if (log != null)
				{
					log.WL("m.CreateFileHistory() Error: " + ex.Message + "");		
				}
				return false;
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Creates a note holding noteText for the current contact. It refuses when activities are
		/// suppressed, when pxSettings is disabled, or when the text is too long. Returns true
		/// whenever it gets past those checks without an exception, including the branch where no
		/// contact is set and nothing is written.
		/// </summary>
		private bool SaveNote(string noteText)
		{
			try
			{
				if (activitiesSuppressed)
				{
					return false;
				}

				if ( ! pxSettings.IsEnabled )
				{
					return false;
				}
				
				if (log != null)
				{
					log.WL("m.CreateNewClipHistory() ");
				}
							
				//
				// Note Size restricted to 65,535 bytes i.e. below 64K
				//
				
				if (noteText.Length >= 64000)
				{
					if (log != null)
					{
						log.WL("m.CreateNewClipHistory() clip too big - returning 0 ");
					}
					return false;
				}
				
				// Set before the note is created and left set afterwards; SaveAttachmentHistory is
				// the method in this class that clears it.
				isLinking = true;	
				NoteType noteType = new NoteType(SystemNoteType.All);
				if (noteType != null && noteText != null && contact != null)
				{

					if (log != null)
					{
						log.WL("m.CreateNewClipHistory() GetCSDK() DOING CreateNote");
					}
					currentNote = null;
					// The created note is kept in currentNote, so other code in the form can reach
					// the last note written; Update is then called on it to save it.
					currentNote = Framework.Notes.CreateNote(noteType, noteText, System.DateTime.Now, false, contact);					
						
					if (log != null)
					{
						log.WL("m.CreateNewClipHistory() GetCSDK() Done CreateNote");
					}
					if (currentNote == null && log != null)
					{
						log.WL("m.CreateNewClipHistory() GetCSDK() FAILED CreateNote");		
					}
					currentNote.Update();
					if (log != null)
					{
						log.WL("m.CreateNewClipHistory() Done update note");
					}
				}
				else
				{
					if (log != null)
					{
						log.WL("m.CreateNewClipHistory() GetCSDK() is NOT DOING ANYTHING - no clip");
					}	
				}

				return true;
			}
			catch (Exception ex)
			{
				if (log != null)
				{
					log.WL("m.CreateNewClipHistory() Error: " + ex.Message + "");
				}
				return false;
			}
		}

		/// <summary>
		/// Writes a "Phone Call" history for targetContact whose text is a formatted summary of the
		/// contact's details. Returns true once the history has been created and updated, even if
		/// GetFormattedData hit an error and left partial text.
		/// </summary>
		private bool LogContactHistory(Contact targetContact)
		{
			try
			{
				if (log != null)
				{
					log.WL("m.processContact()");	
				}
				string historyText = "";

				//
				// Set up a PX_ACT_DATA object with the new CSDK 
				//
				
				ContactRecord record;
				// The exporter must be given its contact and settings before any Get* call,
				// because those calls read from the state set here.
				ContactFieldExporter exporter = new ContactFieldExporter(Framework);
				exporter.SetCurrentContact(targetContact);
				exporter.SetPxSettings(pxSettings);
				if (log != null)
				{
					exporter.SetLogClassPointer(log);
				}
				
				//
				// Do basic contact fills
				//
				if (exporter.GetCommonDetails(commonDetailFields) == true)
				{
					bool homeDetailsFound = false;
					bool bizDetailsFound = false;
					
					homeDetailsFound = exporter.GetContactHomeDetails(contactHomeFields);
					bizDetailsFound = exporter.GetContactBizDetails(bizDetailFields);
				}

				//
				// make PXACT History data
				//
				record = exporter.GetPxDataRef();
				// historyText starts empty, and GetFormattedData replaces it with " " before
				// appending, so the history text always begins with a space followed by a line
				// break.
				GetFormattedData(ref historyText, record);
				
				//
				// write the PXACT History 
				//
				
				HistoryType historyType = Framework.Histories.GetHistoryType("Phone Call");
				History history = application.ActFramework.Histories.CreateHistory( targetContact, 
																		Guid.Empty, 
																		historyType,
																		false, 
																		System.DateTime.Now, 
																		System.DateTime.Now, 
																		"", 
																		historyText);
				history.Update();
				if (log != null)
				{
					log.WL("m.processContact() - DONE CreateHistory");
				}

				return true;
			}
			catch (Exception ex)
			{
				if (log != null)
				{
					log.WL("m.processContact() Error: " + ex.Message + "");
				}
				return false;
			}
		}

		/// <summary>
		/// Builds one line per field in the form "\nLabel:\tvalue" and appends each to
		/// csFullString. The three business address parts are joined by two spaces, and the Email
		/// line ends with an extra space. On an exception it returns false, and csFullString keeps
		/// whatever had been built up to the failing call.
		/// </summary>
		public bool GetFormattedData(ref string csFullString, ContactRecord localpxdata)
		{
			try
			{
				//
				//  If this function should fail then a default string should be returned [space filled]
				//
				csFullString = " ";

				string e = localpxdata.GetContact();
				csFullString = csFullString + "\n" + "Name:\t" + e + "";
				
				e = localpxdata.GetCompany();
				csFullString = csFullString + "\n" + "Business:\t" + e + "";
				
				e = localpxdata.GetJobTitle();
				csFullString = csFullString + "\n" + "Title:\t" + e + "";
				
				e = localpxdata.GetDivision();
				csFullString = csFullString + "\n" + "Department:\t" + e + "";

				e = localpxdata.GetBizAddress1();
				e = e + "  " + localpxdata.GetBizAddress2();
				e = e + "  " + localpxdata.GetBizAddress3();
				csFullString = csFullString + "\n" + "Address:\t" + e + "";
				
				e = localpxdata.GetBizCity();
				csFullString = csFullString + "\n" + "City:\t" + e + "";
				
				e = localpxdata.GetBizState();
				csFullString = csFullString + "\n" + "State:\t" + e + "";
				
				e = localpxdata.GetBizZip();
				csFullString = csFullString + "\n" + "Zip:\t" + e + "";

				e = localpxdata.GetContactMainPhone();
				csFullString = csFullString + "\n" + "Phone:\t" + e + "";
				
				e = localpxdata.GetContactFax();
				csFullString = csFullString + "\n" + "Fax:\t" + e + "";
				
				e = localpxdata.GetContactMobile();
				csFullString = csFullString + "\n" + "Mobile:\t" + e + "";
				
				e = localpxdata.GetContactWeb();
				csFullString = csFullString + "\n" + "Web:\t" + e + "";

				e = localpxdata.GetCompanyEmail();
				csFullString = csFullString + "\n" + "Email:\t" + e + " ";


				return true;

			}
			catch (Exception ex)
			{
				if (log != null)
				{
					log.WL("Error - m.GetFormattedData() - " + ex.Message + "");
				}
			}
			return false;
		}
		
		/// <summary>
		/// AddContactGroup
		/// </summary>
		private int AddContactToGroup()
		{
			try
			{
				if (log != null)
				{
					log.WL("Entering m.AddContactGroup()");
				}
				
				string groupName = callerInfo.GetGroupName();
				if (groupName == null || groupName.Length == 0)
				{
					if (log != null)
					{
						log.WL("Leaving - m.AddContactGroup() - no group name specified");
					}				
					return 0;
				}

				if (contact != null)
				{
					if (log != null)
					{
						log.WL("m.AddContactGroup() Attempting to add contact to Group[" + groupName + "]");
					}
					// A new manager is created on every call and replaces the one previously
					// stored in contactGroupAdder.
					contactGroupAdder = new GroupContactManager(Framework);
					if (log != null)
					{
						contactGroupAdder.SetLogClassPointer(log);
					}				
					if (contactGroupAdder.AddContactsToAGroup(contact, groupName))
					{
						application.RefreshView("Groups");

						if (log != null)
						{
							log.WL("Exiting m.AddContactGroup() Successful add");
						}				
						return 1;
					}
				}
				else
				{
					if (log != null)
					{
						log.WL("m.AddContactGroup() Can't add contact to Group because We NO Contact!");
					}				
				}
			}
			catch (Exception ex)
			{
				if (log != null)
				{
					log.WL("m.AddContactGroup() Error: " + ex.Message + "  Error adding contact to specific group - not the end of the world");
				}
			}

			return 0;
		}

		/// <summary>
		/// Resets both field maps to their defaults and then adds every contact database column
		/// that qualifies. On a framework that is not logged on, or when no descriptors come back,
		/// it returns false and the maps hold only the defaults.
		/// </summary>
		public bool GetUserFields(ref string userFields)
		{
			try
			{
				//
				// Clear the list
				//
				if (contactFieldMap.Count > 0 || activityFieldMap.Count > 0)
				{
					contactFieldMap.RemoveAllKeyValuePair();
					contactFieldMap.AddDefaultKeyValuePairs();
					
					activityFieldMap.RemoveAllKeyValuePair();
					activityFieldMap.AddDefaultKeyValuePairs();
				}
				else
				{
					contactFieldMap.AddDefaultKeyValuePairs();
					activityFieldMap.AddDefaultKeyValuePairs();
				}
				
				if ((Framework == null) || !Framework.IsLoggedOn)
				{
					if (log != null)
					{
						log.WL("m.GetUserFields() - Early Exit Fail - No Logon - No contact detected");
					}
					return false;
				}
				
				//
				// get the contact descriptors
				// 
				ContactFieldDescriptor[] descriptors;
				descriptors = Framework.Contacts.GetContactFieldDescriptors();

				if (descriptors == null)
				{
					return false;
				}
				
				string displayNames = "";
				// Keys for the contact columns start at 148 and rise by one for each column kept,
				// so the third qualifying column is stored under 150.
				int fieldKey = 148;
				for (int index = 0; index < descriptors.GetLength(0); index++)
				{
					ContactFieldDescriptor descriptor = descriptors[index];
					
					//
					// Check for a real database column to return in your list	
					//
					if (descriptor.ColumnName.Length != 0 && descriptor.ColumnName.IndexOf("Contacts", 0) >= 0 && descriptor.ACTFieldType != FieldDataType.YesNoCheck && descriptor.ACTFieldType != FieldDataType.MemoNote)
					{
						string columnPath = ((Act.Framework.ComponentModel.DBFieldDescriptor) descriptor).TableName.Trim() + "." + ((Act.Framework.ComponentModel.DBFieldDescriptor) descriptor).ColumnName.Trim();
						contactFieldMap.AddOrReplace(fieldKey, columnPath);
						fieldKey++;
						displayNames = displayNames + ((MemberDescriptor) descriptor).DisplayName + "|";	
					}
				}

					// The number is the character length of the name list including its trailing
					// pipes: names "City" and "Zip" give "City|Zip|", which is 9 long, so the
					// result is "num|9|City|Zip|".
					userFields = "num|" + displayNames.Length + "|" + displayNames;

					if (log != null && ! isUserFieldsLogged)
					{
						isUserFieldsLogged = true;
						log.WL("m.GetUserFields() UserFlds[" + userFields + "]");
					}


				

				return true;

			}
			catch (Exception ex)
			{
				if (log != null)
				{
					log.WL("Error: m.GetUserFields() Exception: " + ex.Message + "");
				}
				return false;
			}


		}

		//
		// String Workerz Functions
		//
		private string ReadFileText(string filePath)
		{
			string text = string.Empty;
			byte value = 0;
			
			if (! File.Exists(filePath) )
			{
				return "";
			}


			BinaryReader reader = new BinaryReader(File.Open(filePath, FileMode.Open));

			try
			{
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					value = reader.ReadByte();
					text += Convert.ToChar(value).ToString();
				}

				reader.Close();
				return text;
			}
			catch (Exception ex)
			{
				if (log != null)
				{
					log.WL("Error - m.ReadTextFromFile() - unable to read input file " + ex.Message + "");
				}
				reader.Close();
			}
			return "";
		}
		
		
		/// <summary>
		/// Opening a StreamWriter with append set to false creates the file or truncates it to zero
		/// length. Closing it straight away leaves the file empty, so text is never written to it.
		/// </summary>
		private bool ClearFile(string filePath, string text)
		{
			StreamWriter writer = new StreamWriter(filePath, false);
					
					

			try
			{
				writer.Close();
				return true;
			}
			catch (Exception ex)
			{
				if (log != null)
				{
					log.WL("Error - m.WriteTextToFile() - unable to write text file " + ex.Message + "");
				}
				text = "";
				writer.Close();
			}
			return false;
		}

		/// <summary>
		/// Exposes pendingPhase without checking the value, so any caller can read or replace the
		/// phase the form is waiting on.
		/// </summary>
		public ExportPhase Outcome
		{
			get
			{
				return pendingPhase;
			}
			set
			{
				pendingPhase = value;
			}
		}

		/// <summary>
		///     EnsureCompanyEmailIsPersonal
		/// </summary>
		private void SwapEmailAddresses()
		{			
			string personalEmail = callerInfo.GetPersonalEmail();
			if( personalEmail.Length <= 0 )
			{
				//
				// Personal Email does not exists in web
				//
				callerInfo.SetPersonalEmail(  callerInfo.GetCompanyEmail());
				if(log != null )
				{
					log.WL("m.EnsureCompanyEmailIsPersonal() : App Defaults - C Mail [" + callerInfo.GetCompanyEmail());
				}
				callerInfo.SetCompanyEmail( personalEmail );
			}
			
		}
		
		/// <summary>
		///     ~Remove contacts with a null company.
		/// </summary>
		private ContactList RemoveContactsWithoutCompany(ContactList contacts)
		{
			// Walking from the end means each RemoveAt shifts only entries that have already been
			// checked, so no contact is skipped.
			for (int index = contacts.Count - 1; index >= 0; index--)
			{
				
				if( contacts[index].CompanyID == Guid.Empty )		
				{
					contacts.RemoveAt(index);
				}
			}
			return contacts;
		}
		
		private void OnFormLoad(object sender, EventArgs e)
		{
		}
	}
}
