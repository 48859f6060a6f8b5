/*
 * Dialog for editing a contractor name and a company name. The constructor puts the passed values
 * into both text boxes and both backing fields. Only the OK handler copies the edited text back
 * before closing, so after any other close Company and Contractor still return the original
 * inputs.
 */
using System;
using System.Windows.Forms;

namespace AlienXtalk
{
    public partial class editForm : Form
    {
        private string companyName;
        private string contractorName;
        public string Company
        {
            get
            {
                return companyName;
            }
        }
        public string Contractor
        {
            get
            {
                return contractorName;
            }
        }

        public editForm(string Contractor, string Company)
        {
            InitializeComponent();
            contractorTextBox.Text = Contractor;
            contractorName = Contractor;
            companyTextBox.Text = Company;
            companyName = Company;
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            contractorName = contractorTextBox.Text;
            companyName = companyTextBox.Text;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
