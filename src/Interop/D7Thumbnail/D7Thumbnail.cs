/*
 * Wraps a COM thumbnail control so .NET code can create it, call ShowDesign or AboutBox over
 * IDispatch, and handle its Click, DblClick, MouseDown and KeyUp events. Subscribing goes through
 * _DStitchThumbEvents_EventProvider, which on first use asks the control's connection-point
 * container for a connection point. Each added handler gets its own
 * _DStitchThumbEvents_SinkHelper, which is advised on that point and keeps the handler and the
 * cookie it was given. When the control fires an event, the COM side calls the sink, and the sink
 * calls its stored delegate. Removing a handler unadvises its sink, and removing the last one
 * releases the point so the next add starts over.
 */
namespace Interop.D7Thumbnail
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;


    /// <summary>
    /// Shares its Guid with _DStitchThumb, and the CoClass attribute lets callers write new
    /// Data7EmbThumbnail() to get a Data7EmbThumbnailClass instance, so they can work with the
    /// interface alone.
    /// </summary>
    [ComImport]
    [Guid("00341EAC-EDAF-443A-99AB-9E74059AF3A4")]
    [CoClass(typeof(Data7EmbThumbnailClass))]
    public interface Data7EmbThumbnail : _DStitchThumb
    {
    }
    

    /// <summary>
    /// Runtime-created wrapper for the COM class; the ComSourceInterfaces string, terminated by a
    /// double null, names the event interface whose events this class raises as .NET events. The
    /// flags mark it as creatable, licensed and a control, so creating it can depend on licensing
    /// being met.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Interop.D7Thumbnail._DStitchThumbEvents\0\0")]
    [Guid("58306F82-F165-44CF-B019-3E70A7D4A1A4")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
    [ComImport]
    public class Data7EmbThumbnailClass : _DStitchThumb, Data7EmbThumbnail, _DStitchThumbEvents_Event
    {
        /// <summary>
        /// PreserveSig makes the call hand back the int result as the control returns it, so
        /// callers must check it themselves rather than expect an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1a)]
        public virtual extern int ShowDesign([MarshalAs(UnmanagedType.BStr)] string scszFileName);

        /// <summary>
        /// Same DispId as the AboutBox in _DStitchThumb, so both declarations reach the same
        /// dispatch member.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();

        /// <summary>
        /// Adding or removing a handler here is routed by the runtime to
        /// _DStitchThumbEvents_EventProvider through the ComEventInterface attribute on
        /// _DStitchThumbEvents_Event.
        /// </summary>
        public virtual extern event _DStitchThumbEvents_ClickEventHandler Click;

        public virtual extern event _DStitchThumbEvents_DblClickEventHandler DblClick;

        public virtual extern event _DStitchThumbEvents_MouseDownEventHandler MouseDown;

        public virtual extern event _DStitchThumbEvents_KeyUpEventHandler KeyUp;
    }
    
    [ComVisible(false)]
    public delegate void _DStitchThumbEvents_ClickEventHandler();

    [ComVisible(false)]
    public delegate void _DStitchThumbEvents_DblClickEventHandler();

    /// <summary>
    /// KeyCode is passed by reference, so a handler that assigns it changes the value seen by the
    /// code that raised the event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DStitchThumbEvents_KeyUpEventHandler(ref short KeyCode, short Shift);

    /// <summary>
    /// Button and Shift arrive as 16-bit values, and x and y carry the pixel-coordinate aliases
    /// from stdole.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DStitchThumbEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    /// <summary>
    /// Late-bound dispatch interface, so each call goes by the DispId on the member rather than by
    /// its position in the interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("00341EAC-EDAF-443A-99AB-9E74059AF3A4")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface _DStitchThumb
    {
        /// <summary>
        /// Takes the file name as a BSTR, so a .NET string is converted to a COM string for the
        /// call.
        /// </summary>
        [DispId(0x1a)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int ShowDesign([MarshalAs(UnmanagedType.BStr)] string scszFileName);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();
    }

    /// <summary>
    /// Links the .NET events to the COM source interface, and names the provider type that the
    /// runtime creates to handle add and remove.
    /// </summary>
    [ComVisible(false)]
    [ComEventInterface(typeof(_DStitchThumbEvents), typeof(_DStitchThumbEvents_EventProvider))]
    public interface _DStitchThumbEvents_Event
    {
        /// <summary>
        /// These DispIds match those in _DStitchThumbEvents, so each .NET event lines up with the
        /// sink method the control invokes.
        /// </summary>
        [DispId(-600)]
        event _DStitchThumbEvents_ClickEventHandler Click;

        [DispId(-601)]
        event _DStitchThumbEvents_DblClickEventHandler DblClick;

        [DispId(-605)]
        event _DStitchThumbEvents_MouseDownEventHandler MouseDown;

        [DispId(-604)]
        event _DStitchThumbEvents_KeyUpEventHandler KeyUp;
    }

    internal sealed partial class _DStitchThumbEvents_EventProvider :
        _DStitchThumbEvents_Event, IDisposable
    {
        /// <summary>
        /// The container is held through a weak reference, so the provider does not keep the COM
        /// object alive. If the object has been collected by the time Init runs, Target is null and
        /// the call on it throws.
        /// </summary>
        public _DStitchThumbEvents_EventProvider(object pContainer)
        {
            // The cast throws InvalidCastException here if pContainer does not implement
            // IConnectionPointContainer, so the provider fails at construction rather than at
            // first subscription.
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer) pContainer, false);
        }

        /// <summary>
        /// Runs lazily from an add accessor, under the provider's lock, whenever no connection
        /// point is held.
        /// </summary>
        private void Init()
        {
            IConnectionPoint point = null;
            // Interface ID passed to FindConnectionPoint. If the container does not support it,
            // the call throws, Init stops before assigning, and m_ConnectionPoint stays null.
            Guid iid = new Guid(new byte[] {
                0x6a, 0, 0xc3, 90, 0x1b, 0x3f, 1, 0x48, 0xaf, 0xfc, 0xcc, 0x24, 0x66, 0x56, 0xcf, 0x94
            });
            ((IConnectionPointContainer) this.m_wkConnectionPointContainer.Target).FindConnectionPoint(ref iid, out point);
            this.m_ConnectionPoint = (IConnectionPoint) point;
            // Starts a fresh list on each Init, which happens on first use or after the last
            // handler was removed and the list was set to null.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each add creates a separate sink and a separate Advise, so three Click handlers mean
        /// three COM connections, each with its own cookie.
        /// </summary>
        public event _DStitchThumbEvents_ClickEventHandler Click
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // The add and remove accessors of all four events lock on this same instance,
                    // so the lazy Init and the list updates never interleave; lockTaken makes sure
                    // Exit runs only if Enter succeeded.
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    // The sink is advised before the delegate is stored. If Advise throws, the
                    // helper is never added to the list and the lock is still released by finally.
                    _DStitchThumbEvents_SinkHelper helper = new _DStitchThumbEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    // The cookie is kept so the remove accessor can pass it to Unadvise for
                    // exactly this sink.
                    helper.m_dwCookie = pdwCookie;
                    helper.m_ClickDelegate = value;
                    _DStitchThumbEvents_SinkHelper obj2 = (_DStitchThumbEvents_SinkHelper) helper;
                    this.m_aEventSinkHelpers.Add(obj2);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // A null list means nothing has been added since the last full release, so
                    // removal is then a no-op.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // Count is taken before any removal, and it counts sinks for all four
                        // events, not only Click.
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _DStitchThumbEvents_SinkHelper helper = (_DStitchThumbEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                // Only the first sink whose Click delegate equals value is
                                // removed; if none matches, the loop runs off the end and nothing
                                // changes.
                                if ((helper.m_ClickDelegate != null) && helper.m_ClickDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    // The sink leaves the list before Unadvise, so if Unadvise
                                    // throws the sink is already gone from the list.
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Count was read before RemoveAt, so count <= 1 means the list
                                    // is now empty. For example, with one Click and one DblClick
                                    // handler, removing Click sees count 2 and keeps the point;
                                    // removing DblClick next sees count 1 and releases it.
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        // Nulling both fields sends the next add back through Init
                                        // for a new connection point and list.
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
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

        /// <summary>
        /// Same add and remove pattern as Click, but it stores and matches m_DblClickDelegate.
        /// </summary>
        public event _DStitchThumbEvents_DblClickEventHandler DblClick
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DStitchThumbEvents_SinkHelper helper = new _DStitchThumbEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    helper.m_dwCookie = pdwCookie;
                    helper.m_DblClickDelegate = value;
                    _DStitchThumbEvents_SinkHelper obj2 = (_DStitchThumbEvents_SinkHelper) helper;
                    this.m_aEventSinkHelpers.Add(obj2);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _DStitchThumbEvents_SinkHelper helper = (_DStitchThumbEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((helper.m_DblClickDelegate != null) && helper.m_DblClickDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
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

        /// <summary>
        /// Same add and remove pattern as Click, but it stores and matches m_MouseDownDelegate.
        /// </summary>
        public event _DStitchThumbEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DStitchThumbEvents_SinkHelper helper = new _DStitchThumbEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    helper.m_dwCookie = pdwCookie;
                    helper.m_MouseDownDelegate = value;
                    _DStitchThumbEvents_SinkHelper obj2 = (_DStitchThumbEvents_SinkHelper) helper;
                    this.m_aEventSinkHelpers.Add(obj2);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _DStitchThumbEvents_SinkHelper helper = (_DStitchThumbEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((helper.m_MouseDownDelegate != null) && helper.m_MouseDownDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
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

        /// <summary>
        /// Same add and remove pattern as Click, but it stores and matches m_KeyUpDelegate.
        /// </summary>
        public event _DStitchThumbEvents_KeyUpEventHandler KeyUp
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DStitchThumbEvents_SinkHelper helper = new _DStitchThumbEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    helper.m_dwCookie = pdwCookie;
                    helper.m_KeyUpDelegate = value;
                    _DStitchThumbEvents_SinkHelper obj2 = (_DStitchThumbEvents_SinkHelper) helper;
                    this.m_aEventSinkHelpers.Add(obj2);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _DStitchThumbEvents_SinkHelper helper = (_DStitchThumbEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((helper.m_KeyUpDelegate != null) && helper.m_KeyUpDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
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

        /// <summary>
        /// Hands all release work to releaseConnectionPoint and then suppresses finalization for
        /// this instance.
        /// </summary>
        public void Dispose()
        {
            this.releaseConnectionPoint();
            GC.SuppressFinalize(this);
        }

        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Holds one sink per added handler of any event, in the order the handlers were added; the
        /// remove accessors search it from the front.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until the first add and again after the last removal; add uses this null check to
        /// decide whether to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
    }

    /// <summary>
    /// Source interface the control calls back on. Its DispIds must match those on
    /// _DStitchThumbEvents_Event for the provider's events to fire.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("5AC3006A-3F1B-4801-AFFC-CC246656CF94")]
    [ComImport]
    public interface _DStitchThumbEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-600)]
        void Click();

        [DispId(-601)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DblClick();
        
        [DispId(-605)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        /// <summary>
        /// The ref parameter lets the sink return a changed KeyCode to the control.
        /// </summary>
        [DispId(-604)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void KeyUp(ref short KeyCode, short Shift);
    }

    /// <summary>
    /// ClassInterfaceType.None exposes only _DStitchThumbEvents to COM, so the control can reach
    /// just the four event methods when it calls the sink.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DStitchThumbEvents_SinkHelper : _DStitchThumbEvents
    {
        /// <summary>
        /// A new sink has no delegate and a zero cookie; the add accessor sets the real cookie
        /// right after Advise.
        /// </summary>
        internal _DStitchThumbEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ClickDelegate = null;
            this.m_DblClickDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_KeyUpDelegate = null;
        }

        /// <summary>
        /// A sink made by the DblClick, MouseDown or KeyUp add has no Click delegate, so Click on
        /// it does nothing. Each event therefore reaches only the handlers added for it.
        /// </summary>
        public void Click()
        {
            if (this.m_ClickDelegate != null)
            {
                this.m_ClickDelegate();
            }
        }

        public void DblClick()
        {
            if (this.m_DblClickDelegate != null)
            {
                this.m_DblClickDelegate();
            }
        }

        public void MouseDown(short Button, short Shift, int x, int y)
        {
            if (this.m_MouseDownDelegate != null)
            {
                this.m_MouseDownDelegate(Button, Shift, x, y);
            }
        }

        /// <summary>
        /// Passes KeyCode through by reference, so a handler's change reaches the caller of KeyUp.
        /// </summary>
        public void KeyUp(ref short KeyCode, short Shift)
        {
            if (this.m_KeyUpDelegate != null)
            {
                this.m_KeyUpDelegate(ref KeyCode, Shift);
            }
        }

        /// <summary>
        /// Each add accessor fills exactly one of these four fields, and the remove accessors match
        /// on that field alone.
        /// </summary>
        public _DStitchThumbEvents_ClickEventHandler m_ClickDelegate;
        public _DStitchThumbEvents_DblClickEventHandler m_DblClickDelegate;
        public _DStitchThumbEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _DStitchThumbEvents_KeyUpEventHandler m_KeyUpDelegate;
        /// <summary>
        /// Cookie returned by Advise; Unadvise needs it to disconnect this sink.
        /// </summary>
        public int m_dwCookie;
    }
}
