/*
 * Plain enumerations used across the plug-in for export phases, export modes, sync targets,
 * application kinds and the contact picker's result. ContactCountState is the only one with a
 * value set by hand. After SingleMatch its members count on from 0, so Skip is 1, Ignore is 2 and
 * CreateNew is 3. These are the same indexes as the picker's options in ContactPickerDialog, and
 * Cancelled is -1.
 */
namespace VelviBex
{
    /// <summary>
    /// Members take the values 0, 1, 2 and so on in the order written, so a member inserted in the
    /// middle shifts the value of every member after it.
    /// </summary>
    public enum ExportPhase
    {
        Letter, SpontaneousNote, Vts, LoanPayoffIncomplete, LoanPayoffComplete, Climb300Manual,
        Condo21Climb, Condo15Climb, Condo9Climb, UploadDaySheet, ReviewProgram61224, ReviewProgram1224,
        StandardSmsText, StandardEmail, Cav16TOffer, TodaysLetter, ChangeRatePayment, StreamlineRefinanceRedo,
        DocumentReview, DayOverDaySms, Custom2StepActivityPath,
        VCARD_NOTE_ERROR, VCARD_NOTE_UPDATE_FAMILYTREE_UNLOGGED, VCARD_NOTE_UPDATE_FAMILYTREE_CREATED,
        VCARD_NOTE_UPDATE_STATUS_BETA_INSTALLED, VCARD_NOTE_UPDATE_STATUS_BETA_AVAILABLE,
        VCARD_NOTE_DEBUG_ACTIVITY_UNSUCCESSFULL, VCARD_NOTE_DEBUG_ACTIVITY_SUCCESSFULL,
        VCARD_NOTE_DEBUG_FAMILYTREE_COULD_NOT_INSTALL, VCARD_NOTE_DEBUG_FAMILYTREE_NOT_INSTALLED,
        VCARD_NOTE_ADD_NEW_CONTACT_ONLY, VCARD_NOTE_UNKNOWN_NUMBER_IGNORE, VCARD_NOTE_MISSED_CALL,
        VCARD_NOTE_MISSED_CALL_INSERTED, VCARD_NOTE_TASK_UNSUCCESSFULL, VCARD_NOTE_TASK_SUCCESSFULL,
        VCARD_NOTE_STATUS_SUCCESSFULL, VCARD_NOTE_GET_PREVIOUS_ACTIVITY_DATA_SUCCESSFUL,
        VCARD_NOTE_GAT_UNSUCCESSFULL, VCARD_NOTE_GAT_SUCCESSFULL,
        MultipleContactsInAfSkippedOnUser, MultipleContactsInAfSkippedInSettings
    }

    public enum ExportMode { Incoming, Outgoing, Internal, Prompt, Condo }

    public enum SyncTarget { Business, Home, Both }

    public enum AppKind { None, First, Second, Third, Fourth, Fifth, Sixth }

    /// <summary>
    /// The option index chosen in the contact picker.
    /// </summary>
    public enum ContactCountState { Cancelled = -1, SingleMatch = 0, Skip, Ignore, CreateNew }
}
