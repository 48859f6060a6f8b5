// Stands in for the commercial charting library, which no registry serves: a line chart with only
// the members that src/Report.cs calls, drawn with System.Drawing by Paint.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using ChartFX.WinForms.Adornments;

namespace ChartFX.WinForms
{
    public enum MarkerShape { None }
    public enum DockArea { Top }
    public enum PaintStyles { None }

    public class LineAttributes
    {
        public DashStyle Style { get; set; }
        public int Width { get; set; } = 1;
    }

    public class SeriesAttributes
    {
        public MarkerShape MarkerShape { get; set; }
        public LineAttributes Line { get; } = new LineAttributes();
        public string Text { get; set; }
        public Color Color { get; set; } = Color.Black;
    }

    public class SeriesAttributesCollection
    {
        private readonly List<SeriesAttributes> items = new List<SeriesAttributes>();

        public SeriesAttributes this[int index]
        {
            get
            {
                while (items.Count <= index)
                    items.Add(new SeriesAttributes());
                return items[index];
            }
        }
    }

    public class GridLine
    {
        public DashStyle Style { get; set; }
    }

    public class Grids
    {
        public GridLine Major { get; } = new GridLine();
    }

    public class AxisTitle
    {
        public string Text { get; set; }
    }

    public class Axis
    {
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public Grids Grids { get; } = new Grids();
        public Color TextColor { get; set; } = Color.Black;
        public AxisTitle Title { get; } = new AxisTitle();
        /// <summary>
        /// AutoScale and ForceZero are never read: Paint always takes the Y range from Min and Max,
        /// and the X range from the data, whereas ChartFX with AutoScale set fits the axis to the
        /// data itself.
        /// </summary>
        public bool AutoScale { get; set; }
        public bool ForceZero { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
    }

    public class LegendBox
    {
        /// <summary>
        /// Visible is never read, so this stub draws no legend either way; in ChartFX a visible
        /// legend box lists the series by their text.
        /// </summary>
        public bool Visible { get; set; }
    }

    /// <summary>
    /// Values by [series, point]; a point that was never set reads as NaN and is not drawn.
    /// </summary>
    public class ValueGrid
    {
        private readonly List<List<double>> values = new List<List<double>>();

        public double this[int series, int point]
        {
            get
            {
                if (series >= values.Count || point >= values[series].Count)
                    return double.NaN;
                return values[series][point];
            }
            set
            {
                while (values.Count <= series)
                    values.Add(new List<double>());
                while (values[series].Count <= point)
                    values[series].Add(double.NaN);
                values[series][point] = value;
            }
        }

        public int Points(int series)
        {
            return series < values.Count ? values[series].Count : 0;
        }
    }

    public class ChartData
    {
        public int Series { get; set; }
        public ValueGrid X { get; } = new ValueGrid();
        public ValueGrid Y { get; } = new ValueGrid();
    }

    public class Chart
    {
        public SeriesAttributes AllSeries { get; } = new SeriesAttributes();
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public LegendBox LegendBox { get; } = new LegendBox();
        public ChartData Data { get; } = new ChartData();
        public SeriesAttributesCollection Series { get; } = new SeriesAttributesCollection();
        public List<TitleDockable> Titles { get; } = new List<TitleDockable>();

        /// <summary>
        /// Draws the titles, both axes with their grid, labels and titles, and each series as a
        /// line through its points, all inside bounds.
        /// </summary>
        public void Paint(Graphics g, Rectangle bounds, PaintStyles style)
        {
            GraphicsState state = g.Save();
            g.SetClip(bounds);
            float top = bounds.Top;
            foreach (TitleDockable title in Titles)
            {
                // Each title is drawn as one line stacked from the top; Dock is ignored here,
                // unlike ChartFX, which places a title in its dock area.
                Font font = title.Font ?? AxisX.Font;
                StringFormat format = new StringFormat { Alignment = title.Alignment };
                g.DrawString(title.Text, font, Brushes.Black, new RectangleF(bounds.Left, top, bounds.Width, font.GetHeight(g)), format);
                top += font.GetHeight(g);
            }

            double xMin = double.MaxValue, xMax = double.MinValue;
            for (int s = 0; s < Data.Series; s++)
            {
                for (int p = 0; p < Data.X.Points(s); p++)
                {
                    double x = Data.X[s, p];
                    if (double.IsNaN(x))
                        continue;
                    xMin = Math.Min(xMin, x);
                    xMax = Math.Max(xMax, x);
                }
            }
            if (xMin > xMax)
            {
                xMin = 0;
                xMax = 1;
            }
            double yMin = AxisY.Min, yMax = AxisY.Max;
            if (!(yMax > yMin))
                yMax = yMin + 1;

            float xLabelHeight = AxisX.Font.GetHeight(g);
            float yLabelWidth = g.MeasureString("-000.0", AxisY.Font).Width;
            float yTitleWidth = AxisY.Font.GetHeight(g);
            RectangleF plot = new RectangleF(bounds.Left + yTitleWidth + yLabelWidth, top + xLabelHeight / 2,
                bounds.Right - (bounds.Left + yTitleWidth + yLabelWidth) - 10, bounds.Bottom - 2 * xLabelHeight - (top + xLabelHeight / 2));

            Func<double, float> toX = x => plot.Left + (float)((x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> toY = y => plot.Bottom - (float)((y - yMin) / (yMax - yMin) * plot.Height);

            using (Pen gridX = new Pen(Color.LightGray) { DashStyle = AxisX.Grids.Major.Style })
            using (Pen gridY = new Pen(Color.LightGray) { DashStyle = AxisY.Grids.Major.Style })
            using (Brush xText = new SolidBrush(AxisX.TextColor))
            using (Brush yText = new SolidBrush(AxisY.TextColor))
            {
                foreach (double x in Ticks(xMin, xMax))
                {
                    g.DrawLine(gridX, toX(x), plot.Top, toX(x), plot.Bottom);
                    string label = x.ToString("0.##");
                    g.DrawString(label, AxisX.Font, xText, toX(x) - g.MeasureString(label, AxisX.Font).Width / 2, plot.Bottom);
                }
                foreach (double y in Ticks(yMin, yMax))
                {
                    g.DrawLine(gridY, plot.Left, toY(y), plot.Right, toY(y));
                    string label = y.ToString("0.##");
                    g.DrawString(label, AxisY.Font, yText, plot.Left - g.MeasureString(label, AxisY.Font).Width, toY(y) - AxisY.Font.GetHeight(g) / 2);
                }
                g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
                g.DrawString(AxisX.Title.Text, AxisX.Font, xText, plot.Left + plot.Width / 2, plot.Bottom + xLabelHeight);
                g.DrawString(AxisY.Title.Text, AxisY.Font, yText, bounds.Left, plot.Top + plot.Height / 2);
            }

            g.SetClip(plot);
            for (int s = 0; s < Data.Series; s++)
            {
                List<PointF> points = new List<PointF>();
                for (int p = 0; p < Data.X.Points(s); p++)
                {
                    if (!double.IsNaN(Data.X[s, p]) && !double.IsNaN(Data.Y[s, p]))
                        points.Add(new PointF(toX(Data.X[s, p]), toY(Data.Y[s, p])));
                }
                if (points.Count < 2)
                    continue;
                using (Pen pen = new Pen(Series[s].Color, AllSeries.Line.Width) { DashStyle = AllSeries.Line.Style })
                {
                    g.DrawLines(pen, points.ToArray());
                }
            }
            g.Restore(state);
        }

        /// <summary>
        /// Major grid values from min to max at a step of 1, 2 or 5 times a power of ten, about
        /// five of them.
        /// </summary>
        private static List<double> Ticks(double min, double max)
        {
            List<double> ticks = new List<double>();
            if (!(max > min))
                return ticks;
            double step = Math.Pow(10, Math.Floor(Math.Log10((max - min) / 5)));
            if ((max - min) / step > 25)
                step *= 5;
            else if ((max - min) / step > 10)
                step *= 2;
            for (double v = Math.Ceiling(min / step) * step; v <= max + step / 1000; v += step)
                ticks.Add(v);
            return ticks;
        }
    }
}
