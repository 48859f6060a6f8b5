/*
 * Tests drive the main window through Ui, which reaches private members by name and answers modal
 * dialogs from a timer. Each test builds its files with AxtData, works the window, then checks the
 * files on disk and the list view rows. Any reply to a dialog is queued with Ui.Answer before the
 * click or call that opens it, because that click or call blocks until the dialog closes. The
 * report test paints one page into a bitmap and looks for chart and table colours in the regions
 * where the layout is expected to put them.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlienXtalk;
using Xunit;

namespace Program.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Each row is the item text and its image key, such as "pass.axt:check". The rows are
        /// sorted so that tests don't depend on the order the window lists files in.
        /// </summary>
        private static string[] Rows(mainForm form)
        {
            return Ui.Field<ListView>(form, "victimListView").Items.Cast<ListViewItem>()
                .Select(item => item.Text + ":" + item.ImageKey).OrderBy(row => row).ToArray();
        }

        [Fact]
        public void OpenListsTheAxtFilesWithTheirResultAndCloseEmptiesTheList()
        {
            // notes.txt is there to show that only .axt files are listed, each with a check or
            // cross image key.
            string project = AxtData.Project("pass.axt", "fail.axt", "notes.txt");
            using (mainForm form = Ui.MainWindow())
            {
                // Close stays disabled until a project is open.
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "closeToolStripMenuItem").Enabled);
                Ui.Call(form, "openProject", project);
                Assert.Equal(new[] { "fail.axt:cross", "pass.axt:check" }, Rows(form));

                Ui.Click(form, "closeToolStripMenuItem");
                Assert.Empty(Rows(form));
                // Closing the project also disables Import again, not just the list.
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "importToolStripMenuItem").Enabled);
            }
        }

        [Fact]
        public void OpeningAMissingProjectShowsAnErrorAndListsNothing()
        {
            string message = null;
            using (mainForm form = Ui.MainWindow())
            {
                // The only answer is for the error box; Ui.Message reads its text and closes it.
                Ui.Answer(box => message = Ui.Message(box));
                // No file of this name is ever created in the folder.
                Ui.Call(form, "openProject", Path.Combine(AxtData.Folder(), "none.axtP"));
                Assert.Contains("cannot be opened", message);
                Assert.Empty(Rows(form));
            }
        }

        [Fact]
        public void NewProjectWritesItsFileAndListsTheFoldersAxtFiles()
        {
            string folder = AxtData.Folder("a.axt");
            using (mainForm form = Ui.MainWindow())
            {
                // This answer fills the new-project dialog opened by the next click and accepts
                // it.
                Ui.Answer(dialog =>
                {
                    Ui.SetText(dialog, "nameTextBox", "Site");
                    Ui.SetText(dialog, "locationTextBox", folder);
                    Ui.SetText(dialog, "companyTextBox", "Acme");
                    Ui.SetText(dialog, "contractorTextBox", "Bob");
                    Ui.Press(dialog, "OKbutton");
                });
                Ui.Click(form, "newToolStripMenuItem");
                // The project file is expected to hold name, location, company and contractor, one
                // per line, in that order.
                Assert.Equal(new[] { "Site", folder, "Acme", "Bob" }, File.ReadAllLines(Path.Combine(folder, "Site.axtP")));
                Assert.Equal(new[] { "a.axt:check" }, Rows(form));
            }
        }

        [Fact]
        public void NewProjectRefusesAnEmptyLocationAndAFolderThatHoldsAProject()
        {
            string project = AxtData.Project();
            string[] messages = new string[2];
            using (mainForm form = Ui.MainWindow())
            {
                // Pass 0 tries an empty location and pass 1 tries the project's own folder; i is a
                // fresh variable on each pass, so each lambda writes its own slot.
                foreach (int i in new[] { 0, 1 })
                {
                    Ui.Answer(dialog =>
                    {
                        Ui.SetText(dialog, "nameTextBox", "Other");
                        Ui.SetText(dialog, "locationTextBox", i == 0 ? "" : Path.GetDirectoryName(project));
                        Ui.Press(dialog, "OKbutton");
                    }, box => messages[i] = Ui.Message(box));
                    Ui.Click(form, "newToolStripMenuItem");
                }
                Assert.Equal(new[] { "Incorrect Input.", "Only One Project File is Allowed per Folder." }, messages);
                // Neither refusal may write Other.axtP, so only the first project file remains.
                Assert.Equal(new[] { "Site.axtP" }, Directory.GetFiles(Path.GetDirectoryName(project)).Select(Path.GetFileName));
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "closeToolStripMenuItem").Enabled);
            }
        }

        [Fact]
        public void ImportCopiesOnlyAxtFilesAndListsThem()
        {
            string project = AxtData.Project();
            string source = AxtData.Folder("new.axt", "readme.txt");
            using (mainForm form = Ui.MainWindow())
            {
                Ui.Call(form, "openProject", project);
                Ui.Answer(dialog =>
                {
                    Ui.SetText(dialog, "srcTextBox", source);
                    Ui.Press(dialog, "OKbutton");
                });
                Ui.Click(form, "importToolStripMenuItem");
                // Ordinal order puts "Site.axtP" before "new.axt", since 'S' (0x53) sorts below
                // 'n' (0x6E); readme.txt must not be copied.
                Assert.Equal(new[] { "Site.axtP", "new.axt" },
                    Directory.GetFiles(Path.GetDirectoryName(project)).Select(Path.GetFileName).OrderBy(name => name, System.StringComparer.Ordinal));
                Assert.Equal(new[] { "new.axt:check" }, Rows(form));
            }
        }

        [Fact]
        public void EditSavesCompanyAndContractorOnOkOnly()
        {
            string project = AxtData.Project();
            using (mainForm form = Ui.MainWindow())
            {
                Ui.Call(form, "openProject", project);
                // Cancel runs first, so its check sees the file's starting values before OK
                // overwrites them.
                foreach (string button in new[] { "cancelButton", "OKbutton" })
                {
                    Ui.Answer(dialog =>
                    {
                        Ui.SetText(dialog, "companyTextBox", "Acme");
                        Ui.SetText(dialog, "contractorTextBox", "Bob");
                        Ui.Press(dialog, button);
                    });
                    Ui.Click(form, "editToolStripMenuItem");
                    string[] expected = button == "OKbutton" ? new[] { "Acme", "Bob" } : new[] { "Company", "Contractor" };
                    // Skipping two lines passes over name and location and leaves company and
                    // contractor.
                    Assert.Equal(expected, File.ReadAllLines(project).Skip(2));
                }
            }
        }

        [Theory]
        [InlineData(AxtData.A, 1)]
        [InlineData(AxtData.B, 2)]
        [InlineData(AxtData.C, 4)]
        public void ReportDrawsTheChartsAndTablesOfItsTestType(uint type, int charts)
        {
            string project = AxtData.Project();
            File.WriteAllBytes(Path.Combine(Path.GetDirectoryName(project), "v.axt"), AxtData.Build(type, points: 40));
            using (mainForm form = Ui.MainWindow())
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(page))
            {
                Ui.Call(form, "openProject", project);
                // Print stays disabled while print preview becomes enabled once an item is
                // selected.
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "printToolStripMenuItem").Enabled);
                Ui.Field<ListView>(form, "victimListView").Items[0].Selected = true;
                Assert.True(Ui.Field<ToolStripMenuItem>(form, "printPreviewToolStripMenuItem").Enabled);
                // The test expects readSelectedVictim to load the selected file and return true
                // before the page handler runs.
                Assert.True((bool)Ui.Call(form, "readSelectedVictim"));
                g.Clear(Color.White);
                // The handler is called directly, with margins of 100 on every side of an 850 by
                // 1100 page and no page settings.
                Ui.Call(form, "printDocument_PrintPage", form,
                    new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null));

                // The report lays out the page in lines of its 8 pt font, in hundredths of an inch.
                float line;
                using (Bitmap inch = new Bitmap(100, 100))
                {
                    inch.SetResolution(100, 100);
                    line = new Font("Arial", 8.0F).GetHeight(Graphics.FromImage(inch));
                }
                // Offsets are counted down from the top: table rows begin 10 lines below 24, the
                // first chart row 22 lines below it, and the second table and chart rows 20 and 32
                // lines below that chart row.
                float tables = 24 + 10 * line, neGraph = 24 + 22 * line, feTables = neGraph + 20 * line, feGraph = neGraph + 32 * line;
                for (int i = 0; i < 4; i++)
                {
                    // Slots go left, right, then the second row, so for i = 3 the slot is x = 425
                    // in the second row.
                    int x = i % 2 == 0 ? 40 : 425;
                    int[] chart = Colours(page, x, i < 2 ? neGraph : feGraph, 375, 250);
                    int[] table = Colours(page, x, i < 2 ? tables : feTables, 375, 10 * line);
                    // A slot counts as drawn only if every series colour shows in its chart and
                    // DarkRed in its table. Type A fills slot 0, B fills slots 0 and 1, and C
                    // fills all four.
                    Assert.Equal(i < charts, Utilities.seriesColor.All(colour => chart.Contains(colour.ToArgb())));
                    Assert.Equal(i < charts, table.Contains(Color.DarkRed.ToArgb()));
                }
            }
        }

        private static int[] Colours(Bitmap page, int left, float top, int width, float height)
        {
            // Top and height are cut to whole pixels, and every pixel of the rectangle is read
            // once before duplicate colours are dropped.
            return (from x in Enumerable.Range(left, width)
                    from y in Enumerable.Range((int)top, (int)height)
                    select page.GetPixel(x, y).ToArgb()).Distinct().ToArray();
        }
    }
}
