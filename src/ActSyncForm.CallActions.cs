/*
 * Call-handling steps of the sync form, working from the caller details in callerInfo, the
 * settings in pxSettings and the current contact in the form's contact field. AddCallersToDatabase
 * and PxAddNewContactOnly create a contact through CreateNewContact. ProcessOutgoingCall and
 * PxActMissedCallAct need a contact to be current and otherwise record nothing. Log lines are
 * written only when log is set.
 */
using System;
using System.Windows.Forms;

namespace VelviBex
{
    public partial class ActSyncForm : Form
    {
        /// <summary>
        /// The vCard data is the buffer file's text, read whole by ReadFileText.
        /// </summary>
        private string PxGetVCardDataFromBuffer(string bufferPath)
        {
            return ReadFileText(bufferPath);
        }

        // Adds the caller as a new contact when no contact matches.
        private void AddCallersToDatabase()
        {
            // A null lookup result means no contact matched, so a contact is created only then;
            // when a lookup exists, nothing happens.
            if (lookupProvider.GetContactLookupByPxSetting() == null)
            {
                if (log != null)
                    log.WL("AddCallersToDatabase: no matching contact, adding the caller");
                CreateNewContact();
            }
        }

        // Brings a found contact's name and company in line with the caller.
        private void ContactUpdate(Act.Framework.Contacts.Contact contactRecordFoundInAf)
        {
            // The salutation goes in front only when the setting is on and the caller has one, so
            // salutation "Dr" with contact "A. Smith" gives "Dr A. Smith". Empty caller values
            // leave the contact's field unchanged.
            if (pxSettings.UseSalutation && callerInfo.GetSalutation().Length > 0)
                contactRecordFoundInAf.FullName = callerInfo.GetSalutation() + " " + callerInfo.GetContact();
            else if (callerInfo.GetContact().Length > 0)
                contactRecordFoundInAf.FullName = callerInfo.GetContact();

            if (callerInfo.GetCompany().Length > 0)
                contactRecordFoundInAf.Company = callerInfo.GetCompany();
        }

        // Records an outgoing or internal call on the current contact.
        private void ProcessOutgoingCall()
        {
            // Without a current contact there is nothing to attach the call to, so no history,
            // note, attachment or group change is made.
            if (contact == null)
                return;
            LogContactHistory(contact);
            if (callerInfo.GetNotes().Length > 0)
                SaveNote(callerInfo.GetNotes());
            if (callerInfo.GetAttachmentPath().Length > 0)
                SaveAttachmentHistory(callerInfo.GetAttachmentPath());
            AddContactToGroup();
        }

        private bool PxAddNewContactOnly(string callerName)
        {
            if (log != null)
                log.WL("PxAddNewContactOnly: " + callerName);
            CreateNewContact();
            AddContactToGroup();
            // Success is judged only by whether a contact is current after CreateNewContact and
            // AddContactToGroup have run.
            return contact != null;
        }

        private bool PxActMissedCallAct(string noteText)
        {
            // Returns false when no contact is current. An empty note text skips only the note;
            // the history is still logged.
            if (contact == null)
                return false;
            LogContactHistory(contact);
            if (noteText.Length > 0)
                SaveNote(noteText);
            return true;
        }
    }
}
