/*
 * Draws a one-page alien crosstalk test report onto a print page, and does all of its drawing
 * inside the constructor. The constructor reads the test data, sets up fonts and a fixed vertical
 * layout, and then draws in order: the header and result tables (printResults, which calls
 * printTestResults once per table), one to four charts (initChart once, then buildChart for each),
 * and the disturber list. The test type selects which blocks appear: type A gives the PS ANEXT NE
 * table and chart, type B adds PS AACR-F NE, and type C adds both far-end blocks. The fonts are
 * disposed when the constructor ends, so no drawing method can run after that.
 */
using System;
using System.Reflection;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

using System.IO;
using System.Windows.Forms;

using ChartFX.WinForms;
using ChartFX.WinForms.Adornments;

namespace AlienXtalk
{
    /////////////////////////////////////////////////////////////////////////////
	/// <class>
    /// Report 
    /// </class>
    ///
    /// CLASS DESCRIPTION
    /// -----------------
    /// Class Report
    /// It handles the printing of the report
  	///
	/////////////////////////////////////////////////////////////////////////////
    public class Report
    {
        // private variables
        private AxtProject axtPrj;
        private AxTalkData axtData;
        /// <summary>
        /// Indexed by the Utilities.PSANEXT_NE, PSANEXT_FE, PSAACRF_NE and PSAACRF_FE constants, so
        /// these four slots must stay within 0–3 to fit the four-element arrays.
        /// </summary>
        private AXTRESULTS[] axtResults;
        private AVG_AXTRESULTS[] avg_axtResults;
        /// <summary>
        /// Compared with Utilities.TEST_TYPE_A, B and C to choose which tables, charts and layout
        /// offsets are used.
        /// </summary>
        private uint testType;

        private ChartFX.WinForms.Chart chart;
        /// <summary>
        /// The page being drawn on. buildChart and printDisturbers draw through this field, while
        /// printResults and printTestResults take it as a parameter.
        /// </summary>
        private PrintPageEventArgs e;
        private System.Drawing.Font boldFont7;
        private System.Drawing.Font smallFont;
        private System.Drawing.Font printFont;
        private System.Drawing.Font boldFont;
        private System.Drawing.Font boldFont9;
        private System.Drawing.Font boldFont10;
        private System.Drawing.Font boldFont11;
        private System.Drawing.Font largeFont;
        private System.Drawing.Font titleFont;
        private System.Drawing.Font italicFont;
        private System.Drawing.Font underlineFont;

        /// <summary>
        /// Positions in the page's Graphics units, built from the 8-point printFont size.
        /// leftMargin is 5 × 8 = 40 and topMargin is 3 × 8 = 24.
        /// </summary>
        float leftMargin;
        float topMargin;
        float rightMargin;

        /// <summary>
        /// Horizontal anchors. centerPt splits the page into two halves for side-by-side tables and
        /// charts, and center1 and center2 are the points used to centre the table titles in each
        /// half.
        /// </summary>
        float centerPt;
        float center1;
        float center2;

        float rightCol;

        /// <summary>
        /// Top y of each stacked block, measured in printFont line heights. The FE values stay 0
        /// unless the test type is C.
        /// </summary>
        float jobSection;
        float testSection;
        float NEsection;
        float FEsection;
        float NEgraph;
        float FEgraph;
        float Dsection;


        private Color[] seriesColors = new Color[4];

        /// <summary>
        /// Draws the whole report at once. The caller supplies the page through eArgs and gets
        /// nothing back beyond what is drawn on it.
        /// </summary>
        public Report(AxtProject prj, AxTalkData data, PrintPageEventArgs eArgs)
        {
            e = eArgs;
            axtPrj = prj;
            axtData = data;
            testType = axtData.getTestType();

            // Both result arrays are filled in the same slot order, so one test index selects the
            // matching per-pair and average results in printTestResults.
            axtResults = new AXTRESULTS[4];
            axtResults[Utilities.PSANEXT_NE] = axtData.getPSANEXT_NE();
            axtResults[Utilities.PSANEXT_FE] = axtData.getPSANEXT_FE();
            axtResults[Utilities.PSAACRF_NE] = axtData.getPSAACRF_NE();
            axtResults[Utilities.PSAACRF_FE] = axtData.getPSAACRF_FE();

            avg_axtResults = new AVG_AXTRESULTS[4];
            avg_axtResults[Utilities.PSANEXT_NE] = axtData.getAVG_PSANEXT_NE();
            avg_axtResults[Utilities.PSANEXT_FE] = axtData.getAVG_PSANEXT_FE();
            avg_axtResults[Utilities.PSAACRF_NE] = axtData.getAVG_PSAACRF_NE();
            avg_axtResults[Utilities.PSAACRF_FE] = axtData.getAVG_PSAACRF_FE();

            // Every font created here is disposed at the end of the constructor. A new font added
            // here also needs to join that disposal list.
            smallFont = new System.Drawing.Font("Arial", 7.0F, FontStyle.Regular);
            boldFont7 = new System.Drawing.Font("Arial", 7.0F, FontStyle.Bold);
            printFont = new System.Drawing.Font("Arial", 8.0F, FontStyle.Regular);
            boldFont = new System.Drawing.Font("Arial", 8.0F, FontStyle.Bold);
            italicFont = new System.Drawing.Font("Arial", 8.0F, FontStyle.Italic);
            boldFont9 = new System.Drawing.Font("Arial", 9.0F, FontStyle.Bold);
            boldFont10 = new System.Drawing.Font("Arial", 10.0F, FontStyle.Bold);
            boldFont11 = new System.Drawing.Font("Arial", 11.0F, FontStyle.Bold);
            largeFont = new System.Drawing.Font("Arial", 12.0F, FontStyle.Bold);
            titleFont = new System.Drawing.Font("Arial", 14.0F, FontStyle.Bold);
            underlineFont = new System.Drawing.Font("Arial", 12.0F, FontStyle.Bold | FontStyle.Underline);


            leftMargin = 5 * printFont.SizeInPoints;
            topMargin = 3 * printFont.SizeInPoints;
            // PageBounds is an integer Rectangle. On an 850-wide page, rightMargin = 850 − 8 =
            // 842.
            rightMargin = e.PageBounds.Right - 1 * printFont.SizeInPoints;

            // Integer division on the Rectangle values. For 850 this gives 425; center1 = (425 −
            // 40) / 2 = 192.5, and center2 = (842 − 425) / 2 + 425 = 633.5.
            centerPt = (e.PageBounds.Right - e.PageBounds.Left) / 2;
            center1 = (centerPt - leftMargin) / 2;
            center2 = ((rightMargin - centerPt) / 2) + centerPt;

            // The right-hand label column starts 35 × 8 = 280 units left of rightMargin, for
            // example at 842 − 280 = 562.
            rightCol = rightMargin - 35 * printFont.SizeInPoints;

            // Each section starts a fixed number of printFont lines below the one above it: job
            // info 2 lines down, test info 4 more, the NE tables 4 more, and the NE charts 12
            // more.
            jobSection = topMargin + 2 * printFont.GetHeight(e.Graphics);
            testSection = jobSection + 4 * printFont.GetHeight(e.Graphics);
            NEsection = testSection + 4 * printFont.GetHeight(e.Graphics);
            // For types A and B the far-end positions stay 0 and are never used, and the disturber
            // box sits 20 lines below the NE charts.
            FEsection = 0;
            NEgraph = NEsection + 12 * printFont.GetHeight(e.Graphics);
            FEgraph = 0;
            Dsection = NEgraph + 20 * printFont.GetHeight(e.Graphics);
            // Type C inserts a far-end table block and chart row, which pushes the disturber box
            // down by another 40 lines.
            if (testType == Utilities.TEST_TYPE_C)
            {
                FEsection = NEgraph + 20 * printFont.GetHeight(e.Graphics);
                FEgraph = FEsection + 12 * printFont.GetHeight(e.Graphics);
                Dsection = FEgraph + 20 * printFont.GetHeight(e.Graphics);
            }


            // Passes the stored page arguments. The tables must be drawn before the charts because
            // both use the same section positions.
            printResults(e);

            // The chart is configured once here. Each buildChart call then reloads its series and
            // paints it at a new spot, so every call reuses the same chart.
            initChart();
            if (testType == Utilities.TEST_TYPE_A)
                buildChart(true, true, leftMargin, NEgraph);
            else if (testType == Utilities.TEST_TYPE_B)
            {
                buildChart(true, true, leftMargin, NEgraph);
                // Charts in the right half start at centerPt, beside the left chart that starts at
                // leftMargin.
                buildChart(false, true, centerPt, NEgraph);
            }
            else if (testType == Utilities.TEST_TYPE_C)
            {
                buildChart(true, true, leftMargin, NEgraph);
                buildChart(false, true, centerPt, NEgraph);
                buildChart(true, false, leftMargin, FEgraph);
                buildChart(false, false, centerPt, FEgraph);
            }

            printDisturbers();

            // Disposed last, after every draw call, including the chart paints that use boldFont10
            // and boldFont11.
            foreach (System.Drawing.Font font in new System.Drawing.Font[] { smallFont, boldFont7, printFont, boldFont,
                italicFont, boldFont9, boldFont10, boldFont11, largeFont, titleFont, underlineFont })
                font.Dispose();
        }

        /// <summary>
        /// Draws the header banner, the job and test info lines, the overall verdict, and the
        /// result tables for the sections the test type enables. Each text row's y is its section's
        /// start plus nLine line heights, and nLine is reset when a new section begins.
        /// </summary>
        private void printResults(PrintPageEventArgs e) 
        {
            int nLine = 0;
            float y_pos = 0;
            float x_pos = 0;

            Stream myStream = null;
            Bitmap bmp = null;
            try
            {
                // A missing or unreadable logo throws FileNotFoundException or ArgumentException.
                // The user is told and the rest of the page is still drawn without the logo.
                myStream = this.GetType().Assembly.GetManifestResourceStream("AlienXtalk.Logo_blue.bmp");
                bmp = new Bitmap(myStream);
                myStream.Close();
                // The logo fills the left end of the header box, which is leftMargin + 40 wide and
                // topMargin + 20 tall, starting 10 units above topMargin.
                e.Graphics.DrawImage(bmp, new Rectangle((int)leftMargin, (int)topMargin - 10, (int)leftMargin + 40,
                        (int)topMargin + 20));
                bmp.Dispose();
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is ArgumentException)
            {
                MessageBox.Show("Error opening logo file", "Error", 
                MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            Color blueRec = Color.FromArgb(0, 130, 209);
            SolidBrush recBrush = new SolidBrush(blueRec);

            // The outline spans the full header width. The blue fill starts 78 units further right
            // so the logo area stays unfilled, and the white title is drawn over the blue.
            e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)leftMargin, (int)topMargin - 10, 
                (int)(rightMargin - 2 * leftMargin), ((int)topMargin + 20)));
            e.Graphics.FillRectangle(recBrush, new Rectangle((int)leftMargin + 78, (int)topMargin - 10,
                (int)(rightMargin - 2 * leftMargin - 78), ((int)topMargin + 20)));
            recBrush.Dispose();
            e.Graphics.DrawString("Northwind Test Systems Certified - Alien Crosstalk Report", titleFont,
                Brushes.White, 180, topMargin);
            nLine++;

            // draw job section
            y_pos = jobSection + nLine * printFont.GetHeight(e.Graphics);
            // Left column holds the job and company fields. The right column, starting at
            // rightCol, holds the dates and versions on the same rows.
            x_pos = leftMargin;
            e.Graphics.DrawString("Job Name: " + axtData.getVictimJobName(), boldFont, Brushes.Black, x_pos, y_pos);

            x_pos = rightCol;
            e.Graphics.DrawString("Report Date: " + DateTime.Today.ToShortDateString(),
                printFont, Brushes.Black, x_pos, y_pos);

            nLine++;

            y_pos = jobSection + nLine * printFont.GetHeight(e.Graphics);
            x_pos = leftMargin;
            e.Graphics.DrawString("Company: " + axtPrj.CompanyName, printFont, Brushes.Black, x_pos, y_pos);
            x_pos = rightCol;
            // Shows the version of the running assembly rather than any value from the test data.
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            e.Graphics.DrawString("Software Version: " + version,
                printFont, Brushes.Black, x_pos, y_pos);

            nLine++;

            y_pos = jobSection + nLine * printFont.GetHeight(e.Graphics);
            x_pos = leftMargin;
            e.Graphics.DrawString("Contractor: " + axtPrj.ContractorName, printFont, Brushes.Black, x_pos, y_pos);
            x_pos = rightCol;
            e.Graphics.DrawString("Firmware Version: " + axtData.getFirmwareVersion(), 
                printFont, Brushes.Black, x_pos, y_pos);

            // Restarts the row counter for the test section, so its rows are offset from
            // testSection rather than from jobSection.
            nLine = 0;
            y_pos = testSection + nLine * printFont.GetHeight(e.Graphics);
            x_pos = leftMargin;
            e.Graphics.DrawString("Victim Cable: " + axtData.getVictimTestName(), boldFont, 
                Brushes.Black, x_pos, y_pos);
            x_pos = rightCol;
            // The stored test date is converted to a DateTime here, and the same value then feeds
            // both the test date and the test time lines.
            DateTime myTestDate = Utilities.formatdateTimeStruct(axtData.getDateTime());
            e.Graphics.DrawString("Test Date: " + Utilities.formatShortDateString(myTestDate),
                printFont, Brushes.Black, x_pos, y_pos);

            nLine++;

            y_pos = testSection + nLine * printFont.GetHeight(e.Graphics);
            x_pos = leftMargin;
            e.Graphics.DrawString("Test Instrument: " + axtData.getTestInstrumentStr(), printFont, Brushes.Black,
                x_pos, y_pos);

            x_pos = rightCol;
            e.Graphics.DrawString("Test Time: " + Utilities.formatLongTimeString(myTestDate), 
                printFont, Brushes.Black, x_pos, y_pos);

            nLine++;

            y_pos = testSection + nLine * printFont.GetHeight(e.Graphics);
            x_pos = leftMargin;
            // The stop frequency is divided by 10 before the MHz label, so a stored 5000 prints as
            // "1 - 500MHz". The "#" format also rounds away any decimals.
            e.Graphics.DrawString("Frequency Range: 1 - " + ((double)axtData.getStopFreq() / 10).ToString("#") +
                 "MHz", printFont, Brushes.Black, x_pos, y_pos);
            x_pos = rightCol;
            e.Graphics.DrawString("Test Standard: " + axtData.getTestStandard(), 
                printFont, Brushes.Black, x_pos, y_pos);


            nLine++;

            y_pos = testSection + nLine * printFont.GetHeight(e.Graphics);
            // Fixed x for the verdict line. Only a getTestPass() value of exactly 1 counts as
            // Pass; any other value prints Fail in red.
            x_pos = 325;
            Brush myBrush;
            String myString;
            if (axtData.getTestPass() == 1)
            {
                myBrush = Brushes.Green;
                myString = "Overall Result:   Pass";
            }
            else
            {
                myBrush = Brushes.Red;
                myString = "Overall Result:   Fail";
            }

            // With the " - Insignificant AXT" suffix added, the line starts 50 units further left
            // at 275.
            if (axtData.getVictimInsignificant() == 1)
            {
                x_pos = 275; 
                myString += " - Insignificant AXT";
            }
            e.Graphics.DrawString(myString, underlineFont, myBrush, x_pos, y_pos);

            nLine = 1;
            // Centres the title roughly on center1 using integer division: "PS ANEXT NE" has 11
            // characters, 11 / 2 = 5, and 5 × 11 points = 55, so x = 192.5 − 55 = 137.5 on an
            // 850-wide page.
            x_pos = center1 - ("PS ANEXT NE").Length/2*boldFont11.SizeInPoints;
            y_pos = NEsection + nLine * printFont.GetHeight(e.Graphics);
            e.Graphics.DrawString("PS ANEXT NE", boldFont11, Brushes.Black, x_pos, y_pos);

            nLine++;
            x_pos = leftMargin;
            // The table's y uses boldFont11 line heights while the title above it uses printFont
            // heights, which puts the table about two title lines below the section start.
            y_pos = NEsection + nLine * boldFont11.GetHeight(e.Graphics);
            printTestResults(e, y_pos, x_pos, Utilities.PSANEXT_NE);

            // The near-end AACR-F table in the right half appears for types B and C.
            if (testType != Utilities.TEST_TYPE_A)
            {
                nLine = 1;
                x_pos = center2 - ("PS AACR-F NE").Length/2*boldFont11.SizeInPoints;
                y_pos = NEsection + nLine * printFont.GetHeight(e.Graphics);
                e.Graphics.DrawString("PS AACR-F NE", boldFont11, Brushes.Black, x_pos, y_pos);

                nLine++;
                x_pos = centerPt;
                y_pos = NEsection + nLine * boldFont11.GetHeight(e.Graphics);
                printTestResults(e, y_pos, x_pos, Utilities.PSAACRF_NE);
            }

            // Far-end tables appear only for type C, which is also the only case where FEsection
            // is non-zero.
            if( testType == Utilities.TEST_TYPE_C)
            {
                nLine = 1;
                x_pos = center1 - ("PS ANEXT FE").Length / 2 * boldFont11.SizeInPoints;
                y_pos = FEsection + nLine * printFont.GetHeight(e.Graphics);
                e.Graphics.DrawString("PS ANEXT FE", boldFont11, Brushes.Black, x_pos, y_pos);
                nLine++;
                x_pos = leftMargin;
                y_pos = FEsection + nLine * boldFont11.GetHeight(e.Graphics);
                printTestResults(e, y_pos, x_pos, Utilities.PSANEXT_FE);

                nLine = 1;
                x_pos = center2 - ("PS AACR-F FE").Length / 2 * boldFont11.SizeInPoints;
                y_pos = FEsection + nLine * printFont.GetHeight(e.Graphics);
                e.Graphics.DrawString("PS AACR-F FE", boldFont11, Brushes.Black, x_pos, y_pos);

                nLine++;
                x_pos = centerPt;
                y_pos = FEsection + nLine * boldFont11.GetHeight(e.Graphics);
                printTestResults(e, y_pos, x_pos, Utilities.PSAACRF_FE);
            }
        }

        /// <summary>
        /// Draws one results table: a two-row header, one row for each of the four pairs, an
        /// average row, and a key line. The test argument selects the slot in both axtResults and
        /// avg_axtResults.
        /// </summary>
        private void printTestResults(PrintPageEventArgs e, float yPos, float xPos, int test)
        {
            // Seven columns, each 6 × 8 = 48 units wide. From leftMargin 40 they start at 40, 88,
            // 136, 184, 232, 280 and 328.
            float col_width = 6 * printFont.SizeInPoints;            
            float x0 = xPos;
            float x1 = x0 + col_width;
            float x2 = x1 + col_width;
            float x3 = x2 + col_width;
            float x4 = x3 + col_width;
            float x5 = x4 + col_width;
            float x6 = x5 + col_width;
            float y0 = yPos;
            e.Graphics.DrawString("Pairs", boldFont9, Brushes.Black, x0, y0);
            e.Graphics.DrawString("Result", boldFont9, Brushes.Black, x1, y0);
            e.Graphics.DrawString("Freq", boldFont9, Brushes.Black, x2, y0);
            e.Graphics.DrawString("Value", boldFont9, Brushes.Black, x3, y0);
            e.Graphics.DrawString("Limit", boldFont9, Brushes.Black, x4, y0);
            e.Graphics.DrawString("Margin", boldFont9, Brushes.Black, x5, y0);
            e.Graphics.DrawString("Worst", boldFont9, Brushes.Black, x6, y0);
            // The header rows advance by boldFont10 height, while the data rows below advance by
            // boldFont9 height.
            y0+=boldFont10.GetHeight(e.Graphics);           
            e.Graphics.DrawString("MHz", italicFont, Brushes.Black, x2, y0);
            e.Graphics.DrawString("dB", italicFont, Brushes.Black, x3, y0);
            e.Graphics.DrawString("dB", italicFont, Brushes.Black, x4, y0);
            e.Graphics.DrawString("dB", italicFont, Brushes.Black, x5, y0);
            e.Graphics.DrawString("dB", italicFont, Brushes.Black, x6, y0);
            y0 += boldFont10.GetHeight(e.Graphics);
            // Pairs 0–3 use label and brush index i + 1, because index 0 of Utilities.brushes is
            // kept for the Limit key and indexes 5 and 6 for Avg and Avg Limit, matching the chart
            // series numbering.
            for (int i = 0; i < 4; i++)
            {
                e.Graphics.DrawString(Utilities.sPairs[i + 1], boldFont,
                    Utilities.brushes[i + 1], x0, y0);
                // A zero from getnPass prints Pass and any other value prints Fail. The average
                // row checks NPass the same way.
                if (axtResults[test].getnPass(i) == 0)
                {
                    e.Graphics.DrawString("Pass", printFont, Brushes.Green, x1, y0);
                }
                else
                {
                    e.Graphics.DrawString("Fail", printFont, Brushes.Red, x1, y0);
                }

                // The "###.#" format gives at most one decimal and no trailing zero, so 100.0
                // prints as "100" and 250.25 rounds to "250.3".
                e.Graphics.DrawString(axtResults[test].getnFreq(i).ToString("###.#"), printFont,
                   Brushes.Black, x2, y0);
                e.Graphics.DrawString(axtResults[test].getndB(i).ToString("##.#"), printFont,
                    Brushes.Black, x3, y0);
                e.Graphics.DrawString(axtResults[test].getnLimit(i).ToString(), printFont,
                    Brushes.Black, x4, y0);
                // Margin is measured value minus limit, for example 45.3 − 40 = 5.3. It is
                // negative when the value is below the limit, and "##.#" prints 0.5 as ".5".
                e.Graphics.DrawString((axtResults[test].getndB(i) - axtResults[test].getnLimit(i)).ToString("##.#"),
                    printFont, Brushes.Black, x5, y0);
                e.Graphics.DrawString(axtResults[test].getworstCasedB(i).ToString(), printFont, 
                    Brushes.Black, x6, y0);
                y0 += boldFont9.GetHeight(e.Graphics);
            }
            e.Graphics.DrawString("Avg", boldFont, Utilities.brushes[5], x0, y0);
            if (avg_axtResults[test].NPass == 0)
            {
                e.Graphics.DrawString("Pass", printFont, Brushes.Green, x1, y0);
            }
            else
            {
                e.Graphics.DrawString("Fail", printFont, Brushes.Red, x1, y0);
            }

            e.Graphics.DrawString(avg_axtResults[test].NFreq.ToString("###.#"), printFont, 
                Brushes.Black, x2, y0);
            e.Graphics.DrawString(avg_axtResults[test].NdB.ToString("##.#"), 
                printFont, Brushes.Black, x3, y0);
            e.Graphics.DrawString(avg_axtResults[test].NLimit.ToString(), printFont, 
                Brushes.Black, x4, y0);
            e.Graphics.DrawString((avg_axtResults[test].NdB - avg_axtResults[test].NLimit).ToString("##.#"), 
                printFont, Brushes.Black, x5, y0);
            e.Graphics.DrawString(avg_axtResults[test].WorstCasedB.ToString(), printFont, 
                Brushes.Black, x6, y0);
            y0 += boldFont9.GetHeight(e.Graphics);
            // Key line naming the two limit series. Its colours come from brush indexes 0 and 6,
            // the Limit and Avg Limit slots.
            e.Graphics.DrawString("-----Limit", printFont, Utilities.brushes[0], x0, y0);
            e.Graphics.DrawString("-----Avg Limit", printFont, Utilities.brushes[6], x2, y0);
       }
        #region Chart functions
        /// <summary>
        /// Applies the axis, grid and legend settings that every buildChart call keeps, since
        /// buildChart changes only the series, titles and Y range.
        /// </summary>
        private void initChart()
        {
            chart = new ChartFX.WinForms.Chart();

            // hide markers
            chart.AllSeries.MarkerShape = ChartFX.WinForms.MarkerShape.None;
            // x-axis
            chart.AxisX.Font = boldFont10;
            chart.AxisX.Grids.Major.Style = System.Drawing.Drawing2D.DashStyle.Solid;
            chart.AxisX.TextColor = Color.FromArgb(22, 55, 105);
            chart.AxisX.Title.Text = "MHz";
            // y-axis
            chart.AxisY.Font = boldFont10;
            chart.AxisY.Grids.Major.Style = System.Drawing.Drawing2D.DashStyle.Solid;
            chart.AxisY.TextColor = Color.FromArgb(30, 84, 92);
            chart.AxisY.Title.Text = "dB";
            chart.AxisY.AutoScale = true;
            chart.LegendBox.Visible = false;  
        }

        /// <summary>
        /// Loads one chart's data into the shared chart and paints it into a 375 × 250 rectangle at
        /// (xPos, yPos). PS_ANEXT picks ANEXT or AACR-F data, and NE picks near-end or far-end.
        /// </summary>
        private void buildChart(bool PS_ANEXT, bool NE, float xPos, float yPos)
        {
            // Series layout: 0 is Limit, 1–4 are the pairs 1,2 / 3,6 / 5,4 / 7,8, 5 is Avg, and 6
            // is Avg Limit. The indexes in the plotting loop below depend on this order.
            chart.Data.Series = Utilities.MAX_SERIES;
            TitleDockable chartTitle = new TitleDockable();
            chartTitle.Font = boldFont11;
            chartTitle.Dock = ChartFX.WinForms.DockArea.Top;
            chartTitle.Alignment = StringAlignment.Near;

            //			Make sure there are no titles
            chart.Titles.Clear();

            // Line style, labels and colours are set again on every call because this chart object
            // is shared across calls.
            chart.AllSeries.Line.Style = System.Drawing.Drawing2D.DashStyle.Solid;
            chart.AllSeries.Line.Width = 1;

            // initialize series labels
            chart.Series[0].Text = "Limit";
            chart.Series[1].Text = "1,2";
            chart.Series[2].Text = "3,6";
            chart.Series[3].Text = "5,4";
            chart.Series[4].Text = "7,8";
            chart.Series[5].Text = "Avg";
            chart.Series[6].Text = "Avg Limit";

            for (int i = 0; i < Utilities.MAX_SERIES; i++)
            {
                chart.Series[i].Color = Utilities.seriesColor[i];
            }
                

            // Zero is not forced onto the Y axis, so the axis range can follow the Min and Max
            // computed from the data below.
            chart.AxisY.ForceZero = false;

            // One frequency array supplies the X values for all seven series.
            float[] graphDataFreq = axtData.getgraphDataFreq();
            float[] limitData = null;
            float[] graphData1 = null;
            float[] graphData2 = null;
            float[] graphData3 = null;
            float[] graphData4 = null;
            float[] AVGlimitData = null;
            float[] AVGgraphData = null;

            // Only the limit arrays depend on ANEXT versus AACR-F. The four pair curves and the
            // average curve also depend on near-end versus far-end.
            if (PS_ANEXT)
            {
                limitData = axtData.getlimitANEXTArray();
                AVGlimitData = axtData.getAVGlimitANEXTArray();
                if (NE)
                {
                    chartTitle.Text = "PS ANEXT NE";
                    graphData1 = axtData.getgraphDataANEXT_NE_12();
                    graphData2 = axtData.getgraphDataANEXT_NE_36();
                    graphData3 = axtData.getgraphDataANEXT_NE_54();
                    graphData4 = axtData.getgraphDataANEXT_NE_78();
                    AVGgraphData = axtData.getAVGgraphDataANEXT_NE();
                }
                else
                {
                    chartTitle.Text = "PS ANEXT FE";
                    graphData1 = axtData.getgraphDataANEXT_FE_12();
                    graphData2 = axtData.getgraphDataANEXT_FE_36();
                    graphData3 = axtData.getgraphDataANEXT_FE_54();
                    graphData4 = axtData.getgraphDataANEXT_FE_78();
                    AVGgraphData = axtData.getAVGgraphDataANEXT_FE();
                }
            }
            else
            {
                limitData = axtData.getlimitAACRFArray();
                AVGlimitData = axtData.getAVGlimitAACRFArray();
                if (NE)
                {
                    chartTitle.Text = "PS AACR-F NE";
                    graphData1 = axtData.getgraphDataAACRF_NE_12();
                    graphData2 = axtData.getgraphDataAACRF_NE_36();
                    graphData3 = axtData.getgraphDataAACRF_NE_54();
                    graphData4 = axtData.getgraphDataAACRF_NE_78();
                    AVGgraphData = axtData.getAVGgraphDataAACRF_NE();
                }
                else
                {
                    chartTitle.Text = "PS AACR-F FE";
                    graphData1 = axtData.getgraphDataAACRF_FE_12();
                    graphData2 = axtData.getgraphDataAACRF_FE_36();
                    graphData3 = axtData.getgraphDataAACRF_FE_54();
                    graphData4 = axtData.getgraphDataAACRF_FE_78();
                    AVGgraphData = axtData.getAVGgraphDataAACRF_FE();
                }
            }
            // The title is added after Titles.Clear, so each painted chart shows only its own
            // title.
            chart.Titles.Add(chartTitle);

            // min starts at 0, so the Y axis always reaches at least down to 0. max starts at
            // −10000, so the first plotted value replaces it; for example, limit 40 and pair 55
            // plot as −40 and −55, giving min −55 and max −40.
            float min = 0;
            float max = -10000;

            //          PLOT A POINT ONTO A CHART
            for (int i = 0; i < axtData.getStopFreqIndex(); i++)
            {
                // Runs up to getStopFreqIndex(), so every data array must have at least that many
                // entries. Each point overwrites the point left at the same index by an earlier
                // call.
                chart.Data.X[0, i] = graphDataFreq[i];
                // Values are negated before plotting, so a stored 40 dB is drawn at −40. The
                // min/max tracking uses the negated values too.
                chart.Data.Y[0, i] = -limitData[i];
                if (min > -limitData[i])
                    min = -limitData[i];
                if (max < -limitData[i])
                    max = -limitData[i];
                
                chart.Data.X[1, i] = graphDataFreq[i];
                chart.Data.Y[1, i] = -graphData1[i];
                if (min > -graphData1[i])
                    min = -graphData1[i];
                if (max < -graphData1[i])
                    max = -graphData1[i];

                chart.Data.X[2, i] = graphDataFreq[i];
                chart.Data.Y[2, i] = -graphData2[i];
                if (min > -graphData2[i])
                    min = -graphData2[i];
                if (max < -graphData2[i])
                    max = -graphData2[i];

                chart.Data.X[3, i] = graphDataFreq[i];
                chart.Data.Y[3, i] = -graphData3[i];
                if (min > -graphData3[i])
                    min = -graphData3[i];
                if (max < -graphData3[i])
                    max = -graphData3[i];

                chart.Data.X[4, i] = graphDataFreq[i];
                chart.Data.Y[4, i] = -graphData4[i];
                if (min > -graphData4[i])
                    min = -graphData4[i];
                if (max < -graphData4[i])
                    max = -graphData4[i];

                chart.Data.X[5, i] = graphDataFreq[i];
                chart.Data.Y[5, i] = -AVGgraphData[i];
                if (min > -AVGgraphData[i])
                    min = -AVGgraphData[i];
                if (max < -AVGgraphData[i])
                    max = -AVGgraphData[i];

                chart.Data.X[6, i] = graphDataFreq[i];
                chart.Data.Y[6, i] = -AVGlimitData[i];
                if (min > -AVGlimitData[i])
                    min = -AVGlimitData[i];
                if (max < -AVGlimitData[i])
                    max = -AVGlimitData[i];
            }

            // Sets the Y axis to the overall range of all seven series.
            chart.AxisY.Min = min;
            chart.AxisY.Max = max;

            // The chart is painted straight onto the page's Graphics at a fixed 375 × 250 size,
            // not shown as a control.
            chart.Paint(e.Graphics, new
              Rectangle((int)xPos, (int)yPos, 375, 250), PaintStyles.None);
        }
        #endregion
        
        /// <summary>
        /// Draws the disturber cable names inside a gray box at Dsection, in up to three columns of
        /// five names each.
        /// </summary>
        private void printDisturbers()
        {
            // The box is 7 small-font lines tall: one heading line, five name rows, and one extra
            // line.
            Rectangle myRect = new Rectangle((int)leftMargin, (int)Dsection, 
                (int)(rightMargin - 2 * leftMargin), (int)(7 * smallFont.GetHeight(e.Graphics)));
            e.Graphics.DrawRectangle(Pens.Gray, myRect);
            e.Graphics.DrawString("Disturber Cables :", boldFont7, Brushes.Gray, leftMargin, Dsection);

            string[] myStr = axtData.getDisturbers();
            string sDistName;

            int count = 0;
            foreach (string name in myStr)
            {
                // Names longer than 31 characters are cut to their first 31 characters to fit a
                // column.
                if (name.Length > 31)
                    sDistName = name.Substring(0, 31);
                else
                    sDistName = name;
                // Names 0–4 go in the first column at one em from the margin. Names 5–9 go 40 ems
                // in and names 10–14 go 80 ems in. Any name after the fifteenth is not drawn.
                if (count < 5)
                {
                    e.Graphics.DrawString(sDistName, smallFont,
                    Brushes.Gray, leftMargin + smallFont.SizeInPoints,
                    Dsection + (count + 1) * smallFont.GetHeight(e.Graphics));
                }
                else if (count >= 5 && count < 10)
                {
                    // The row restarts for each column. For example, count 7 gives row 7 − 5 + 1 =
                    // 3 in the second column.
                    e.Graphics.DrawString(sDistName, smallFont,
                    Brushes.Gray, leftMargin + 40 * smallFont.SizeInPoints,
                    Dsection + (count - 5 + 1) * smallFont.GetHeight(e.Graphics));
                }
                else if (count >= 10 && count < 15)
                {
                    e.Graphics.DrawString(sDistName, smallFont,
                    Brushes.Gray, leftMargin + 80 * smallFont.SizeInPoints,
                    Dsection + (count - 10 + 1) * smallFont.GetHeight(e.Graphics));
                }
                // Counts every name, including those past the fifteenth, so the column and row
                // choice depends only on the name's position in the list.
                count++;
            }
        }
    }
}
