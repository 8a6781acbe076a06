namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
    /// <summary>
    /// One entry of a pattern's thread list.
    /// </summary>
    public class EmbThreadListModel
    {
        private EmbThreadModel thread_;

        public EmbThreadModel thread
        {
            get { return this.thread_; }
            set { this.thread_ = value; }
        }
    }

    /// <summary>
    /// A thread, known by its colour.
    /// </summary>
    public class EmbThreadModel
    {
        private EmbColorModel color_;

        public EmbColorModel color
        {
            get { return this.color_; }
            set { this.color_ = value; }
        }
    }

    /// <summary>
    /// An RGB colour, each part from 0 to 255.
    /// </summary>
    public class EmbColorModel
    {
        private byte r_;
        private byte g_;
        private byte b_;

        public byte r
        {
            get { return this.r_; }
            set { this.r_ = value; }
        }

        public byte g
        {
            get { return this.g_; }
            set { this.g_ = value; }
        }

        public byte b
        {
            get { return this.b_; }
            set { this.b_ = value; }
        }
    }

    /// <summary>
    /// The point list of a polygon object. Nothing in the program reads its points yet.
    /// </summary>
    public class EmbPointListModel
    {
    }
}
