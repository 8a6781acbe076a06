/*
 * Rectangles are stored as four edges (left, top, right, bottom), and emb_rect derives position
 * and size from them or writes them back. emb_rectobject builds a rectangle object from a corner
 * plus a width and height. emb_rectobjectlist chains such objects into a singly linked list in
 * which each node lives in slot 0 of a one-element array, and a node's next field is the next such
 * array, or null at the end. Appending works only on the last node and returns the new last node,
 * so callers must keep the head array themselves to count or free the whole list.
 */
using System;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
    /// <summary>
    /// Getters take a rectangle directly. Setters take a one-element array and change the
    /// EmbRectModel held in slot 0, so the caller sees the change through that same object. No
    /// method here keeps left below right or top below bottom.
    /// </summary>
    public class emb_rect
    {
        #region CONSTANTS
        private const string MODULENAME = "easySuite.EmbroideryDesignView.emb_rect";
        #endregion

        #region LOGGERS INITIALIZATION
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        public double embRect_x(EmbRectModel rect)
        {
            return rect.left;
        }

        public double embRect_y(EmbRectModel rect)
        {
            return rect.top;
        }

        public double embRect_width(EmbRectModel rect)
        {
            // Width is not stored but taken from the edges: left 10 and right 25 give 15, and
            // right 5 with left 10 gives -5, since no order is enforced.
            return rect.right - rect.left;
        }

        public double embRect_height(EmbRectModel rect)
        {
            // Height follows the same rule with top and bottom: top 4 and bottom 9 give 5.
            return rect.bottom - rect.top;
        }

        private void embRect_setX(EmbRectModel[] rect, double x)
        {
            rect[0].left = x;
        }

        private void embRect_setY(EmbRectModel[] rect, double y)
        {
            rect[0].top = y;
        }

        private void embRect_setWidth(EmbRectModel[] rect, double w)
        {
            // The new right edge is measured from the current left, so order matters. With left
            // 10, setWidth 5 makes right 15, and a later setX 12 moves only the left edge, leaving
            // a width of 3.
            rect[0].right = rect[0].left + w;
        }

        private void embRect_setHeight(EmbRectModel[] rect, double h)
        {
            rect[0].bottom = rect[0].top + h;
        }

        private void embRect_setCoords(EmbRectModel[] rect, double x1, double y1, double x2, double y2)
        {
            rect[0].left = x1;
            rect[0].top = y1;
            rect[0].right = x2;
            rect[0].bottom = y2;
        }

        private void embRect_setRect(EmbRectModel[] rect, double x, double y, double w, double h)
        {
            // Unlike embRect_setWidth, the far edges here come from the x and y passed in, so one
            // call sets position and size together: x 2 and w 3 give left 2 and right 5.
            rect[0].left = x;
            rect[0].top = y;
            rect[0].right = x + w;
            rect[0].bottom = y + h;
        }
    }

    public class emb_rectobject
    {
        #region CONSTANTS
        private const string MODULENAME = "easySuite.EmbroideryDesignView.emb_rectobject";
        #endregion

        #region LOGGERS INITIALIZATION
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        /// <summary>
        /// Only the rectangle is filled in; rotation, radius, lineType and color keep the defaults
        /// of a new EmbRectObjectModel.
        /// </summary>
        public EmbRectObjectModel embRectObject_make(double x, double y, double w, double h)
        {
            EmbRectObjectModel rectObj = new EmbRectObjectModel();
            rectObj.rect = new EmbRectModel();
            rectObj.rect.left = x;
            rectObj.rect.top = y;
            rectObj.rect.right = x + w;
            rectObj.rect.bottom = y + h;

            return rectObj;
        }

        public EmbRectObjectModel[] embRectObject_create(double x, double y, double w, double h)
        {
            // Builds the same rectangle as embRectObject_make but returns it in slot 0 of a
            // one-element array, the array-held form the list and setter methods use.
            EmbRectObjectModel[] heapRectObj = new EmbRectObjectModel[1];
            if (heapRectObj == null) {
                errorLogger.LogError(MODULENAME, "embRectObject_create(double x, double y, double w, double h)", "emb-rect.c embRectObject_create(), cannot allocate memory for heapRectObj\n","");
                return null;
            }
            heapRectObj[0] = new EmbRectObjectModel();
            heapRectObj[0].rect = new EmbRectModel();
            heapRectObj[0].rect.left = x;
            heapRectObj[0].rect.top = y;
            heapRectObj[0].rect.right = x + w;
            heapRectObj[0].rect.bottom = y + h;

            return heapRectObj;
        }

    }
    public class emb_rectobjectlist
    {
        #region CONSTANTS
        private const string MODULENAME = "easySuite.EmbroideryDesignView.emb_rectobjectlist";
        #endregion

        #region LOGGERS INITIALIZATION
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        /// <summary>
        /// A new list is a single node whose next is null, so the returned array is both the head
        /// and the tail.
        /// </summary>
        public EmbRectObjectListModel[] embRectObjectList_create(EmbRectObjectModel data)
        {
            EmbRectObjectListModel[] heapRectObjList = new EmbRectObjectListModel[1];

            if (heapRectObjList == null) {
                errorLogger.LogError(MODULENAME, "embRectObjectList_create(EmbRectObjectModel data)", "emb-rect.c embRectObjectList_create(), cannot allocate memory for heapRectObjList\n", "");
                return null;
            }
            heapRectObjList[0] = new EmbRectObjectListModel();
            heapRectObjList[0].rectObj = data;
            heapRectObjList[0].next = null;
            return heapRectObjList;
        }

        public EmbRectObjectListModel[] embRectObjectList_add(EmbRectObjectListModel[] pointer, EmbRectObjectModel data)
        {
            if (pointer == null) {
                errorLogger.LogError(MODULENAME, "embRectObjectList_add(EmbRectObjectListModel[] pointer, EmbRectObjectModel data)", "emb-rect.c embRectObjectList_add(), pointer argument is null\n", "");
                return null;
            }
            // Adding is allowed only at the tail: passing a node that already has a successor logs
            // an error and returns null, and the list is left unchanged.
            if (pointer[0].next != null) {
                errorLogger.LogError(MODULENAME, "embRectObjectList_add(EmbRectObjectListModel[] pointer, EmbRectObjectModel data)", "emb-rect.c embRectObjectList_add(), pointer[0].next should be null\n", "");
                return null;
            }

            pointer[0].next = new EmbRectObjectListModel[1];
            if (pointer[0].next == null) {
                errorLogger.LogError(MODULENAME, "embRectObjectList_add(EmbRectObjectListModel[] pointer, EmbRectObjectModel data)", "emb-rect.c embRectObjectList_add(), cannot allocate memory for pointer[0].next\n", "");

                return null;
            }

            // The new tail is returned, not the head. Example: head = create(a), t = add(head, b),
            // add(t, c) gives count(head) of 3, while add(head, c) would fail because head already
            // links to b.
            pointer = pointer[0].next;
            pointer[0] = new EmbRectObjectListModel();
            pointer[0].rectObj = data;
            pointer[0].next = null;
            return pointer;
        }

        public int embRectObjectList_count(EmbRectObjectListModel[] pointer)
        {
            // A non-null pointer is itself one node, so counting starts at 1 and adds one per link
            // followed. Counting starts from whichever node is passed: on a three-node list,
            // passing the second node returns 2.
            int count = 1;
            if (pointer == null) return 0;

            while (pointer[0].next != null)
            {
                pointer = pointer[0].next;
                count++;
            }

            return count;
        }

        public int embRectObjectList_empty(EmbRectObjectListModel[] pointer)
        {
            // A list is empty here only when the pointer is null; a node whose rectObj is null
            // still counts as present.
            if (pointer == null) return 1;
            return 0;
        }

        public void embRectObjectList_free(EmbRectObjectListModel[] pointer)
        {
            EmbRectObjectListModel[] tmp = pointer;
            EmbRectObjectListModel[] next = null;
            // The next link is read before slot 0 is cleared, because Array.Clear sets that slot
            // to null and the link would be lost. Any caller still holding one of these node
            // arrays afterwards finds null in slot 0.
            while (tmp != null) {
                next = tmp[0].next;
                Array.Clear(tmp,0, tmp.Length);
                tmp = next;
            }
            pointer = null;
        }
    }

    /// <summary>
    /// Four independent edges with no rule tying them together; emb_rect derives width and height
    /// from them.
    /// </summary>
    public class EmbRectModel
    {
        private double top_;
        private double left_;
        private double bottom_;
        private double right_;

        public double top
        {
            get { return this.top_; }
            set { this.top_ = value; }
        }

        public double left
        {
            get { return this.left_; }
            set { this.left_ = value; }
        }

        public double bottom
        {
            get { return this.bottom_; }
            set { this.bottom_ = value; }
        }

        public double right
        {
            get { return this.right_; }
            set { this.right_ = value; }
        }
    }
    /// <summary>
    /// List node: rectObj is the payload, and next is the one-element array holding the following
    /// node, or null at the tail.
    /// </summary>
    public class EmbRectObjectListModel
    {
        private EmbRectObjectModel rectObj_;
        private EmbRectObjectListModel[] next_;

        public EmbRectObjectModel rectObj
        {
            get { return this.rectObj_; }
            set { this.rectObj_ = value; }
        }

        public EmbRectObjectListModel[] next
        {
            get { return this.next_; }
            set { this.next_ = value; }
        }
    }
    /// <summary>
    /// A rectangle plus drawing attributes; the factory methods in emb_rectobject set only rect.
    /// </summary>
    public class EmbRectObjectModel
    {
        private EmbRectModel rect_;
        private double rotation_;
        private double radius_;
        private int lineType_;
        private EmbColorModel color_;

        public EmbRectModel rect
        {
            get { return this.rect_; }
            set { this.rect_ = value; }
        }

        public double rotation
        {
            get { return this.rotation_; }
            set { this.rotation_ = value; }
        }

        public double radius
        {
            get { return this.radius_; }
            set { this.radius_ = value; }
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
    /// A line segment stored as its two endpoints, (x1, y1) and (x2, y2).
    /// </summary>
    public class EmbLineModel
    {
        private double x1_;
        private double y1_;
        private double x2_;
        private double y2_;

        public double x1
        {
            get { return this.x1_; }
            set { this.x1_ = value; }
        }

        public double y1
        {
            get { return this.y1_; }
            set { this.y1_ = value; }
        }

        public double x2
        {
            get { return this.x2_; }
            set { this.x2_ = value; }
        }

        public double y2
        {
            get { return this.y2_; }
            set { this.y2_ = value; }
        }
    }
    public class EmbLineObjectListModel
    {
        private EmbLineObjectModel lineObj_;
        private EmbLineObjectListModel[] next_;

        public EmbLineObjectModel lineObj
        {
            get { return this.lineObj_; }
            set { this.lineObj_ = value; }
        }

        public EmbLineObjectListModel[] next
        {
            get { return this.next_; }
            set { this.next_ = value; }
        }
    }

    public class EmbLineObjectModel
    {
        private EmbLineModel line_;
        private int lineType_;
        private EmbColorModel color_;

        public EmbLineModel line
        {
            get { return this.line_; }
            set { this.line_ = value; }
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
