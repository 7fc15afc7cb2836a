using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NComputerVision.TestApp.Dialogs
{
    /// <summary>
    /// Draws one bar per value, the largest value filling the height.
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
            double max = m_histogram == null || m_histogram.Length == 0 ? 0 : m_histogram.Max();
            if (max <= 0)
                return;
            float w = (float)ClientSize.Width / m_histogram.Length;
            int h = ClientSize.Height;
            for (int i = 0; i < m_histogram.Length; i++)
            {
                float bar = (float)(h * m_histogram[i] / max);
                e.Graphics.FillRectangle(Brushes.Black, i * w, h - bar, Math.Max(w, 1), bar);
            }
        }
    }
}
