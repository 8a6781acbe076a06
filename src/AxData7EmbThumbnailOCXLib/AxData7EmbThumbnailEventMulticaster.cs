/*
 * Receives the thumbnail control's COM events through the implemented event interface and hands
 * each one to the owning wrapper, which raises it with itself as sender. Mouse and key callbacks
 * first pack their arguments into event objects, and KeyUp writes the key code back to the caller
 * after handlers run.
 */
using System;
using AxData7EmbThumbnailOCXLib;
using Data7EmbThumbnailOCXLib = Interop.D7Thumbnail;

namespace AxData7EmbThumbnailOCXLib
{
    [System.Runtime.InteropServices.ClassInterface
    (System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxData7EmbThumbnailEventMulticaster :
    Data7EmbThumbnailOCXLib._DStitchThumbEvents
    {
        /// <summary>
        /// Wrapper that raises every forwarded event; it is set once in the constructor.
        /// </summary>
        private AxData7EmbThumbnail parent;

        public AxData7EmbThumbnailEventMulticaster(AxData7EmbThumbnail parent)
        {
            this.parent = parent;
        }
        public virtual void Click()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnClickEvent(parent, e);
        }

        public virtual void DblClick()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnDblClick(parent, e);
        }

        public virtual void MouseDown(Int16 button, Int16 shift, Int32 x,
            Int32 y)
        {
            _DStitchThumbEvents_MouseDownEvent e = new
                _DStitchThumbEvents_MouseDownEvent(button, shift, x, y);
            parent.RaiseOnMouseDownEvent(parent, e);
        }

        public virtual void KeyUp(ref Int16 keyCode, Int16 shift)
        {
            _DStitchThumbEvents_KeyUpEvent e = new
                _DStitchThumbEvents_KeyUpEvent(keyCode, shift);
            parent.RaiseOnKeyUpEvent(parent, e);

            // Update any 'by reference' parameters passed to ref (e.keyCode)
            keyCode = e.keyCode;
        }
        
    }
}
