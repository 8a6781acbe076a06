/*
 * Two-dimensional vector arithmetic plus a singly linked list of vectors. The arithmetic methods
 * return nothing; they write into the vector in slot 0 of a caller-supplied array and only log
 * when that array is null. The list uses the same one-element-array nodes as the rectangle list:
 * create makes a head, add appends after the tail and returns the new tail, count walks from the
 * node given, and free clears every node's slot.
 */
using System;
using QuanoLix.easySuite.Controllers.Logger;

namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
    public class emb_vector
    {
        #region CONSTANTS
        private const string MODULENAME = "easySuite.EmbroideryDesignView.emb_vector";
        #endregion

        #region LOGGERS INITIALIZATION
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        /// <summary>
        /// The length is taken before any write, so result may hold the input vector itself.
        /// Example: (3, 4) has length 5 and becomes (0.6, 0.8). A zero vector gives 0/0, which in
        /// double arithmetic is NaN for both components.
        /// </summary>
        public void embVector_normalize(EmbVectorModel vector, EmbVectorModel[] result)
        {
            double length = embVector_getLength(vector);
            if (result == null) {
                errorLogger.LogError(MODULENAME,"embVector_normalize(EmbVectorModel vector, EmbVectorModel[] result)","emb-vector.c embVector_normalize(), result argument is null\n","");
            }
            else {
                result[0].X = vector.X / length;
                result[0].Y = vector.Y / length;
            }
        }

        /// <summary>
        /// Scales each component: (3, 4) times 2 gives (6, 8), and times -1 it points the opposite
        /// way.
        /// </summary>
        public void embVector_multiply(EmbVectorModel vector, double magnitude, EmbVectorModel[] result)
        {
            if (result == null) {
                errorLogger.LogError(MODULENAME, "embVector_multiply(EmbVectorModel vector, double magnitude, EmbVectorModel[] result)", "emb-vector.c embVector_multiply(), result argument is null\n","");
            }
            else {
                result[0].X = vector.X * magnitude;
                result[0].Y = vector.Y * magnitude;
            }
        }

        public void embVector_add(EmbVectorModel v1, EmbVectorModel v2, EmbVectorModel[] result)
        {
            if (result == null) {
                errorLogger.LogError(MODULENAME, "embVector_add(EmbVectorModel v1, EmbVectorModel v2, EmbVectorModel[] result)", "-vector.c embVector_add(), result argument is null\n","");
            }
            else {
                // Component-wise sum: (1, 2) plus (3, -5) gives (4, -3). Each component reads only
                // its own inputs, so result may be v1 or v2.
                result[0].X = v1.X + v2.X;
                result[0].Y = v1.Y + v2.Y;
            }
        }

        public double embVector_getLength(EmbVectorModel vector)
        {
            // Euclidean length: (3, 4) gives sqrt(9 + 16) = 5.
            return Math.Sqrt((vector.X * vector.X) + (vector.Y * vector.Y));
        }

        public EmbVectorListModel[] embVectorList_create(EmbVectorModel data)
        {
            EmbVectorListModel[] head = new EmbVectorListModel[1];
            if (head == null) {
                errorLogger.LogError(MODULENAME, "embVectorList_create(EmbVectorModel data)", "emb-vector.c embVectorList_create(), cannot allocate memory for pointer\n","");
                return null;
            }
            head[0] = new EmbVectorListModel();
            head[0].vector = data;
            head[0].next = null;
            return head;
        }

        /// <summary>
        /// Appends only after the tail node and returns the new tail. A non-tail pointer logs and
        /// returns null with the list unchanged, so keep the head from embVectorList_create for
        /// counting and freeing.
        /// </summary>
        public EmbVectorListModel[] embVectorList_add(EmbVectorListModel[] pointer, EmbVectorModel data)
        {
            if (pointer == null) {
                errorLogger.LogError(MODULENAME, "embVectorList_add(EmbVectorListModel[] pointer, EmbVectorModel data)", "emb-vector.c embVectorList_add(), pointer argument is null\n","");
                return null;
            }
            if (pointer[0].next != null) {
                errorLogger.LogError(MODULENAME, "embVectorList_add(EmbVectorListModel[] pointer, EmbVectorModel data)", "emb-vector.c embVectorList_add(), pointer[0].next should be null\n","");
                return null;
            }
            pointer[0].next = new EmbVectorListModel[1];
            if (pointer[0].next == null) {
                errorLogger.LogError(MODULENAME, "embVectorList_add(EmbVectorListModel[] pointer, EmbVectorModel data)", "emb-vector.c embVectorList_add(), cannot allocate memory for pointer[0].next\n","");
                return null;
            }

            pointer = pointer[0].next;
            pointer[0] = new EmbVectorListModel();
            pointer[0].vector = data;
            pointer[0].next = null;
            return pointer;
        }

        public int embVectorList_count(EmbVectorListModel[] pointer)
        {
            // Counts the given node as 1 and each link after it; null gives 0.
            int count = 1;
            if (pointer == null) return 0;
            while (pointer[0].next != null)
            {
                pointer = pointer[0].next;
                count++;
            }
            return count;
        }

        public int embVectorList_empty(EmbVectorListModel[] pointer)
        {
            // Reports empty (1) only for a null pointer.
            if (pointer == null) return 1;
            return 0;
        }

        public void embVectorList_free(EmbVectorListModel[] pointer)
        {
            // Each iteration steps to the next link before clearing the current node's slot, since
            // clearing first would lose the link; every node ends with null in slot 0.
            while (pointer != null) {
                EmbVectorListModel[] tmp = pointer;
                pointer = pointer[0].next;
                Array.Clear(tmp,0, tmp.Length);
                tmp = null;
            }
        }
    }

    public class EmbVectorListModel
    {
        private EmbVectorModel vector_;
        private EmbVectorListModel[] next_;

        public EmbVectorModel vector
        {
            get { return this.vector_; }
            set { this.vector_ = value; }
        }

        public EmbVectorListModel[] next
        {
            get { return this.next_; }
            set { this.next_ = value; }
        }
    }

    public class EmbVectorModel
    {
        private double x_;
        private double y_;

        public double X
        {
            get { return this.x_; }
            set { this.x_ = value; }
        }

        public double Y
        {
            get { return this.y_; }
            set { this.y_ = value; }
        }
    }
}
