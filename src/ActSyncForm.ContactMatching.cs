/*
 * Decides how incoming caller data is written into an Act contact, based on how many contacts the
 * configured lookup returns. The int-returning sync methods query lookupProvider and then do one
 * of three things: create a new contact, pass an existing one to ApplyContact, or return -1,
 * sometimes after setting Outcome. When several contacts match, ChooseContactIndex shows a
 * ContactPickerDialog, and its integer result is cast to ContactCountState to choose the branch.
 * The fill helpers copy values from callerInfo into contact and company records, with the address
 * blocks chosen by pxSettings. Exceptions are caught in each method and written to log only when
 * log is non-null.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelviBex
{
    public partial class ActSyncForm : Form
    {
        /// <summary>
        /// Stores the found contact in the shared contact field, then runs ContactUpdate and
        /// FillContactFields on it. Update is called last, after both helpers have written their
        /// values to the record.
        /// </summary>
        private void ApplyContact(Act.Framework.Contacts.Contact contactRecordFoundInAf)
        {
            contact = contactRecordFoundInAf;
            ContactUpdate(contactRecordFoundInAf);
            FillContactFields(contactRecordFoundInAf);
            contactRecordFoundInAf.Update();
        }
        /// <summary>
        /// Creates a contact without any lookup. Returns 1 when CreateNewContact completes and -1
        /// if it throws.
        /// </summary>
        private int RunBasicSync()
        {
            try
            {
                CreateNewContact();
                return 1;
            }
            catch (Exception ex)
            {
                if (null != log)
                    log.WL("Exception in VA:" + ex.Message + ", Stack trace:");
            }
            return -1;
        }
        /// <summary>
        /// Branches on the lookup's contact count. Zero, or a null lookup, creates a new contact,
        /// exactly one is updated in place, and more than one goes to the picker. Each branch calls
        /// GetContacts(null) again rather than keeping the first result.
        /// </summary>
        private int SyncByContactCount()
        {


            try
            {
                ContactLookup oContactLookup = lookupProvider.GetContactLookupByPxSetting();
                // The null test comes first so the short-circuiting || never calls GetContacts on
                // a null lookup.
                if (null == oContactLookup || oContactLookup.GetContacts(null).Count == 0)
                {
                    if (null != log)
                        log.WL("0x0001-No Contacts found in AF for contact:");
                    CreateNewContact();
                    return 1;
                }
                else if (oContactLookup.GetContacts(null).Count == 1)
                {
                    if (null != log)
                        log.WL("0x0002-Single Contact found in AF");
                    // With a count of exactly 1, index 0 is the only element.
                    ApplyContact(oContactLookup.GetContacts(null)[0]);
                    return 1;
                }
                else
                {
                    ///Multiple Contacts found, get the correct contact.
                    if (null != log)
                        log.WL("0x0004-Multiple Contact(" + oContactLookup.GetContacts(null).Count.ToString() + ") found, selecting contact based on matching criteria..");

                    // The picker returns a plain int. Any value that no case matches falls to
                    // default and returns -1 without changing Outcome.
                    switch ((ContactCountState)ChooseContactIndex(oContactLookup.GetContacts(null).Count))
                    {
                        case ContactCountState.SingleMatch: //Single contact found.
                            if (null != log)
                                log.WL("0x0008-Multiple Contacts resolved into single contact based on matching criteria..");
                            // SingleMatch applies the first element of a fresh GetContacts(null)
                            // list. No index from the dialog is used here.
                            ApplyContact(oContactLookup.GetContacts(null)[0]);
                            return 1;
                        case ContactCountState.Skip: //No single contact found and skip option enabled.
                            if (null != log)
                                log.WL("0x0010-Multiple Contacts exist in AF, and option is enabled to skip.");

                            // Skip and Ignore both return -1. They differ only in the Outcome
                            // value recorded: SkippedOnUser for Skip and SkippedInSettings for
                            // Ignore.
                            Outcome = ExportPhase.MultipleContactsInAfSkippedOnUser;
                            return -1;
                        case ContactCountState.Ignore: //No single contact found and ignore option enabled.
                            if (null != log)
                                log.WL("0x0020-Multiple Contacts exist in AF, and option is enabled to ignore.");
                            Outcome = ExportPhase.MultipleContactsInAfSkippedInSettings;
                            return -1;
                        case ContactCountState.CreateNew: //No single contact found, create a new contact.
                            if (null != log)
                                log.WL("0x0040-Multiple Contacts exist in AF, create a new contact for this.");
                            // CreateNew adds a separate contact and leaves all the existing
                            // matches untouched.
                            CreateNewContact();
                            return 1;
                        // Cancelled and any unrecognised value share this branch, which writes two
                        // log lines and leaves Outcome as it was.
                        case ContactCountState.Cancelled:
                        default:
                            if (null != log)
                                log.WL("0x0080-user skipped.");

                            if (null != log)
                                log.WL("0x0100-user cancelled.");
                            return -1;
                    }
                }


            }
            catch (Exception ex)
            {
                // After logging, control falls through to the final return -1.
                if (null != log)
                    log.WL("0x0040-Exception in VB:" + ex.Message + ", Stack trace:");
            }
            return -1;
        }
        /// <summary>
        /// Handles zero matches the same way as SyncByContactCount. Any count of one or more is
        /// only logged and returns -1, with no contact updated, no picker shown and Outcome not
        /// set.
        /// </summary>
        private int ReportMultipleContacts()
        {
            try
            {
                ContactLookup oContactLookup = lookupProvider.GetContactLookupByPxSetting();
                if (null == oContactLookup || oContactLookup.GetContacts(null).Count == 0)
                {
                    if (null != log)
                        log.WL("0x1000-No Contacts found in AF for contact:");
                    CreateNewContact();
                    return 1;
                }
                else
                {
                    // This branch is reached whenever the count is one or more, including exactly
                    // one.
                    if (null != log)
                        log.WL("0x2000-Multiple Contact(" + oContactLookup.GetContacts(null).Count.ToString() + ") found in AF.");

                    if (null != log)
                        log.WL("0x4000-User has selected option NOT to check for duplicate contact name. Activate settings form.");

                    return -1;
                }

            }
            catch (Exception ex)
            {
                if (null != log)
                    log.WL("Exception in VC:" + ex.Message + ", Stack trace:");
            }
            return -1;
        }
        /// <summary>
        /// Like SyncByContactCount except that one match is not treated separately. Any non-zero
        /// count goes straight to the picker, so the dialog decides even when only one contact
        /// exists.
        /// </summary>
        private int SyncWithUserChoice()
        {
            try
            {
                ContactLookup oContactLookup = lookupProvider.GetContactLookupByPxSetting();
                if (null == oContactLookup || oContactLookup.GetContacts(null).Count == 0)
                {
                    if (null != log)
                        log.WL("0x00010-No Contacts found in AF for contact:");
                    CreateNewContact();
                    return 1;
                }
                else
                {
                    if (null != log)
                        log.WL("0x00100-Multiple Contact(" + oContactLookup.GetContacts(null).Count.ToString() + ") found in AF.");

                    // The same cast and case mapping as in SyncByContactCount. Here the default
                    // branch writes a single log line.
                    switch ((ContactCountState)ChooseContactIndex(oContactLookup.GetContacts(null).Count))
                    {
                        case ContactCountState.SingleMatch: //Single contact found.
                            if (null != log)
                                log.WL("0x001000-Multiple Contacts resolved into single contact based on matching criteria..");

                            // As in the other picker path, the first element of the lookup's list
                            // is the one applied.
                            ApplyContact(oContactLookup.GetContacts(null)[0]);
                            return 1;
                        case ContactCountState.Skip: //No single contact found and skip option enabled.
                            if (null != log)
                                log.WL("0x002000-Multiple Contacts exist in AF, and option is enabled to skip.");

                            Outcome = ExportPhase.MultipleContactsInAfSkippedOnUser;
                            return -1;
                        case ContactCountState.Ignore: //No single contact found and ignore option enabled.
                            if (null != log)
                                log.WL("0x004000-Multiple Contacts exist in AF, and option is enabled to ignore.");

                            Outcome = ExportPhase.MultipleContactsInAfSkippedInSettings;
                            return -1;
                        case ContactCountState.CreateNew: //No single contact found, create a new contact.
                            if (null != log)
                                log.WL("0x008000-Multiple Contacts exist in AF, create a new contact for this.");
                            CreateNewContact();
                            return 1;
                        case ContactCountState.Cancelled:
                        default:
                            if (null != log)
                                log.WL("0x010000-user skipped.");
                            return -1;
                    }


                }

            }
            catch (Exception ex)
            {
                if (null != log)
                    log.WL("Exception in VD:" + ex.Message + ", Stack trace:");
            }


            return -1;
        }
        /// <summary>
        /// Chooses the dialog variant from ConflictMode. Prompt gets a dialog with _canIgnore set
        /// to true, and every other mode gets one with it false. The dialog's raw integer result is
        /// returned for the caller to cast.
        /// </summary>
        private int ChooseContactIndex(int contactsFound)
        {
            if (pxSettings.ConflictMode == ExportMode.Prompt)
            {
                return ShowPickerWithPrompt(contactsFound);
            }
            return ShowPicker(contactsFound);
        }
        /// <summary>
        /// All three input fields are set before ShowDialog, so they are in place when the modal
        /// dialog opens. _conflictResult is read after the dialog closes and before the using block
        /// disposes it.
        /// </summary>
        private int ShowPickerWithPrompt(int contactsFound)
        {
            using (ContactPickerDialog ContactSelect = new ContactPickerDialog())
            {
                ContactSelect._conflictOption = pxSettings.DuplicateOption;
                ContactSelect._contactFound = contactsFound;
                ContactSelect._canIgnore = true;
                ContactSelect.ShowDialog();
                return ContactSelect._conflictResult;
            }
        }
        /// <summary>
        /// Matches ShowPickerWithPrompt except that _canIgnore is false.
        /// </summary>
        private int ShowPicker(int contactsFound)
        {
            using (ContactPickerDialog ContactSelect = new ContactPickerDialog())
            {
                ContactSelect._conflictOption = pxSettings.DuplicateOption;
                ContactSelect._contactFound = contactsFound;
                ContactSelect._canIgnore = false;
                ContactSelect.ShowDialog();
                return ContactSelect._conflictResult;
            }
        }
        /// <summary>
        /// Builds a contact's values from callerInfo: full name, company, division and title, user
        /// fields, e-mails and addresses. It does not call Update itself. If a step throws, the
        /// fields written before it stay on the record and the rest are skipped.
        /// </summary>
        private void FillContactFromData(Act.Framework.Contacts.Contact contactRecordRequired)
        {
            try
            {
                // The salutation is prefixed only when the setting is on and the salutation is
                // non-empty. For example, salutation "Dr" and contact "Ann Lee" give "Dr Ann Lee",
                // while an empty salutation gives just "Ann Lee".
                if (pxSettings.UseSalutation && callerInfo.GetSalutation().Length > 0)
                    contactRecordRequired.FullName = callerInfo.GetSalutation() + " " + callerInfo.GetContact();
                else
                    contactRecordRequired.FullName = callerInfo.GetContact();
                // IsOpen is cleared only when the detail-pane grouping preference is exactly
                // "Grouped". FillContactFields clears it without this check.
                string sUserPref = Framework.Preferences.UserPreferences.GetStringValue("Contacts.DetailPane.Grouping");
                if (sUserPref.Equals("Grouped"))
                    contactRecordRequired.Fields["IsOpen", true] = false;

                // An empty incoming company leaves the record's existing Company value unchanged.
                if (callerInfo.GetCompany().Length > 0)
                    contactRecordRequired.Company = callerInfo.GetCompany();

                SetContactDivisionAndTitle(contactRecordRequired);
                WriteUserFields(contactRecordRequired);
                WriteContactEmails(contactRecordRequired);

                // AddressTarget is stored as a number and cast here. Any value other than
                // Business, Home or Both falls back to writing the business address.
                switch ((SyncTarget)pxSettings.AddressTarget)
                {
                    case SyncTarget.Business:
                        WriteContactBusiness(contactRecordRequired);
                        break;
                    case SyncTarget.Home:
                        WriteContactHome(contactRecordRequired);
                        break;
                    case SyncTarget.Both:
                        WriteContactBusiness(contactRecordRequired);
                        WriteContactHome(contactRecordRequired);
                        break;
                    default:
                        WriteContactBusiness(contactRecordRequired);
                        break;
                }
            }
            catch (Exception ex)
            {
                if (null != log)
                    log.WL("0x00100-Exception in ActivateSettingsForm:" + ex.Message + ", Stack trace:");
            }

        }
        /// <summary>
        /// Assigns the company string to both Name and the multiline field, then fills the details.
        /// The main and alternate addresses are then written under two independent settings, so
        /// either, both or neither may run. No Update is called here.
        /// </summary>
        private void FillCompany(Act.Framework.Companies.Company companyRecord)
        {
            try
            {
                companyRecord.Name = callerInfo.GetCompany();
                // The field descriptor is looked up again on every call and written through
                // SetValue rather than a typed property.
                Act.Framework.MutableEntities.MutableEntityFieldDescriptor multilineField = Framework.GetFieldDescriptor(FieldNames.MultilineAutomationID, true);
                multilineField.SetValue(companyRecord, callerInfo.GetCompany());
                FillCompanyDetails(companyRecord);
                if (pxSettings.UpdateCompanyAddress)
                    WriteCompanyAddress(companyRecord);
                if (pxSettings.UpdateCompanyAltAddress)
                    WriteCompanyAddressAlt(companyRecord);
            }
            catch (Exception ex)
            {
                if (null != log)
                    log.WL("0x01000-Exception in ActivateSettingsFormCompany:" + ex.Message + ", Stack trace:");
            }
        }
        /// <summary>
        /// Does not assign Name. It writes the multiline field and the details, then calls Update,
        /// so unlike FillCompany its changes are followed by an Update on the same record.
        /// </summary>
        private void SetCompanyName(Act.Framework.Companies.Company companyRecordRequired)
        {
            try
            {
                Act.Framework.MutableEntities.MutableEntityFieldDescriptor multilineField = Framework.GetFieldDescriptor(FieldNames.MultilineAutomationID, true);
                multilineField.SetValue(companyRecordRequired, callerInfo.GetCompany());
                FillCompanyDetails(companyRecordRequired);
                companyRecordRequired.Update();
            }
            catch (Exception ex)
            {
                if (null != log)
                    log.WL("0x01000-Exception in upd_comp:" + ex.Message + ", Stack trace:");
            }
        }
        /// <summary>
        /// Applies the same field, e-mail and address steps as FillContactFromData to a contact
        /// already found. Name, company and the grouping-preference check are skipped, and IsOpen
        /// is always cleared.
        /// </summary>
        private void FillContactFields(Act.Framework.Contacts.Contact contactRecordFoundInAf)
        {
            try
            {
                contactRecordFoundInAf.Fields["IsOpen", true] = false;
                SetContactDivisionAndTitle(contactRecordFoundInAf);
                WriteUserFields(contactRecordFoundInAf);
                WriteContactEmails(contactRecordFoundInAf);

                switch ((SyncTarget)pxSettings.AddressTarget)
                {
                    case SyncTarget.Business:
                        WriteContactBusiness(contactRecordFoundInAf);
                        break;
                    case SyncTarget.Home:
                        WriteContactHome(contactRecordFoundInAf);
                        break;
                    case SyncTarget.Both:
                        WriteContactBusiness(contactRecordFoundInAf);
                        WriteContactHome(contactRecordFoundInAf);
                        break;
                    default:
                        WriteContactBusiness(contactRecordFoundInAf);
                        break;
                }
            }
            catch (Exception ex)
            {
                if (null != log)
                    log.WL("0x0100-Exception in FillContactFields:" + ex.Message + ", Stack trace:");
            }
        }
        /// <summary>
        /// Both values come from callerInfo, and each is passed to SetContactField with a final
        /// argument of false.
        /// </summary>
        private void SetContactDivisionAndTitle(Act.Framework.Contacts.Contact contactRecordFoundInAf)
        {

            SetContactField(contactRecordFoundInAf, FieldNames.DivisionAutomationID, callerInfo.GetDivision(), false);
            SetContactField(contactRecordFoundInAf, FieldNames.JobTitleAutomationID, callerInfo.GetJobTitle(), false);

        }
        private void FillCompanyDetails(Act.Framework.Companies.Company companyRecord)
        {
            try
            {
                SetCompanyField(companyRecord, companyFieldNames[0], callerInfo.GetCompany(), false);
                if (callerInfo.GetBizAddress1().Length == 0
                    || GetCompanyFieldValue(companyRecord, companyFieldNames[1]) == callerInfo.GetBizAddress1())
                {
                    SetCompanyField(companyRecord, companyFieldNames[2], callerInfo.GetBizAddress2(), false);
                    SetCompanyField(companyRecord, companyFieldNames[11], callerInfo.GetBizAddress3(), false);
                }
                else
                {
                    SetCompanyField(companyRecord, companyFieldNames[1], callerInfo.GetBizAddress1(), true);
                    SetCompanyField(companyRecord, companyFieldNames[2], callerInfo.GetBizAddress2(), true);
                    SetCompanyField(companyRecord, companyFieldNames[11], callerInfo.GetBizAddress3(), true);
                }
                // City, state, zip and country (slots 3 to 6) are written with false in every
                // case, whatever the address-line branch did.
                SetCompanyField(companyRecord, companyFieldNames[3], callerInfo.GetBizCity(), false);
                SetCompanyField(companyRecord, companyFieldNames[4], callerInfo.GetBizState(), false);
                SetCompanyField(companyRecord, companyFieldNames[5], callerInfo.GetBizZip(), false);
                SetCompanyField(companyRecord, companyFieldNames[6], callerInfo.GetBizCountry(), false);

                if (callerInfo.GetCompanyPhone().Length == 0
                    || GetCompanyFieldValue(companyRecord, companyFieldNames[7]) == callerInfo.GetCompanyPhone())
                {
                    SetCompanyField(companyRecord, companyFieldNames[8], callerInfo.GetCompanyPhoneExt(), false);
                }
                else
                {
                    SetCompanyField(companyRecord, companyFieldNames[7], callerInfo.GetCompanyPhone(), true);
                    SetCompanyField(companyRecord, companyFieldNames[8], callerInfo.GetCompanyPhoneExt(), true);
                }
                // Fax and web (slots 9 and 10) are always written with false, independent of the
                // phone branch.
                SetCompanyField(companyRecord, companyFieldNames[9], callerInfo.GetCompanyFax(), false);
                SetCompanyField(companyRecord, companyFieldNames[10], callerInfo.GetCompanyWeb(), false);
            }
            catch (Exception ex)
            {
                // An exception here ends the remaining field writes for this company, and the
                // fields written before it stay on the record.
                if (null != log)
                    log.WL("0x01000-Exception in CompanyUpdateForm:" + ex.Message + ", Stack trace:");
            }
        }
    }
}
