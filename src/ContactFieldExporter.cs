/*
 * Reads contact and company field values through the Act framework and packs them either into a
 * ContactRecord or into a delimited text string. A caller supplies the framework, log writer,
 * settings and current contact, then calls GetCommonDetails, which creates a fresh ContactRecord;
 * GetContactBizDetails and GetContactHomeDetails add to that same record, and WritePxDataTofile
 * serializes it into a caller's buffer. GetCompanyDetails works apart from the record, reading a
 * passed Company into a string. Each of the four Get...Details methods looks fields up by the
 * names at fixed positions in its FldArr argument, catches any exception, logs it when a log
 * writer is set, and returns false.
 */
using System;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using System.Windows.Forms;
using Act.UI;
using System.Data;

namespace VelviBex
{
    /// <summary>
    /// Holds the state shared by one export pass: the framework, the contact being read, the
    /// settings, the optional log and the record under construction. The detail methods depend on
    /// that state being set first, so the order of calls matters.
    /// </summary>
    public class ContactFieldExporter

    {
        /// <summary>
        /// Source of the field descriptors for both contacts and companies. Only the one-argument
        /// constructor sets it, because SetFramework is private. An instance built with the
        /// parameterless constructor keeps this null, so every descriptor lookup throws and each
        /// detail method returns false.
        /// </summary>
        private ActFramework m_pActFramework = null;
        /// <summary>
        /// The contact that GetFieldValue reads from. It is set by SetCurrentContact and is not
        /// used by GetCompanyDetails, which reads the Company passed to it instead.
        /// </summary>
        private Act.Framework.Contacts.Contact m_pCurrContact = null;
        /// <summary>
        /// Only IsMarked is read, and only by GetCommonDetails, where it decides whether the
        /// salutation field is fetched.
        /// </summary>
        private ContactState m_pPxSettings = null;
        /// <summary>
        /// Optional. Every catch block checks it for null, so leaving it unset only turns off
        /// logging of exceptions.
        /// </summary>
        private LogWriter m_pPxLog = null;
        /// <summary>
        /// The record that is filled in. GetCommonDetails replaces it with a new instance, so it
        /// must run before the biz, home and write methods, which dereference it without checking
        /// for null.
        /// </summary>
        private ContactRecord m_pPxDataRef = null;
        /// <summary>
        /// Scratch descriptor that each lookup overwrites. Its value only matters between the
        /// lookup and the read that follows it.
        /// </summary>
        private MutableEntityFieldDescriptor FieldDesc = null;
        /// <summary>
        /// Scratch holder for the raw value that the last GetValue call returned. It is shared by
        /// GetFieldValue and GetCompanyDetails.
        /// </summary>
        private object tempobj;

        //constructor
        public ContactFieldExporter()
        {
         
        }

        /// <summary>
        /// Sets the framework only. The contact, settings and log must still be supplied through
        /// their setters before any details are read.
        /// </summary>
        public ContactFieldExporter(ActFramework actfm)
        {
            SetFramework(actfm);
        }

        /// <summary>
        /// Returns the current record reference. A later GetCommonDetails call puts a new record in
        /// the field, but a reference fetched earlier still points at the old record.
        /// </summary>
        public ContactRecord GetPxDataRef()
        {
            return m_pPxDataRef;
        }

        //This function sets the current contact whose details are read below
        public void SetCurrentContact(Act.Framework.Contacts.Contact currContact)
        {
            // Each later GetFieldValue call reads from this contact. Changing it between the
            // common, biz and home calls would mix two contacts into one record.
            m_pCurrContact = currContact;
        }

        private void SetFramework(ActFramework actfm)
        {
            m_pActFramework = actfm;
        }

        public void SetLogClassPointer(LogWriter pxLog)
        {
            m_pPxLog = pxLog;
        }

        //This function is used to mark if the info collected is the personal res info or business info
        private void SetPersonalResFlag()
        {
            // Always passes the literal "Business", whatever address set was read. Nothing in the
            // shown code calls this method.
            m_pPxDataRef.SetBizRHomeFlag(string.Intern("Business"));
        }

        /// <summary>
        /// Must be set before GetCommonDetails runs. Otherwise the IsMarked check throws after the
        /// first seven fields have been stored, and the method returns false.
        /// </summary>
        public void SetPxSettings(ContactState pxsettingptr)
        {
            m_pPxSettings = pxsettingptr;
        }

        //Grabs all the common details of a contact, personal and business, and sets it in pxdataref class
        //Commond details is all the fields except Business address and home address
        //which is gathered from two different functions below
        public bool GetCommonDetails(string[] FldArr)
        {
            // Fills a new ContactRecord from FldArr[0] through FldArr[6], plus FldArr[7] when
            // IsMarked is set. An empty array returns false. An array that is not empty but too
            // short throws an index exception, which is caught, so the method returns false and
            // the fields already stored stay in the record.
            string ReadFieldAs = "";
            try
            {
                // The old record is dropped before the length check. A call with an empty array
                // therefore still leaves a new, empty record behind.
                m_pPxDataRef = null;
                m_pPxDataRef = new ContactRecord();

                if (FldArr.Length <= 0)
                    return false;

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[0], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                // GetFieldValue turns both null values and read errors into "", so a blank field
                // skips its setter rather than storing an empty string.
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetContact(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[1], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetCompany(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[2], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetJobTitle(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[3], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetDivision(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[4], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetFirstName(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[5], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetLastName(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[6], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetMiddleName(ReadFieldAs);
                }
                // The salutation is read only when the settings flag is true. With the flag false,
                // an array of seven names is enough.
                if (m_pPxSettings.IsMarked == true)
                {
                    FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[7], true);
                    ReadFieldAs = GetFieldValue(FieldDesc);
                    if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                    {
                        m_pPxDataRef.SetSalutation(ReadFieldAs);
                    }
                }
                return true;
            }
            catch     (System.Exception e)
            {
                // The log line names the method and appends the exception message followed by "
                // -EXCEPTION"; the stack trace is not written.
                if (m_pPxLog != null)
                {
                    m_pPxLog.WL(string.Intern("PrdProcessingXp plugin. Function: GetCommonDetails (ApPxPlug/OutPxData.cs) Message: ") + e.Message + string.Intern(" -EXCEPTION"));
                }

                return false;
            }
        }

        //This gets the company details of the contact from the company table...
        //Note that it passes a pointer to the entity (ActFramework's Company entity)
        public bool GetCompanyDetails(string[] FldArr, ref string csFullString, Act.Framework.Companies.Company m_pCompany)
        {
            
            // Builds csFullString from a Company instead of from m_pCurrContact, and never touches
            // the record. FldArr needs at least twelve names because position 11 is read. If the
            // array is empty, the method returns false before csFullString is reset, so the
            // caller's string stays unchanged.
            try
            {

                if (FldArr.Length <= 0)
                    return false;

                // Any previous contents of the caller's string are replaced. The string begins
                // with "FNAME:" and each non-blank value is appended after it, ending in "&".
                csFullString = string.Intern("FNAME:");

                //1. Full Company Name
                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[0], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();


                    // For example, a company named "Acme" with a blank DBA and ID "7" starts the
                    // string as "FNAME: CompanyName: Acme&7&".
                    csFullString += " CompanyName: " + strRetVal + "&";
                }


                //2. DBA
                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[1], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string  strRetVal = tempobj.ToString();

                    csFullString += " DBA:" + strRetVal + "&";
                }

                //3. ACT ID
                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[2], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();
                    
                    // The ID is appended with no label, so a reader of the string can only tell it
                    // apart by its position after the named fields.
                    csFullString += strRetVal + "&";
                }


                //4. Company Type

                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[11], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();
                    
                    csFullString += strRetVal + "&";
                }


                //5. Parent Company Name

                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[3], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();

                    csFullString += " COMPPName: " + strRetVal + "&";
                }


                //6. Company Address 1

                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[4], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();

                    csFullString += " COMPAd1: " + strRetVal + "&";
                }


                //7. Company Address 2

                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[5], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();

                    csFullString += " COMPAd2: " + strRetVal + "&";
                }


                //8. Citys
                 
                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[6], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();

                    csFullString += " COMPCity:" + strRetVal + "&";
                }

                //9. State 

                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[7], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();

                    csFullString += " COMPState:" + strRetVal + "&";
                }

 
                //10. Zip

                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[8], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();
                    
                    // The zip is appended unlabelled, between " COMPState:" and " COMPCountry:".
                    csFullString += strRetVal + "&";
                }

 
                //11. Country

                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[9], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();

                    csFullString += " COMPCountry:" + strRetVal + "&";
                }


                //12. Company Phone

                FieldDesc = m_pActFramework.Companies.GetCompanyFieldDescriptor(FldArr[10], true);
                tempobj = FieldDesc.GetValue(m_pCompany);
                if (tempobj != null && tempobj.ToString().Length != 0)
                {
                    string strRetVal = tempobj.ToString();

                    csFullString += " COMPPhone:" + strRetVal + "&";
                }

                return true;
            }
            catch     (System.Exception e)
            {
                // If a later lookup throws, csFullString keeps the values appended so far, because
                // it is passed by ref, while the method returns false.
                if (m_pPxLog != null)
                {
                    m_pPxLog.WL(string.Intern("PrdProcessingXp plugin. Function: GetCompanyDetails (ApPxPlug/OutPxData.cs) Message: ") + e.Message + string.Intern(" -EXCEPTION"));
                }

                return false;
            }

        }


        //This is a helper function that retrieves and converts a field's value
        //to string
        public string  GetFieldValue(MutableEntityFieldDescriptor Field)
        {
            // Returns the value's ToString text, or "" both when the value is null and when
            // reading fails. Callers therefore never receive null from it.
            string ReadFieldAs = "";

            try
            {
                // Reads from m_pCurrContact. If no contact has been set, whatever GetValue does
                // with null decides between a blank value and the catch path; either way the
                // result is "".
                tempobj = Field.GetValue(m_pCurrContact);

                if (tempobj != null)
                {
                    ReadFieldAs = tempobj.ToString();
                }
            }
            catch     (System.Exception e)
            {
                if (m_pPxLog != null)
                {
                    m_pPxLog.WL(string.Intern("PrdProcessingXp plugin. Function: GetFormattedFieldValue(ApPxPlug/OutPxData.cs) Message: ") + e.Message + string.Intern(" -EXCEPTION"));
                }

                return "";
            }

            return ReadFieldAs;
        }


        //Gets the business details of the contact 
        //Note the use of GetFieldValue() above
        public bool GetContactBizDetails(string[] FldArr)
        {
            // Adds business address and phone fields from FldArr[0] to FldArr[14] into the record
            // that GetCommonDetails created, so the array needs fifteen names. If no record exists
            // yet, the first non-blank value throws on the null record and the method returns
            // false.
            string ReadFieldAs = "";
            try
            {
                // A length of zero stops here. Shorter arrays that are not empty fail later with
                // an index exception, which is caught and turns into false.
                if (FldArr.Length <= 0)
                    return false;

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[0], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetBizAddress1(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[1], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetBizAddress2(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[2], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetBizCity(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[3], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetBizState(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[4], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetBizZip(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[5], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetBizCountry(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[6], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetCompanyEmail(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[7], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    // The main phone, mobile, pager and alternate phone share setters with
                    // GetContactHomeDetails. If both methods run, a non-blank value from the later
                    // call overwrites one from the earlier call.
                    m_pPxDataRef.SetContactMainPhone(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[8], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetCompanyPhoneExt(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[9], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetCompanyFax(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[10], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetContactMobile(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[11], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetCompanyWeb(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[12], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetContactPager(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[13], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    // An alternate phone found here is replaced by the home method's FldArr[8]
                    // value when that method runs afterwards and that value is not blank.
                    m_pPxDataRef.SetContactAltPhone(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[14], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetBizAddress3(ReadFieldAs);
                }

                return true;
            }
            catch     (System.Exception e)
            {
                if (m_pPxLog != null)
                {
                    m_pPxLog.WL(string.Intern("PrdProcessingXp plugin. Function: GetContactBizDetails (OutPxData.cs) Message: ") + e.Message + string.Intern(" -EXCEPTION"));
                }

                return false;
            }
        }

        //Gets the home details of the contact
        public bool GetContactHomeDetails(string[] FldArr)
        {
            // Adds home address, email and phone fields from FldArr[0] to FldArr[13], so the array
            // needs fourteen names. Like the business method, it relies on GetCommonDetails having
            // created the record.
            string ReadFieldAs = "";
            try
            {
                if (FldArr.Length <= 0)
                    return false;

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[0], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetHomeAddress1(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[1], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetHomeAddress2(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[2], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetHomeCity(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[3], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   m_pPxDataRef.SetHomeState(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[4], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetHomeZip(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[5], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {	
                    m_pPxDataRef.SetHomeCountry(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[6], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetPersonalEmail(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[7], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    // The home phone has its own setter. The alternate phone, pager and mobile
                    // below write the same record slots as the business method.
                    m_pPxDataRef.SetContactHomePhone(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[8], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetContactAltPhone(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[9], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    // Fax goes to SetContactFax here, while the business method uses
                    // SetCompanyFax, so both values can be kept.
                    m_pPxDataRef.SetContactFax(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[10], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetContactPager(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[11], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                   // Web goes to SetContactWeb, separate from the business method's SetCompanyWeb.
                   m_pPxDataRef.SetContactWeb(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[12], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetContactMobile(ReadFieldAs);
                }

                FieldDesc = m_pActFramework.Contacts.GetContactFieldDescriptor(FldArr[13], true);
                ReadFieldAs = GetFieldValue(FieldDesc);
                if (ReadFieldAs != null && ReadFieldAs.Length != 0)
                {
                    m_pPxDataRef.SetHomeAddress3(ReadFieldAs);
                }

                return true;
            }
            catch     (System.Exception e)
            {
                if (m_pPxLog != null)
                {
                    m_pPxLog.WL(string.Intern("PrdProcessingXp plugin. Function: GetContactHomeDetails (OutPxData.cs) Message: ") + e.Message + string.Intern(" -EXCEPTION"));
                }

                return false;
            }
        }

        
        /// <summary>
        /// Serializes the accumulated record into csBuffer. It returns true only when
        /// SerializeForPrd reports success. A false result, a missing record, or an exception
        /// during serialization all fall through to false.
        /// </summary>
        public bool WritePxDataTofile(ref string csBuffer)
        {
            try
            {
                //Serialize our data to a string passed by ref
                if (m_pPxDataRef.SerializeForPrd(ref csBuffer) == true)
                    return true;

 
            }
            catch     (System.Exception e)
            {
                if (m_pPxLog != null)
                {
                    m_pPxLog.WL(string.Intern("PrdProcessingXp plugin. Function: WritePxDataTofile (OutPxData.cs) Message: ") + e.Message + string.Intern(" -EXCEPTION"));
                }
            }

            // Reached when serialization returns false and also after a caught exception, so the
            // caller cannot tell these two cases apart.
            return false;
        }

    }

}
