/*
 * Holds hoop and layout values as a plain data object with read-write properties and no validation
 * or derived values. Every field starts at zero because the constructor is empty.
 */
namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
    public class VP3HoopModel
    {
        /// <summary>
        /// The first set of bounds; right2, left2, bottom2 and top2 are a separate set, and neither
        /// set is used to compute width or height.
        /// </summary>
        private int right_;
        private int bottom_;
        private int left_;
        private int top_;
        private int threadLength_;
        private byte unknown2_;
        /// <summary>
        /// Stored as a byte, so it can only hold color counts from 0 to 255.
        /// </summary>
        private byte numberOfColors_;
        private ushort unknown3_;
        private int unknown4_;
        /// <summary>
        /// Only holds the value it is given; nothing here checks it against the other fields.
        /// </summary>
        private int numberOfBytesRemaining_;
        private int xOffset_;
        private int yOffset_;
        /// <summary>
        /// Single-byte values with no meaning assigned in this class.
        /// </summary>
        private byte byte1_;
        private byte byte2_;
        private byte byte3_;
        private int right2_;
        private int left2_;
        private int bottom2_;
        private int top2_;
        /// <summary>
        /// width and height are set independently of the bound fields, so callers must keep them
        /// consistent.
        /// </summary>
        private int width_;
        private int height_;

        public VP3HoopModel()
        {
        }

        public int right
        {
            get { return right_; }
            set { right_ = value; }
        }

        public int bottom
        {
            get { return bottom_; }
            set { bottom_ = value; }
        }

        public int left
        {
            get { return left_; }
            set { left_ = value; }
        }

        public int top
        {
            get { return top_; }
            set { top_ = value; }
        }

        public int threadLength
        {
            get { return threadLength_; }
            set { threadLength_ = value; }
        }

        public byte unknown2
        {
            get { return unknown2_; }
            set { unknown2_ = value; }
        }

        public byte numberOfColors
        {
            get { return numberOfColors_; }
            set { numberOfColors_ = value; }
        }

        public ushort unknown3
        {
            get { return unknown3_; }
            set { unknown3_ = value; }
        }

        public int unknown4
        {
            get { return unknown4_; }
            set { unknown4_ = value; }
        }

        public int numberOfBytesRemaining
        {
            get { return numberOfBytesRemaining_; }
            set { numberOfBytesRemaining_ = value; }
        }

        public int xOffset
        {
            get { return xOffset_; }
            set { xOffset_ = value; }
        }

        public int yOffset
        {
            get { return yOffset_; }
            set { yOffset_ = value; }
        }

        public byte byte1
        {
            get { return byte1_; }
            set { byte1_ = value; }
        }

        public byte byte2
        {
            get { return byte2_; }
            set { byte2_ = value; }
        }

        public byte byte3
        {
            get { return byte3_; }
            set { byte3_ = value; }
        }

        public int right2
        {
            get { return right2_; }
            set { right2_ = value; }
        }

        public int left2
        {
            get { return left2_; }
            set { left2_ = value; }
        }

        public int bottom2
        {
            get { return bottom2_; }
            set { bottom2_ = value; }
        }

        public int top2
        {
            get { return top2_; }
            set { top2_ = value; }
        }

        public int width
        {
            get { return width_; }
            set { width_ = value; }
        }

        public int height
        {
            get { return height_; }
            set { height_ = value; }
        }
    }
}
