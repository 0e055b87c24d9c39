/*
 * Dialog that shows two caller-supplied labels and two radio-button options under a prompt about a
 * duplicate email address, then reports the pick as 1 (rbIncoming) or 0 (rbExisting). A caller
 * sets baseTitle, the texts and the default through the public members before showing the form,
 * and reads GetUserSelection and GetShowDialogOption after it closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



namespace VelviBex
{
    public class AdvancedSettingsForm : Form
    {
        #region Windows Forms Designer generated code
        private Label label3;
        private Label label1;
        private Label label2;
        private Label lblExisting;
        private Label lblIncoming;
        private RadioButton rbIncoming;
        private RadioButton rbExisting;
        private Button btnSave;
        public const string AppTitle = " Contact Linker";
        /// <summary>
        /// Title prefix; it is still null when InitializeComponent builds the title, so the Load
        /// handler rebuilds the title once the caller has had a chance to set it.
        /// </summary>
        public string baseTitle = null;
        private int userSelection;
        public CheckBox showDialogCheckBox;
        public string DefaultSelection;
        /// <summary>
        /// Set only by the OK handler, so the Closing handler can tell an OK close from any other
        /// close.
        /// </summary>
        private Boolean b_OKclicked;

        private Container components = null;

        public AdvancedSettingsForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label3 = new Label();
            label1 = new Label();
            label2 = new Label();
            lblExisting = new Label();
            lblIncoming = new Label();
            rbIncoming = new RadioButton();
            rbExisting = new RadioButton();
            btnSave = new Button();
            showDialogCheckBox = new CheckBox();
            SuspendLayout();

            label3.Location = new Point(8, 8);
            label3.Name = String.Intern(@"label3");
            label3.Size = new Size(376, 16);
            label3.TabIndex = 0;
            label3.Text = String.Intern(@"Contact linker has found a duplicate email address.  Which option do you prefer?");

            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(40, 32);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(112, 16);
            label1.TabIndex = 1;
            label1.Text = "Contact Name";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(240, 32);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(120, 16);
            label2.TabIndex = 2;
            label2.Text = "Contact Name";

            lblExisting.Location = new System.Drawing.Point(16, 56);
            lblExisting.Name = "lblExisting";
            lblExisting.Size = new System.Drawing.Size(160, 40);
            lblExisting.TabIndex = 3;
            lblExisting.TextAlign = System.Drawing.ContentAlignment.TopCenter;

            lblIncoming.Location = new System.Drawing.Point(216, 56);
            lblIncoming.Name = "lblIncoming";
            lblIncoming.Size = new System.Drawing.Size(160, 40);
            lblIncoming.TabIndex = 4;
            lblIncoming.TextAlign = System.Drawing.ContentAlignment.TopCenter;

            rbIncoming.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            rbIncoming.Location = new System.Drawing.Point(16, 104);
            rbIncoming.Name = "rbIncoming";
            rbIncoming.Size = new System.Drawing.Size(352, 24);
            rbIncoming.TabIndex = 6;

            rbExisting.Location = new System.Drawing.Point(16, 128);
            rbExisting.Name = "rbExisting";
            rbExisting.Size = new System.Drawing.Size(352, 24);
            rbExisting.TabIndex = 7;


            btnSave.Location = new System.Drawing.Point(296, 160);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(80, 24);
            btnSave.TabIndex = 9;
            btnSave.Text = "OK";
            btnSave.Click += new System.EventHandler(btnOK_Click);

            showDialogCheckBox.Location = new System.Drawing.Point(16, 160);
            showDialogCheckBox.Name = "cbShowAgain";
            showDialogCheckBox.Size = new System.Drawing.Size(144, 24);
            showDialogCheckBox.TabIndex = 10;
            showDialogCheckBox.Text = "Show this again";
            showDialogCheckBox.Visible = false;
            showDialogCheckBox.CheckedChanged += new System.EventHandler(this.showDialogCheckBox_CheckedChanged);

            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(386, 199);
            ControlBox = false;
            Controls.Add(showDialogCheckBox);
            Controls.Add(btnSave);
            Controls.Add(rbExisting);
            Controls.Add(rbIncoming);
            Controls.Add(lblIncoming);
            Controls.Add(lblExisting);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(label3);

            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(392, 224);
            Name = "Advanced_Settings";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = baseTitle + " Contact Linker";
            TopMost = true;

            Closing += new CancelEventHandler(Advanced_Settings_Closing);
            Load += new EventHandler(Advanced_Settings_Load);
            ResumeLayout(false);

        }
        #endregion
        public void Advanced_Settings_Load(object sender, EventArgs e)
        {
            Text = baseTitle + String.Intern(@" Contact Linker");
            b_OKclicked = false;
        }

        /// <summary>
        /// Expects at least two entries: index 0 labels rbIncoming and index 1 labels rbExisting; a
        /// shorter array throws IndexOutOfRangeException.
        /// </summary>
        public void SetOptionsText(string[] OptArr)
        {
            this.rbIncoming.Text = OptArr[0];
            this.rbExisting.Text = OptArr[1];
        }

        public void SetCompanyLabelText(string existingComp, string IncomingComp)
        {
            this.lblExisting.Text = existingComp;
            this.lblIncoming.Text = IncomingComp;
        }

        /// <summary>
        /// Only 1 selects rbIncoming; any other value, such as 0 or 2, selects rbExisting. Each
        /// call also resets the show-dialog flag to true.
        /// </summary>
        public void SetDefaultSelection(int deflt)
        {
            if (deflt == 1)
                this.rbIncoming.Checked = true;
            else
                this.rbExisting.Checked = true;
            blShowDialog = true;
        }

        /// <summary>
        /// If neither radio button is checked, userSelection keeps its earlier value, which is 0 on
        /// a fresh form.
        /// </summary>
        public void btnOK_Click(object sender, EventArgs e)
        {
            if (this.rbIncoming.Checked == true)
                userSelection = 1;
            else if (this.rbExisting.Checked == true)
                userSelection = 0;

            b_OKclicked = true;
            Close();
        }

        public int GetUserSelection()
        {
            return userSelection;
        }

        /// <summary>
        /// Any close not preceded by OK forces the selection to 1, whichever radio button is
        /// checked.
        /// </summary>
        public void Advanced_Settings_Closing(Object sender, CancelEventArgs e)
        {
            if (b_OKclicked == false)
                userSelection = 1;
        }

        private Boolean blShowDialog = false;
        public bool GetShowDialogOption()
        {
            return blShowDialog;
        }

        /// <summary>
        /// Inverts the checkbox: checked makes GetShowDialogOption return false, unchecked makes it
        /// return true. The checkbox is created hidden, so this runs only if a caller shows it or
        /// sets Checked.
        /// </summary>
        private void showDialogCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            if (showDialogCheckBox.Checked == true)
            {
                blShowDialog = false;
            }
            else
            {
                blShowDialog = true;
            }
        }
    }
}
