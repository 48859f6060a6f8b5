/*
 * Dialog that gathers a project's name, folder, company and contractor into one AxtProject held in
 * axtPrj. The OK handler checks that the folder exists and holds no project, then saves and
 * closes; the import handler applies the same one-project check, fills axtPrj and runs importForm
 * on that folder, rebuilding the file list when it returns OK. The caller can then read the
 * resulting project file path from getNewProject.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace AlienXtalk
{
	public class newForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button importButton;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label locationLabel;
		private System.Windows.Forms.Label companyLabel;
		private System.Windows.Forms.Label contractorLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.TextBox companyTextBox;
		private System.Windows.Forms.TextBox contractorTextBox;
		private System.Windows.Forms.TextBox locationTextBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Shared by the import and OK handlers; both copy the text boxes into it, so values set
		/// during an import are overwritten from the boxes on OK.
		/// </summary>
		private AxtProject axtPrj = new AxtProject();

		public newForm() 
		{
			InitializeComponent();
		}

		/// <summary>
		/// Joins the stored location and name with a backslash and the .axtP extension, e.g.
		/// location C:\Jobs and name Site1 give C:\Jobs\Site1.axtP; it reflects whatever axtPrj
		/// last received.
		/// </summary>
		public string getNewProject()
		{
			return(
				axtPrj.ProjectLocation+@"\"+
				axtPrj.ProjectName+".axtP"
				);
		}

		private void importButton_Click(object sender, System.EventArgs e)
		{
			if(axtPrj.PrjExists(locationTextBox.Text))
			{
				System.Windows.Forms.MessageBox.Show(
					"Only One Project File is Allowed per Folder.",
					"Error",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error
					);
			}
			else
			{
				axtPrj.ProjectName = nameTextBox.Text;
				axtPrj.ProjectLocation = locationTextBox.Text;
				axtPrj.ContractorName = contractorTextBox.Text;
				axtPrj.CompanyName = companyTextBox.Text;
				
				importForm import = new importForm(axtPrj.ProjectLocation);
				if(import.ShowDialog() == DialogResult.OK)
				{
					axtPrj.makeFileList();
				}
				import.Dispose();
			}
		}

		private void OKbutton_Click(object sender, System.EventArgs e)
		{	
			try
			{
				if (locationTextBox.Text == null)
				{}
				else
				{
					// does the location exist?
					DirectoryInfo dirInfo = new DirectoryInfo(locationTextBox.Text);
					if (dirInfo.Exists)
					{
						// only one project file per folder
						if(axtPrj.PrjExists(locationTextBox.Text))
						{
							System.Windows.Forms.MessageBox.Show(
								"Only One Project File is Allowed per Folder.",
								"Error",
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error
								);
							// OKbutton's DialogResult already set the form to OK; replacing it
							// with Cancel lets the caller tell this error case from a saved
							// project.
							DialogResult = DialogResult.Cancel;
						}
						else
						{
							axtPrj.ProjectName = nameTextBox.Text;
							axtPrj.ProjectLocation = locationTextBox.Text;
							axtPrj.ContractorName = contractorTextBox.Text;
							axtPrj.CompanyName = companyTextBox.Text;

							axtPrj.SaveProject();

							Close();
						}
					}
					else
					{						
						System.Windows.Forms.MessageBox.Show(
							"Directory Not Found.",
							"Error",
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Error
							);
						DialogResult = DialogResult.Cancel;
					}
				}
			}
			catch(ArgumentException)
			{
				System.Windows.Forms.MessageBox.Show(
					"Incorrect Input.",
					"Error",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error
					);
				DialogResult = DialogResult.Cancel;
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "Select the parent directory that you want to use for the new project, a new folder with the name of the project will be created underneath it.";
			fbd.RootFolder = System.Environment.SpecialFolder.Desktop;
			DialogResult result = fbd.ShowDialog();
			if(result == DialogResult.OK)
			{
				locationTextBox.Text = fbd.SelectedPath;
			}
		}

		/// <summary>
		/// Import stays disabled until a location is typed or browsed, since importForm is opened
		/// on that folder.
		/// </summary>
		private void locationTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(string.IsNullOrEmpty(locationTextBox.Text))
			{
				importButton.Enabled = false;
			}
			else
			{
				importButton.Enabled = true;
			}
		}

		private void nameTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Control text, sizes and positions come from the form's resources; AcceptButton and
		/// CancelButton bind Enter and Escape to the OK and Cancel buttons.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(newForm));
			this.OKbutton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.importButton = new System.Windows.Forms.Button();
			this.nameLabel = new System.Windows.Forms.Label();
			this.locationLabel = new System.Windows.Forms.Label();
			this.companyLabel = new System.Windows.Forms.Label();
			this.contractorLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.companyTextBox = new System.Windows.Forms.TextBox();
			this.contractorTextBox = new System.Windows.Forms.TextBox();
			this.locationTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			// importButton
			// 
			resources.ApplyResources(this.importButton, "importButton");
			this.importButton.Name = "importButton";
			this.importButton.UseVisualStyleBackColor = true;
			this.importButton.Click += new System.EventHandler(this.importButton_Click);
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";
			// 
			// locationLabel
			// 
			resources.ApplyResources(this.locationLabel, "locationLabel");
			this.locationLabel.Name = "locationLabel";
			// 
			// companyLabel
			// 
			resources.ApplyResources(this.companyLabel, "companyLabel");
			this.companyLabel.Name = "companyLabel";
			// 
			// contractorLabel
			// 
			resources.ApplyResources(this.contractorLabel, "contractorLabel");
			this.contractorLabel.Name = "contractorLabel";
			// 
			// nameTextBox
			// 
			resources.ApplyResources(this.nameTextBox, "nameTextBox");
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nameTextBox_Validating);
			// 
			// companyTextBox
			// 
			resources.ApplyResources(this.companyTextBox, "companyTextBox");
			this.companyTextBox.Name = "companyTextBox";
			// 
			// contractorTextBox
			// 
			resources.ApplyResources(this.contractorTextBox, "contractorTextBox");
			this.contractorTextBox.Name = "contractorTextBox";
			// 
			// locationTextBox
			// 
			resources.ApplyResources(this.locationTextBox, "locationTextBox");
			this.locationTextBox.Name = "locationTextBox";
			this.locationTextBox.TextChanged += new System.EventHandler(this.locationTextBox_TextChanged);
			// 
			// browseButton
			// 
			resources.ApplyResources(this.browseButton, "browseButton");
			this.browseButton.Name = "browseButton";
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.importButton);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// newForm
			// 
			this.AcceptButton = this.OKbutton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OKbutton);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.locationTextBox);
			this.Controls.Add(this.contractorTextBox);
			this.Controls.Add(this.companyTextBox);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.contractorLabel);
			this.Controls.Add(this.companyLabel);
			this.Controls.Add(this.locationLabel);
			this.Controls.Add(this.nameLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "newForm";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
