// Stands in for the commercial charting library, which no registry serves: a chart title, with
// only the members that src/Report.cs sets.
using System.Drawing;

namespace ChartFX.WinForms.Adornments
{
    public class TitleDockable
    {
        public Font Font { get; set; }
        public DockArea Dock { get; set; }
        public StringAlignment Alignment { get; set; }
        public string Text { get; set; }
    }
}
