/*
 * Sets up the picker for a caller with several matching contacts: OnLoad fills the base ChoiceForm
 * with a count heading and four options, preselects _conflictOption and disables the ignore option
 * unless _canIgnore is set, and _conflictResult reads the choice back through GetUserSelection.
 */
using System;

namespace VelviBex
{
    /// <summary>
    /// Asks what to do when several contacts match the caller.
    /// </summary>
    public class ContactPickerDialog : ChoiceForm
    {
        public int _conflictOption;
        public int _contactFound;
        public bool _canIgnore;

        public int _conflictResult
        {
            get { return GetUserSelection(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            SetTopLabelText(_contactFound + " contacts match this caller.");
            SetOptionsText(new string[] { "Use the first matching contact", "Skip this call", "Ignore the matches", "Create a new contact" });
            // The flags line up by index with the option texts above, so only the third option,
            // ignore, depends on _canIgnore.
            SetOptionsEnabled(new int[] { 1, 1, _canIgnore ? 1 : 0, 1 });
            SetDefaultSelection(_conflictOption);
            base.OnLoad(e);
        }
    }
}
