/*
 * Custom control that paints an array of values as black bars across its client area. It repaints
 * whenever the array is replaced or the control is resized, and a null or empty array leaves it
 * blank.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Draws one bar per value v, v times the height high, so that 1 fills it.
    /// </summary>
    public class HistCtrl : UserControl
    {
        private double[] m_histogram;

        public HistCtrl()
        {
            this.ResizeRedraw = true;
        }

        public double[] Histogram
        {
            get { return m_histogram; }
            set
            {
                m_histogram = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_histogram == null || m_histogram.Length == 0)
                return;
            // Each value gets an equal share of the width, e.g. 512 values across 256 pixels give
            // 0.5 pixel each.
            float w = (float)ClientSize.Width / m_histogram.Length;
            int h = ClientSize.Height;
            for (int i = 0; i < m_histogram.Length; i++)
            {
                float bar = (float)(h * m_histogram[i]);
                // Bars stand on the bottom edge with their top at h - bar, and are widened to at
                // least 1 pixel so narrow slots still show.
                e.Graphics.FillRectangle(Brushes.Black, i * w, h - bar, Math.Max(w, 1), bar);
            }
        }
    }
}
