/*
 * Counts and checks spline object lists, and defines the models for Bezier splines and for polygon
 * lists. As in the rectangle list, each node sits in slot 0 of a one-element array, and next holds
 * the following array, or null at the tail. Count walks those links from whatever node it is
 * given, and empty only tests for a null pointer.
 */
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
    public class emb_splineobjectlist
    {
        #region CONSTANTS
        private const string MODULENAME = "easySuite.EmbroideryDesignView.emb_splinelist";
        #endregion

        #region LOGGERS INITIALIZATION
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion
        /// <summary>
        /// A null pointer means no nodes, so 0. Otherwise the given node counts as 1 and each link
        /// followed adds one: a three-node list counted from its head gives 3, and counted from its
        /// second node gives 2.
        /// </summary>
        public int embSplineObjectList_count(EmbSplineObjectListModel[] pointer)
        {
            int count = 1;
            if (pointer == null) return 0;
            while (pointer[0].next != null)
            {
                pointer = pointer[0].next;
                count++;
            }
            return count;
        }

        public int embSplineObjectList_empty(EmbSplineObjectListModel[] pointer)
        {
            // Returns 1 for empty and 0 otherwise, so an existing node whose splineObj is null is
            // not empty.
            if (pointer == null) return 1;
            return 0;
        }
    }
    /// <summary>
    /// Four points kept as eight separate doubles: a start, two control points and an end.
    /// </summary>
    public class EmbBezierModel
    {
        private double startX_;
        private double startY_;
        private double control1X_;
        private double control1Y_;
        private double control2X_;
        private double control2Y_;
        private double endX_;
        private double endY_;

        public double startX
        {
            get { return this.startX_; }
            set { this.startX_ = value; }
        }

        public double startY
        {
            get { return this.startY_; }
            set { this.startY_ = value; }
        }

        public double control1X
        {
            get { return this.control1X_; }
            set { this.control1X_ = value; }
        }

        public double control1Y
        {
            get { return this.control1Y_; }
            set { this.control1Y_ = value; }
        }

        public double control2X
        {
            get { return this.control2X_; }
            set { this.control2X_ = value; }
        }

        public double control2Y
        {
            get { return this.control2Y_; }
            set { this.control2Y_ = value; }
        }

        public double endX
        {
            get { return this.endX_; }
            set { this.endX_ = value; }
        }

        public double endY
        {
            get { return this.endY_; }
            set { this.endY_ = value; }
        }
    }
    public class EmbSplineObjectListModel
    {
        private EmbSplineObjectModel splineObj_;
        private EmbSplineObjectListModel[] next_;

        public EmbSplineObjectModel splineObj
        {
            get { return this.splineObj_; }
            set { this.splineObj_ = value; }
        }

        public EmbSplineObjectListModel[] next
        {
            get { return this.next_; }
            set { this.next_ = value; }
        }
    }

    /// <summary>
    /// Besides the Bezier and the drawing attributes, a spline object carries its own next link,
    /// which is separate from the next field of the list node that holds it.
    /// </summary>
    public class EmbSplineObjectModel
    {
        private EmbBezierModel bezier_;
        private EmbSplineObjectModel[] next_;
        private int lineType_;
        private EmbColorModel color_;

        public EmbBezierModel bezier
        {
            get { return this.bezier_; }
            set { this.bezier_ = value; }
        }

        public EmbSplineObjectModel[] next
        {
            get { return this.next_; }
            set { this.next_ = value; }
        }

        public int lineType
        {
            get { return this.lineType_; }
            set { this.lineType_ = value; }
        }

        public EmbColorModel color
        {
            get { return this.color_; }
            set { this.color_ = value; }
        }

    }
    /// <summary>
    /// Unlike the rectangle and spline list nodes, a polygon node holds an array of polygon objects
    /// as its payload, not a single object.
    /// </summary>
    public class EmbPolygonObjectListModel
    {
        private EmbPolygonObjectModel[] polygonObj_;
        private EmbPolygonObjectListModel[] next_;

        public EmbPolygonObjectModel[] polygonObj
        {
            get { return this.polygonObj_; }
            set { this.polygonObj_ = value; }
        }

        public EmbPolygonObjectListModel[] next
        {
            get { return this.next_; }
            set { this.next_ = value; }
        }
    }

    /// <summary>
    /// A polygon is its point list array plus a line type and a color.
    /// </summary>
    public class EmbPolygonObjectModel
    {
        private EmbPointListModel[] pointList_;
        private int lineType_;
        private EmbColorModel color_;

        public EmbPointListModel[] pointList
        {
            get { return this.pointList_; }
            set { this.pointList_ = value; }
        }

        public int lineType
        {
            get { return this.lineType_; }
            set { this.lineType_ = value; }
        }

        public EmbColorModel color
        {
            get { return this.color_; }
            set { this.color_ = value; }
        }
    }
}
