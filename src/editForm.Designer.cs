namespace AlienXtalk
{
    partial class editForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.OKbutton = new System.Windows.Forms.Button();
            this.contractorTextBox = new System.Windows.Forms.TextBox();
            this.companyTextBox = new System.Windows.Forms.TextBox();
            this.contractorLabel = new System.Windows.Forms.Label();
            this.companyLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(214, 125);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 23;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // OKbutton
            // 
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OKbutton.Location = new System.Drawing.Point(123, 125);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 22;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // contractorTextBox
            // 
            this.contractorTextBox.Location = new System.Drawing.Point(123, 34);
            this.contractorTextBox.Name = "contractorTextBox";
            this.contractorTextBox.Size = new System.Drawing.Size(214, 20);
            this.contractorTextBox.TabIndex = 19;
            // 
            // companyTextBox
            // 
            this.companyTextBox.Location = new System.Drawing.Point(123, 81);
            this.companyTextBox.Name = "companyTextBox";
            this.companyTextBox.Size = new System.Drawing.Size(214, 20);
            this.companyTextBox.TabIndex = 18;
            // 
            // contractorLabel
            // 
            this.contractorLabel.AutoSize = true;
            this.contractorLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.contractorLabel.Location = new System.Drawing.Point(32, 41);
            this.contractorLabel.Name = "contractorLabel";
            this.contractorLabel.Size = new System.Drawing.Size(59, 13);
            this.contractorLabel.TabIndex = 16;
            this.contractorLabel.Text = "Contractor:";
            // 
            // companyLabel
            // 
            this.companyLabel.AutoSize = true;
            this.companyLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.companyLabel.Location = new System.Drawing.Point(32, 88);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(54, 13);
            this.companyLabel.TabIndex = 15;
            this.companyLabel.Text = "Company:";
            // 
            // editForm
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(369, 179);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.contractorTextBox);
            this.Controls.Add(this.companyTextBox);
            this.Controls.Add(this.contractorLabel);
            this.Controls.Add(this.companyLabel);
            this.Name = "editForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.TextBox contractorTextBox;
        private System.Windows.Forms.TextBox companyTextBox;
        private System.Windows.Forms.Label contractorLabel;
        private System.Windows.Forms.Label companyLabel;
    }
}
