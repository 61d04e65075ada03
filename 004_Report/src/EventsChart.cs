using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using renrorel.FilteringConfig;

namespace Report
{
    /// <summary>
    /// Draws the chart of an events report (pie, bars or line of named values) into a PNG picture.
    /// </summary>
    internal static class EventsChart
    {
        const int WIDTH = 640;
        const int HEIGHT = 320;
        static readonly Color[] Palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick, Color.MediumPurple,
                                            Color.Sienna, Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan };

        public static void Draw(ChartType type, string title, List<KeyValuePair<string, double>> points, string imagePath)
        {
            using (Bitmap bitmap = new Bitmap(WIDTH, HEIGHT))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8))
            using (Font titleFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);
                g.DrawString(title, titleFont, Brushes.Black, 8, 4);
                Rectangle area = new Rectangle(40, 30, WIDTH - 60, HEIGHT - 60);
                double max = 0;
                double total = 0;
                foreach (KeyValuePair<string, double> point in points)
                {
                    max = Math.Max(max, point.Value);
                    total += point.Value;
                }
                if (type == ChartType.Pie)
                {
                    DrawPie(g, font, new Rectangle(20, 40, HEIGHT - 60, HEIGHT - 60), points, total);
                }
                else if (points.Count > 0 && max > 0)
                {
                    g.DrawLine(Pens.Black, area.Left, area.Top, area.Left, area.Bottom);
                    g.DrawLine(Pens.Black, area.Left, area.Bottom, area.Right, area.Bottom);
                    g.DrawString(max.ToString("0.##", CultureInfo.CurrentCulture), font, Brushes.Black, 2, area.Top);
                    float step = (float)area.Width / points.Count;
                    PointF[] line = new PointF[points.Count];
                    for (int i = 0; i < points.Count; i++)
                    {
                        float height = (float)(points[i].Value / max * area.Height);
                        float x = area.Left + i * step;
                        if (type == ChartType.Bars)
                        {
                            using (Brush brush = new SolidBrush(Palette[i % Palette.Length]))
                            {
                                g.FillRectangle(brush, x + step * 0.1f, area.Bottom - height, step * 0.8f, height);
                            }
                        }
                        line[i] = new PointF(x + step / 2, area.Bottom - height);
                        g.DrawString(points[i].Key, font, Brushes.Black, new RectangleF(x, area.Bottom + 2, step, 26));
                    }
                    using (Pen pen = new Pen(Palette[0], 2))
                    {
                        if (type == ChartType.Line && line.Length > 1)
                        {
                            g.DrawLines(pen, line);
                        }
                        else if (type == ChartType.Line)
                        {
                            g.DrawEllipse(pen, line[0].X - 3, line[0].Y - 3, 6, 6);
                        }
                    }
                }
                bitmap.Save(imagePath, ImageFormat.Png);
            }
        }

        private static void DrawPie(Graphics g, Font font, Rectangle pie, List<KeyValuePair<string, double>> points, double total)
        {
            float start = 0;
            for (int i = 0; i < points.Count && total > 0; i++)
            {
                float sweep = (float)(points[i].Value / total * 360);
                using (Brush brush = new SolidBrush(Palette[i % Palette.Length]))
                {
                    g.FillPie(brush, pie, start, sweep);
                    g.FillRectangle(brush, pie.Right + 30, pie.Top + i * 16, 10, 10);
                }
                g.DrawString(string.Format(CultureInfo.CurrentCulture, "{0} ({1:0.##})", points[i].Key, points[i].Value), font, Brushes.Black,
                    pie.Right + 44, pie.Top + i * 16 - 2);
                start += sweep;
            }
        }
    }
}
