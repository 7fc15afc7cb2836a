/*
 * Carries the outcome of a finished mouse selection: each shape's class stores its geometry once
 * at construction, exposes it read-only, and reports a fixed SelectType so a
 * SelectionCompletedHandler receiving the common interface can tell which concrete class to cast
 * to.
 */
using System.Collections.Generic;
using System.Drawing;

namespace NComputerVision.TestApp
{
    public class RectangleSelectionCompletedArgs : ISelectionCompletedArgs
    {
        /// <summary>
        /// Rectangle is a struct, so the constructor stores its own copy of the caller's value.
        /// </summary>
        private Rectangle m_rect;

        public SelectType SelectType
        {
            get { return SelectType.RectangleSelect; }
        }
        public Rectangle Rectangle
        {
            get { return m_rect; }
        }

        public RectangleSelectionCompletedArgs(Rectangle rect)
        {
            m_rect = rect;
        }
    }

    public class EllipseSelectionCompletedArgs : ISelectionCompletedArgs
    {
        private int m_cx;                       //! Center x coordinate
        private int m_cy;                       //! Center y coordinate
        private int m_radius;

        public SelectType SelectType
        {
            get { return SelectType.EllipseSelect; }
        }
        public int CX
        {
            get { return m_cx; }
        }
        public int CY
        {
            get { return m_cy; }
        }
        public int Radius
        {
            get { return m_radius; }
        }

        /// <summary>
        /// Only one radius is kept, so both axes of the shape share it.
        /// </summary>
        public EllipseSelectionCompletedArgs(int cx, int cy, int radius)
        {
            m_cx = cx;
            m_cy = cy;
            m_radius = radius;
        }
    }

    public class FreeFormSelectionCompletedArgs : ISelectionCompletedArgs
    {
        private List<Point> m_contour;

        public SelectType SelectType
        {
            get { return SelectType.FreeFormSelect; }
        }
        public List<Point> contour
        {
            get { return m_contour; }
        }

        public FreeFormSelectionCompletedArgs(List<Point> contour)
        {
            // The list reference is stored as given, so later changes made through the caller's
            // list show up in contour.
            m_contour = contour;
        }
    }

    public delegate void SelectionCompletedHandler(PicForm sender, ISelectionCompletedArgs e);

    public interface ISelectionCompletedArgs
    {
        SelectType SelectType
        {
            get;
        }
    }

    public enum SelectType
    {
        /// <summary>
        /// None is the enum's first member and therefore its default value.
        /// </summary>
        None,
        RectangleSelect,
        EllipseSelect,
        FreeFormSelect
    }

    public enum HoughTransformType
    {
        Line,
        Line2,
        Circle,
        Circle2
    }
}
