namespace Interop.D7Thumbnail
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    internal sealed partial class _DStitchThumbEvents_EventProvider
    {
        /// <summary>
        /// A provider dropped without Dispose still unadvises its sinks and releases the
        /// connection point.
        /// </summary>
        ~_DStitchThumbEvents_EventProvider()
        {
            this.releaseConnectionPoint();
        }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point. Failures are
        /// swallowed, since this also runs on the finalizer thread.
        /// </summary>
        private void releaseConnectionPoint()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_DStitchThumbEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }
    }
}
