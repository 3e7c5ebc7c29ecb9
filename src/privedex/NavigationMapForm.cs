using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace privedex
{
    /// <summary>
    /// Plots the collected points around the true point in metres, east to the right and north
    /// up, with a scale bar.
    /// </summary>
    public class NavigationMapForm : Form
    {
        private readonly List<Coord> _points;
        private readonly Coord _center;

        public NavigationMapForm(List<Coord> points, Coord center)
        {
            _points = points;
            _center = center;
            Text = "Карта";
            ClientSize = new Size(600, 600);
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            float cx = ClientSize.Width / 2f, cy = ClientSize.Height / 2f;
            double extent = Math.Max(1, _points.Max(p => Math.Max(Math.Abs(p.y - _center.y), Math.Abs(p.x - _center.x))));
            // Pixels per metre, leaving a margin of 40 pixels.
            double scale = (Math.Min(cx, cy) - 40) / extent;
            g.DrawLine(Pens.LightGray, 0, cy, ClientSize.Width, cy);
            g.DrawLine(Pens.LightGray, cx, 0, cx, ClientSize.Height);
            foreach (var p in _points)
            {
                float px = cx + (float)((p.y - _center.y) * scale), py = cy - (float)((p.x - _center.x) * scale);
                g.FillEllipse(Brushes.Blue, px - 3, py - 3, 6, 6);
            }
            g.DrawLine(new Pen(Color.Red, 2), cx - 8, cy - 8, cx + 8, cy + 8);
            g.DrawLine(new Pen(Color.Red, 2), cx - 8, cy + 8, cx + 8, cy - 8);
            // The scale bar is a round number of metres near a quarter of the extent.
            double bar = Math.Pow(10, Math.Floor(Math.Log10(extent / 2)));
            float length = (float)(bar * scale);
            float y = ClientSize.Height - 20;
            g.DrawLine(new Pen(Color.Black, 2), 20, y, 20 + length, y);
            g.DrawString(bar.ToString("0.###") + " м", Font, Brushes.Black, 20, y - 18);
            g.DrawString("N", Font, Brushes.Black, cx + 4, 4);
        }
    }
}
