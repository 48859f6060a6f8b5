using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using AlienXtalk.Properties;

namespace AlienXtalk
{
    /// <summary>
    /// The main window: holds one project and lists its victim cables with their overall result.
    /// </summary>
    public partial class mainForm : Form
    {
        private AxtProject axtPrj = new AxtProject();
        // The victim that printDocument prints, read when a print starts.
        private AxTalkData printData;

        public mainForm()
        {
            InitializeComponent();
            Text = Utilities.AXT_SW;
            resultImageList.Images.Add("check", Resources.check);
            resultImageList.Images.Add("cross", Resources.cross);
            showVictims();
        }

        private void openProject(string path)
        {
            if (!axtPrj.OpenProject(path))
            {
                MessageBox.Show(String.Format("The file '{0}' cannot be opened.", path), Utilities.sError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            showVictims();
        }

        /// <summary>
        /// Lists the open project's files, each with the check icon where its overall result
        /// passes, and enables the items that need an open project. The file list is null while
        /// no project is open.
        /// </summary>
        private void showVictims()
        {
            victimListView.Items.Clear();
            bool isOpen = axtPrj.AxtFileList != null;
            if (isOpen)
            {
                string[] victims = axtPrj.getVictimList();
                for (int i = 0; i < victims.Length; i++)
                {
                    AxTalkData data = axtPrj.readAXTFile(i);
                    victimListView.Items.Add(victims[i], (data != null && data.getTestPass() == 1) ? "check" : "cross");
                }
            }
            importToolStripMenuItem.Enabled = isOpen;
            editToolStripMenuItem.Enabled = isOpen;
            closeToolStripMenuItem.Enabled = isOpen;
            victimListView_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            newForm dlg = new newForm();
            if (dlg.ShowDialog() == DialogResult.OK)
                openProject(dlg.getNewProject());
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "AXT Project (*" + Utilities.AXT_PRJ_EXT + ")|*" + Utilities.AXT_PRJ_EXT;
            if (dlg.ShowDialog() == DialogResult.OK)
                openProject(dlg.FileName);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importForm dlg = new importForm(axtPrj.ProjectLocation);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                axtPrj.makeFileList();
                showVictims();
            }
            dlg.Dispose();
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            editForm dlg = new editForm(axtPrj.ContractorName, axtPrj.CompanyName);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                axtPrj.CompanyName = dlg.Company;
                axtPrj.ContractorName = dlg.Contractor;
                axtPrj.SaveProject();
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            axtPrj.CloseProject();
            showVictims();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void victimListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isSelected = victimListView.SelectedIndices.Count > 0;
            printPreviewToolStripMenuItem.Enabled = isSelected;
            printToolStripMenuItem.Enabled = isSelected;
        }

        /// <summary>
        /// Reads the selected victim for printDocument; false when it can't be read.
        /// </summary>
        private bool readSelectedVictim()
        {
            printData = axtPrj.readAXTFile(victimListView.SelectedIndices[0]);
            return printData != null;
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (readSelectedVictim())
            {
                PrintPreviewDialog dlg = new PrintPreviewDialog();
                dlg.Document = printDocument;
                // Mono's preview leaves its own controller on the document; keep the printer's for Print.
                PrintController controller = printDocument.PrintController;
                dlg.ShowDialog();
                printDocument.PrintController = controller;
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (readSelectedVictim())
            {
                PrintDialog dlg = new PrintDialog();
                dlg.Document = printDocument;
                // Mono's print dialog wraps the document's controller, and a wrapped one keeps
                // Print Preview from putting in its own; keep the plain one.
                PrintController controller = printDocument.PrintController;
                if (dlg.ShowDialog() == DialogResult.OK)
                    printDocument.Print();
                printDocument.PrintController = controller;
            }
        }

        /// <summary>
        /// The report draws its one page while it is constructed. It is drawn on a bitmap of the
        /// device's resolution, in hundredths of an inch, and the bitmap on the page, since Mono's
        /// printer graphics place text in points but lines in hundredths of an inch.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            PointF[] scale = { new PointF(1, 1) };
            e.Graphics.TransformPoints(CoordinateSpace.Device, CoordinateSpace.Page, scale);
            using (Bitmap page = new Bitmap((int)(e.PageBounds.Width * scale[0].X), (int)(e.PageBounds.Height * scale[0].Y)))
            {
                page.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.ScaleTransform(scale[0].X, scale[0].Y);
                    g.Clear(Color.White);
                    new Report(axtPrj, printData, new PrintPageEventArgs(g, e.MarginBounds, e.PageBounds, e.PageSettings));
                }
                e.Graphics.DrawImage(page, e.PageBounds);
            }
        }
    }
}
