/*
 * Shows a fixed-size dialog with up to five radio-button options and records which one the user
 * confirms. The constructor fills the fields with defaults, and callers override them through the
 * setters before the form is shown. ChoiceForm_Load copies those fields onto the controls, hides
 * options with empty text and shrinks the dialog to fit. OK stores the checked option's zero-based
 * index and Cancel stores -1; GetUserSelection reads the stored value after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelviBex
{
	/// <summary>
	/// Dialog that lets the user pick one of up to five options.
	/// </summary>
	public class ChoiceForm : Form
	{
		private System.Windows.Forms.Button helpButton;
		private System.Windows.Forms.Button okButton;
		private GroupBox optionsGroupBox;
		private RadioButton option3Radio;
		private RadioButton option2Radio;
		private RadioButton option1Radio;
		private Label topLabel;
		private RadioButton option4Radio;
		private RadioButton option5Radio;
		/// <summary>
		/// One flag per option slot. Only the value 1 enables the radio at load, and any other
		/// value leaves it disabled.
		/// </summary>
		private int[] optionsEnabled;
		private string[] optionsText;
		/// <summary>
		/// Zero-based index 0–4 stored by OK, or -1 when there is no choice.
		/// </summary>
		private int userSelection;
		private int defaultSelection;
		private bool helpEnabled;
		private string okButtonText;
		private string cancelButtonText;
		private string topLabelText;
		private System.Windows.Forms.Button cancelButton;
		private string helpButtonText;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default all settings to their default value
		/// </summary>
		public void SetDefaults()
		{
			// The constructor calls this, so calling it again later discards anything the setters
			// stored.
			optionsText = new string[5] {	string.Intern("button1"), 
        				     				string.Intern("button2"), 
        									string.Intern("button3"), 
        									string.Intern("button4"), 
        									string.Intern("button5")  };
			optionsEnabled = new int[5] {	1,
						     	1,
						     	1,
						     	1,
						      	1 }; 
			// Starts at -1, so closing the window without either button reports no choice.
			userSelection = -1;
			defaultSelection = 0;
			helpEnabled = false;
			okButtonText = string.Intern("OK");
			cancelButtonText = string.Intern("Cancel");			    							    
			helpButtonText = string.Intern("Help");
			topLabelText = string.Intern("Make a selection");
		}

		public void SetOptionsText( string[] strarr )
		{
			// There are always five slots, so strarr may hold at most five entries or the copy
			// runs past the array. Slots past strarr's length become empty strings, which Load
			// treats as hidden; for example, three strings hide options 4 and 5.
			optionsText = new string[5];
			int i = 0;
		
			for ( i = 0; i < strarr.Length; i ++ )
			{
				optionsText[i] = strarr[i];
			}
			
			// i continues from where the copy loop stopped, so only the uncovered slots are
			// blanked.
			for ( ; i < optionsText.Length; i ++ )
			{
				optionsText[i] = "";
			}		
		}

		/// <param name="intarr"> 1 = enabled, 0 = disabled</param>
		public void SetOptionsEnabled( int[] intarr )
		{
			// Unlike SetOptionsText, slots that intarr does not cover stay enabled instead of
			// being cleared.
			optionsEnabled = new int [5] {	1,
							 	1,
							 	1,
							 	1,
							 	1 };

			int i = 0;
			for ( i = 0; i < intarr.Length; i ++ )
			{
				optionsEnabled[i] = intarr[i];
			}
		}

		public int GetUserSelection()
		{
			return userSelection;
		}

		public void SetDefaultSelection( int nIdx )
		{
			// An out-of-range index is ignored, and the previous default is kept.
			if (( nIdx >= 0 ) && ( nIdx < 5 ))
			{
				defaultSelection = nIdx;
			}
		}


		public bool HelpEnabled
		{
			get
			{
				return helpEnabled;
			}
			set
			{
				helpEnabled = value;
			}
		}

		public void SetOkButtonText( string strTxt )
		{
			okButtonText = strTxt;
		}

		public void SetHelpButtonText( string strTxt )
		{
			helpButtonText = strTxt;
		}

		public void SetCancelButtonText( string strTxt )
		{
			cancelButtonText = strTxt;
		} 

		public void SetTopLabelText( string strTxt )
		{
			topLabelText = strTxt;
		}

		public ChoiceForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This only fills fields; the controls pick the values up in ChoiceForm_Load, so the
			// setters take effect when called before the form loads.
			SetDefaults();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.helpButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.optionsGroupBox = new GroupBox();
			this.option5Radio = new RadioButton();
			this.option4Radio = new RadioButton();
			this.option3Radio = new RadioButton();
			this.option2Radio = new RadioButton();
			this.option1Radio = new RadioButton();
			this.topLabel = new Label();
			this.cancelButton = new Button();
			this.optionsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// helpButton
			// 
			this.helpButton.Enabled = false;
			this.helpButton.Location = new System.Drawing.Point(312, 80);
			this.helpButton.Name = string.Intern("f1637f566dc9a9fe");
			this.helpButton.Size = new System.Drawing.Size(64, 24);
			this.helpButton.TabIndex = 8;
			this.helpButton.Text = string.Intern("Help");
			this.helpButton.Visible = false;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(312, 16);
			this.okButton.Name = string.Intern("oz");
			this.okButton.Size = new System.Drawing.Size(64, 24);
			this.okButton.TabIndex = 6;
			this.okButton.Text = string.Intern("OK");
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// optionsGroupBox
			// 
			this.optionsGroupBox.Controls.Add(this.option5Radio);
			this.optionsGroupBox.Controls.Add(this.option4Radio);
			this.optionsGroupBox.Controls.Add(this.option3Radio);
			this.optionsGroupBox.Controls.Add(this.option2Radio);
			this.optionsGroupBox.Controls.Add(this.option1Radio);
			this.optionsGroupBox.Controls.Add(this.topLabel);
			this.optionsGroupBox.Location = new System.Drawing.Point(8, 8);
			this.optionsGroupBox.Name = string.Intern("Pa");
			this.optionsGroupBox.Size = new System.Drawing.Size(296, 184);
			this.optionsGroupBox.TabIndex = 3;
			this.optionsGroupBox.TabStop = false;
			this.optionsGroupBox.Text = string.Intern("-");
			// 
			// option5Radio
			// 
			this.option5Radio.Location = new System.Drawing.Point(16, 152);
			this.option5Radio.Name = string.Intern("Pe");
			this.option5Radio.Size = new System.Drawing.Size(264, 24);
			this.option5Radio.TabIndex = 5;
			this.option5Radio.Text = string.Intern("radioButton5");
			// 
			// option4Radio
			// 
			this.option4Radio.Location = new System.Drawing.Point(16, 128);
			this.option4Radio.Name = string.Intern("Bf685af24c011f3f");
			this.option4Radio.Size = new System.Drawing.Size(264, 24);
			this.option4Radio.TabIndex = 4;
			this.option4Radio.Text = string.Intern("radioButton4");
			// 
			// option3Radio
			// 
			this.option3Radio.Location = new System.Drawing.Point(16, 104);
			this.option3Radio.Name = string.Intern("Pb");
			this.option3Radio.Size = new System.Drawing.Size(264, 24);
			this.option3Radio.TabIndex = 3;
			this.option3Radio.Text = string.Intern("radioButton3");
			// 
			// option2Radio
			// 
			this.option2Radio.Location = new System.Drawing.Point(16, 80);
			this.option2Radio.Name = string.Intern("Cca83f358f726f52");
			this.option2Radio.Size = new System.Drawing.Size(264, 24);
			this.option2Radio.TabIndex = 2;
			this.option2Radio.Text = string.Intern("radioButton2");
			// 
			// option1Radio
			// 
			this.option1Radio.AccessibleRole = AccessibleRole.Grouping;
			this.option1Radio.Location = new System.Drawing.Point(16, 56);
			this.option1Radio.Name = string.Intern("Pc");
			this.option1Radio.Size = new System.Drawing.Size(264, 24);
			this.option1Radio.TabIndex = 1;
			this.option1Radio.Text = string.Intern("radioButton1");
			// 
			// topLabel
			// 
			this.topLabel.Location = new System.Drawing.Point(8, 16);
			this.topLabel.Name = string.Intern("Pd");
			this.topLabel.Size = new System.Drawing.Size(280, 32);
			this.topLabel.TabIndex = 0;
			this.topLabel.Text = string.Intern("label");
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(312, 48);
			this.cancelButton.Name = string.Intern("Pl");
			this.cancelButton.Size = new System.Drawing.Size(64, 24);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = string.Intern("Cancel");
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// ChoiceForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 199);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.optionsGroupBox);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = string.Intern("ActMsgBox");
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = string.Intern("Message");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ChoiceForm_Load);
			this.optionsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ChoiceForm_Load(object sender, System.EventArgs e)
		{
			// Starts at five and drops by one for each option with text, ending as the number of
			// hidden rows used by the resize below.
			short hiddenCount = 5;
		
			// show/hide options as necessary
			option1Radio.Hide();
			option2Radio.Hide();
			option3Radio.Hide();
			option4Radio.Hide();
			option5Radio.Hide();
		
			// default all option to disabled
			option1Radio.Enabled = false;
			option2Radio.Enabled = false;
			option3Radio.Enabled = false;
			option4Radio.Enabled = false;
			option5Radio.Enabled = false;


			// turn on any options necessary
			if (optionsText[0].Length > 0) 
			{
				option1Radio.Text = optionsText[0];
				option1Radio.Show();
				hiddenCount --;
			}
			if (optionsText[1].Length > 0) 
			{
				option2Radio.Text = optionsText[1];
				option2Radio.Show();
				hiddenCount --;
			}
			if (optionsText[2].Length > 0) 
			{	
				option3Radio.Text = optionsText[2];
				option3Radio.Show();
				hiddenCount --;
			}
			if (optionsText[3].Length > 0) 
			{		
				option4Radio.Text = optionsText[3];
				option4Radio.Show();
				hiddenCount --;
			}
			if (optionsText[4].Length > 0) 
			{		
				option5Radio.Text = optionsText[4];
				option5Radio.Show();
				hiddenCount --;
			}

			// turn on / off any enabled flags
			if (optionsEnabled[0] == 1) option1Radio.Enabled = true;
			if (optionsEnabled[1] == 1) option2Radio.Enabled = true;
			if (optionsEnabled[2] == 1) option3Radio.Enabled = true;
			if (optionsEnabled[3] == 1) option4Radio.Enabled = true;
			if (optionsEnabled[4] == 1) option5Radio.Enabled = true;

			// The default case falls back to option 1, although SetDefaultSelection already limits
			// the value to 0–4.
			switch ( defaultSelection )
			{
				case 0: 
					option1Radio.Checked = true;
					break;
				case 1: 
					option2Radio.Checked = true;
					break;
				case 2: 
					option3Radio.Checked = true;
					break;
				case 3: 
					option4Radio.Checked = true;
					break;
				case 4: 
					option5Radio.Checked = true;
					break;
				default: 
					option1Radio.Checked = true;
					break;  
			}
			
			// buttons
			okButton.Text = okButtonText;
			helpButton.Text = helpButtonText;
			cancelButton.Text = cancelButtonText;			
			topLabel.Text = topLabelText;

			// The designer leaves helpButton invisible, so enabling it does not make it appear.
			if (helpEnabled)
			{
				helpButton.Enabled = true;
			}
			else
			{
				helpButton.Enabled = false;
			}
			
			
			// Each hidden slot removes one radio row height. For example, with three options
			// hiddenCount is 2, and with the designer's 24-pixel rows the group box and the form
			// each shrink by 48 pixels.
			optionsGroupBox.Height -= hiddenCount * option5Radio.Height;
			this.Height -= hiddenCount * option5Radio.Height;
			
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			// help
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Ok button

			if ( option1Radio.Checked ) 
			{
				userSelection = 0;
			} 
			else if ( option2Radio.Checked )
			{
				userSelection = 1;
			}
			else if ( option3Radio.Checked )
			{
				userSelection = 2;
			}
			else if ( option4Radio.Checked )
			{
				userSelection = 3;
			}
			else if ( option5Radio.Checked )
			{
				userSelection = 4;
			}
		
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// cancel abort button
			userSelection = -1;
			this.Close();
		}
	}
}
