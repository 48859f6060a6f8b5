/*
 * Shows a dialog that copies AXT data files from a source folder into a project folder. The
 * constructor puts the caller's project folder in the destination box and the process's current
 * directory in the source box, and Browse replaces the source with a folder the user picks. On OK
 * both boxes are read again, both directories are checked, and importFiles copies the top-level
 * files whose extension is exactly .axt, asking before it replaces an existing file. The path and
 * I/O errors it catches are shown in message boxes and are not thrown to the caller.
 */
using System;
using System.IO ;
using System.Windows.Forms;
namespace AlienXtalk
{
	//===========================================================================//
	#region importForm
	//===========================================================================//
	public class importForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label srcLabel;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TextBox prjTextBox;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.TextBox srcTextBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Destination and source folder paths; OKbutton_Click reloads both from the text boxes, so
		/// edits typed there override the constructor and Browse values.
		/// </summary>
		string destLoc ;
		string srcLoc ;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(importForm));
            this.srcLabel = new System.Windows.Forms.Label();
            this.browseButton = new System.Windows.Forms.Button();
            this.OKbutton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.prjTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.srcTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // srcLabel
            // 
            resources.ApplyResources(this.srcLabel, "srcLabel");
            this.srcLabel.Name = "srcLabel";
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // OKbutton
            // 
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OKbutton, "OKbutton");
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // prjTextBox
            // 
            resources.ApplyResources(this.prjTextBox, "prjTextBox");
            this.prjTextBox.Name = "prjTextBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // richTextBox1
            // 
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            // 
            // srcTextBox
            // 
            resources.ApplyResources(this.srcTextBox, "srcTextBox");
            this.srcTextBox.Name = "srcTextBox";
            // 
            // importForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.srcTextBox);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.prjTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.srcLabel);
            this.Name = "importForm";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public importForm(string prjDir)
		{
            InitializeComponent();
			destLoc = prjDir;
			prjTextBox.Text = destLoc ;
			srcLoc = Directory.GetCurrentDirectory() ;
			srcTextBox.Text = srcLoc ;
		}

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog fBD = new FolderBrowserDialog() ;
			fBD.Description =  "Select the source directory from which to import AXT files." ;
			fBD.RootFolder = Environment.SpecialFolder.Desktop;
			DialogResult dResult = fBD.ShowDialog() ;
			// If the user cancels the picker, both the text box and srcLoc keep their previous
			// value.
			if ( dResult == DialogResult.OK )
			{
				srcTextBox.Text = fBD.SelectedPath ;
				srcLoc = fBD.SelectedPath ;
			}
		}

		private void OKbutton_Click(object sender, System.EventArgs e)
		{
			// The OK button's DialogResult is OK, so the form closes with OK after this handler
			// unless a branch below sets Cancel; a run that reaches importFiles keeps OK even if
			// it copied no file or showed an error.
			try
			{
				srcLoc = srcTextBox.Text ;
				destLoc = prjTextBox.Text;
				if ( srcLoc.Length > 0 && destLoc.Length > 0)
				{
				
					// DirectoryInfo can throw ArgumentException for a path with invalid
					// characters, and the catch below reports that as undefined locations.
					DirectoryInfo srcDir = new DirectoryInfo(srcLoc);
					DirectoryInfo destDir = new DirectoryInfo(destLoc);
					if (!srcDir.Exists)
					{
						MessageBox.Show(Utilities.ERR_NO_SRC_LOC, Utilities.sError, 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.DialogResult = DialogResult.Cancel;
					}
					else if (!destDir.Exists)
					{
						MessageBox.Show(Utilities.ERR_NO_DEST_LOC, Utilities.sError, 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.DialogResult = DialogResult.Cancel;
					}
					else
					{
						importFiles();
					}
				}

				else
				{
					MessageBox.Show(Utilities.ERR_NO_DIR_LOC, Utilities.sError, 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.DialogResult = DialogResult.Cancel;
				}
			}
			catch (ArgumentException)
			{
				MessageBox.Show(Utilities.ERR_NO_DIR_LOC, Utilities.sError, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close() ;
		}
		private int importFiles()
		{
			int countFiles = 0;
			// An exception from any copy stops the loop: files copied so far stay, the rest are
			// skipped, and the count copied so far is still returned. DirectoryNotFoundException
			// derives from IOException, so its catch has to come first.
			try
			{
				DirectoryInfo srcDir = new DirectoryInfo(srcLoc);
				if (srcDir.Exists)
				{
					// GetFiles lists only the top level of the folder, so files in subfolders are
					// not imported.
					FileInfo[] files = srcDir.GetFiles();
					foreach (FileInfo file in files)
					{
						string destPath = destLoc + "\\" + file.Name ;
						FileInfo destfile = new FileInfo(destPath);
						// CompareTo is culture-sensitive and case-sensitive, so run1.axt is copied
						// while RUN2.AXT and job.axtP are skipped.
						if (file.Extension.CompareTo (Utilities.AXT_EXT) == 0 )
						{
							if (destfile.Exists)
							{
								// Answering No skips only this file, and a confirmed overwrite is
								// counted like a new copy.
								if ( MessageBox.Show( Utilities.sOverwrite, Utilities.sFileExists, MessageBoxButtons.YesNo ) == DialogResult.Yes )
								{
									file.CopyTo (destPath, true) ;
									countFiles++;
								}
							}
							else
							{
								file.CopyTo (destPath) ;
								countFiles ++ ;
							}
						}
					}
				}
			}
			catch (DirectoryNotFoundException )
			{
				MessageBox.Show(Utilities.ERR_DIR_NOT_FOUND, Utilities.sError, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (IOException)
			{
				MessageBox.Show(Utilities.ERR_IO_DRIVE_INFO, Utilities.sError, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (ArgumentException)
			{
				MessageBox.Show(Utilities.ERR_NO_DIR_LOC, Utilities.sError, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return countFiles ;
		}
	}
	#endregion
	//===========================================================================//
}
