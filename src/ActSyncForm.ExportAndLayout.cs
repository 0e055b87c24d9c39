/*
 * Exports the first contact selected in the Act contact detail view through a
 * ContactFieldExporter, lays out the small minimized form, and reports the last outcome in its
 * status label. The Pick button handler sets pendingPhase to Letter, runs HandleRequest, then
 * rebuilds the status text from Outcome and pxSettings. The methods share the form's application,
 * pxSettings, log, contact, Outcome and pendingPhase fields. ExportSelectedContact returns 1 only
 * after common, home and business details are all found and written to file, and returns 0
 * otherwise.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Act.UI;
using Act.UI.ContactViews;

using Act.Framework;
using Act.Framework.Contacts;

namespace VelviBex
{
    public partial class ActSyncForm : Form
    {

        #region Method - ExportSelectedContact

        // This method gets the details of the selected contact and writes them to file
        //
        int ExportSelectedContact()
        {

            // Any exception from the view check, the selection or the exporter is written to the
            // log when one is set and then swallowed, so the caller only sees a return of 0.
            try
            {
                // Check CurrentView Type
                string viewName = application.CurrentViewName;
                // The cast to ContactDetailView below depends on this check. In any other view, a
                // message box is shown, Outcome becomes StandardSmsText and 0 is returned, and
                // this.contact keeps its previous value.
                if (viewName != "ContactDetailView")
                {
                    System.Windows.Forms.MessageBox.Show("Please Return from Activity -> Contact Detail -> Communication \nor\npress 'Cancel' button!", pxSettings.DBname + " Plugin Error");
                    Outcome = ExportPhase.StandardSmsText;
                    return 0;
                }

                // Get the selected contacts
                ContactDetailView ViewOfContacts = (ContactDetailView)application.CurrentView;
                ContactList ListOfContacts = null;
                Contact TheContact = null;

                ListOfContacts = ViewOfContacts.GetSelectedContacts();

                // Only the first selected contact is exported, even when several are selected. An
                // empty selection sets this.contact to null instead.
                if (ListOfContacts.Count >= 1)
                {
                    TheContact = ListOfContacts[0];   // get first contact from list
                    this.contact = TheContact;     // save contact ref


                    // Reset all defaults
                    string MsgSummary = "";

                    // The exporter is given the contact, the settings and the shared log before
                    // any detail lookup is run against it.
                    ContactFieldExporter exporter = new ContactFieldExporter(this.Framework);

                    exporter.SetCurrentContact(TheContact);
                    exporter.SetPxSettings(pxSettings);

                    // Share logging with the exporter
                    if (log != null)
                    {
                        exporter.SetLogClassPointer(this.log);       
                    }
                    

                    // If the common details fail, home and business are never queried. Both of
                    // those are always called when the common details succeed, because neither
                    // result is checked before the other call.
                    if (exporter.GetCommonDetails(commonDetailFields))
                    {
                        bool bizFound = false, homeFound = false;    

                        // Get Business Details or Home Details accordingly
                        homeFound = exporter.GetContactHomeDetails(contactHomeFields);
                        bizFound = exporter.GetContactBizDetails(bizDetailFields);

                        // Writing happens only when both home and business lookups return true. If
                        // either one fails, control falls through to return 0 with ResultLabel and
                        // Outcome unchanged.
                        if (bizFound)
                        {
                            if (homeFound)
                            {
                                // The exporter fills MsgSummary through the ref parameter, and
                                // that summary becomes the result label text.
                                exporter.WritePxDataTofile(ref MsgSummary);
                                this.ResultLabel.Text = MsgSummary;
                                return 1;
                            }
                        }
                    }
                }
                else
                {
                    // With nothing selected, the stored contact reference is dropped and Outcome
                    // falls back to StandardSmsText.
                    this.contact = null;
                    Outcome = ExportPhase.StandardSmsText;
                    return 0;
                }
                return 0;
            }
            catch (Exception err)
            {
                if (log != null)
                {
                    log.WL("Logging: PIVOT unknown error - " + err.Message + " - Check important for valid database name...");
                }
            }
            return 0;
        }

        #endregion Method - ExportSelectedContact

		#region Methods - [Dispose]

        /// <summary>
        /// The log line is written on every call. Designer components are released only when
        /// disposing is true, which is the managed-cleanup path, and the base form is disposed
        /// last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (log != null)
            {
                log.WL("Cleanup ActUI in form close...");
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

		#endregion Methods - [Dispose]

		#region Method - InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ExportButton = new System.Windows.Forms.Button();
            this.ResultLabel = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // 
            // ExportButton
            // 
            this.ExportButton.Location = new System.Drawing.Point(8, 8);
            this.ExportButton.Name = "Pick_OK";
            this.ExportButton.Size = new System.Drawing.Size(104, 24);
            this.ExportButton.TabIndex = 2;
            this.ExportButton.Text = "&Pick";
            this.ExportButton.Click += new System.EventHandler(this.OnExportClick);

            // 
            // ResultLabel
            // 
            this.ResultLabel.Location = new System.Drawing.Point(120, 16);
            this.ResultLabel.Name = "label2";
            this.ResultLabel.Size = new System.Drawing.Size(136, 16);
            this.ResultLabel.TabIndex = 4;
            this.ResultLabel.Text = "Message4";

            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(8, 40);
            this.StatusLabel.Name = "MsgBox";
            this.StatusLabel.Size = new System.Drawing.Size(248, 16);
            this.StatusLabel.TabIndex = 3;
            this.StatusLabel.Text = "label1";

            // 
            // ActSyncForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(280, 61);
            this.ControlBox = false;
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.ResultLabel);
            this.Controls.Add(this.ExportButton);
            this.Name = "Springboard";
            this.Text = "";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
        }

        #endregion Method - InitializeComponent


		#region Events - [OnExportClick(sender,e)]

        /// <summary>
        /// This handler is wired to the Pick button in InitializeComponent. The status text is
        /// built from Outcome rather than pendingPhase, so it shows whatever HandleRequest left in
        /// Outcome.
        /// </summary>
        private void OnExportClick(object sender, System.EventArgs e)
        {
            if (log != null)
            {
                log.WL("letter handler...");
            }

            pendingPhase = ExportPhase.Letter;
            
            HandleRequest();
            UpdateStatusText();
            System.GC.Collect();
            
            if (log != null)
            {
                log.WL("end letter...");
            }
        }

		#endregion Events - [OnExportClick(sender,e)]

		#region Methods - [UpdateStatusText()]

        /// <summary>
        /// Outcome is mapped to a display name, and a value not listed here leaves the name empty.
        /// In Condo mode the regime is appended; for example, Condo9Climb with CondoRegime 2 gives
        /// "Condo 9 Climb - CondoRegime 2". In every other mode the label shows the name alone.
        /// </summary>
        void UpdateStatusText()
        {
            string TheActionMsg = "";
            string statusText = "";

            switch (Outcome)
            {
                case ExportPhase.Letter: TheActionMsg = "Letter"; break;
                case ExportPhase.SpontaneousNote: TheActionMsg = "Spontaneous Note"; break;
                case ExportPhase.Vts: TheActionMsg = "VTS"; break;
                case ExportPhase.LoanPayoffIncomplete: TheActionMsg = "Loan Payoff : Incomplete"; break;
                case ExportPhase.LoanPayoffComplete: TheActionMsg = "Loan Payoff : Complete"; break;
                case ExportPhase.Climb300Manual: TheActionMsg = "300 Climb Manual"; break;
                case ExportPhase.Condo21Climb: TheActionMsg = "Condo 21 Climb"; break;
                case ExportPhase.Condo15Climb: TheActionMsg = "Condo 15 Climb"; break;
                case ExportPhase.Condo9Climb: TheActionMsg = "Condo 9 Climb"; break;
                case ExportPhase.UploadDaySheet: TheActionMsg = "Upload Day Sheet"; break;
                case ExportPhase.ReviewProgram61224: TheActionMsg = "6-12-24 Review Program"; break;
                case ExportPhase.ReviewProgram1224: TheActionMsg = "12-24 Review Program"; break;
                case ExportPhase.StandardSmsText: TheActionMsg = "Standard SMS Text"; break;
                case ExportPhase.StandardEmail: TheActionMsg = "Standard Email"; break;
                case ExportPhase.Cav16TOffer: TheActionMsg = "CAV16-T Offer"; break;
                case ExportPhase.TodaysLetter: TheActionMsg = "Today's Letter"; break;
                case ExportPhase.ChangeRatePayment: TheActionMsg = "Change Rate/Payment - RawData"; break;
                case ExportPhase.StreamlineRefinanceRedo: TheActionMsg = "Streamline Refinance Redo"; break;
                case ExportPhase.DocumentReview: TheActionMsg = "Document Review"; break;
                case ExportPhase.DayOverDaySms: TheActionMsg = "Day Over Day SMS"; break;
                case ExportPhase.Custom2StepActivityPath: TheActionMsg = "Custom 2-Step Activity Path"; break;
            }

            if (pxSettings.Mode == ExportMode.Condo)
            {
                statusText = string.Format("{0} - CondoRegime {1}", TheActionMsg, pxSettings.CondoRegime);
            }
            else
            {
                statusText = string.Format("{0}", TheActionMsg);
            }

            StatusLabel.Text = statusText;

            if (log != null)
            {
                log.WL("LOGGING: " + statusText + " - continue [y/n]?");
            }

        }

		#endregion Methods - [UpdateStatusText()]

		#region Methods - [RefreshViews()]

        /// <summary>
        /// The application itself is refreshed first, then every view it has loaded, so the views
        /// show the data as it stands after the refresh.
        /// </summary>
        void RefreshViews()
        {
            application.Refresh();
            application.RefreshLoadedViews();
        }

		#endregion Methods - [RefreshViews()]

    }
}
