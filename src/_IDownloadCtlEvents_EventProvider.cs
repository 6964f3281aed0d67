/*
 * Bridges COM connection-point events from the download control to .NET handlers by implementing
 * the add and remove accessors for the five events of _IDownloadCtlEvents_Event. The constructor
 * keeps the control as an IConnectionPointContainer. The first add, or the first add after the
 * list has been emptied, calls Init to look up the connection point for the _IDownloadCtlEvents
 * interface. Each added handler gets its own _IDownloadCtlEvents_SinkHelper, advised separately
 * and kept with its cookie in m_aEventSinkHelpers. Removing the last helper, or running Dispose or
 * the finalizer, unadvises and releases the connection point, and every accessor holds the
 * instance monitor while it changes these fields.
 */
namespace XUPLOADLib {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    internal sealed partial class _IDownloadCtlEvents_EventProvider : _IDownloadCtlEvents_Event, IDisposable {
        /// <summary>
        /// Set once by the constructor and never changed afterwards; Init asks it for the
        /// connection point each time one is needed.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per added handler, in the order they were added. It is null until
        /// the first add, and again after the last helper is removed or the finalizer has run, so
        /// the remove accessors check for null before searching it.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null before the first add and after teardown; the add accessors treat that null as the
        /// signal to call Init. It is released with Marshal.ReleaseComObject whenever it is
        /// dropped.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from the add accessors while the monitor is held. Besides fetching the
        /// connection point, it replaces the helper list with a new empty one, so the two fields
        /// are always set up together.
        /// </summary>
        private void Init() {
            IConnectionPoint pCP = null;
            // The GUID of the event interface selects which connection point the container
            // returns.
            Guid iid = typeof(_IDownloadCtlEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pCP);
            this.m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Creates a separate helper for this handler. The same handler added twice therefore gets
        /// two helpers and two cookies, and it takes two removes to detach it.
        /// </summary>
        public void add_DownloadProgress(_IDownloadCtlEvents_DownloadProgressEventHandler
                handler) {
            Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IDownloadCtlEvents_SinkHelper helper = new _IDownloadCtlEvents_SinkHelper();
                int dwCookie = 0;
                // The cookie returned by Advise is stored on the helper because Unadvise needs it
                // at removal or finalization.
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only this delegate field is set on the helper and the other event fields stay
                // null, which lets each remove accessor skip helpers that belong to other events.
                helper.m_DownloadProgressDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes only the first helper whose DownloadProgress delegate equals the handler; an
        /// unknown handler, or an empty or null list, leaves everything unchanged.
        /// </summary>
        public void remove_DownloadProgress(_IDownloadCtlEvents_DownloadProgressEventHandler
                handler) {
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int index = 0;
                    // count is read before any removal. For example, with three helpers and the
                    // match at index 1: index 0 is skipped, index 1 matches and is removed and
                    // unadvised, count 3 is above 1 so the connection point is kept, and the loop
                    // breaks.
                    int count = m_aEventSinkHelpers.Count;
                    if ((0 < count)) {
                        do  {
                            _IDownloadCtlEvents_SinkHelper helper = ((_IDownloadCtlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((helper.m_DownloadProgressDelegate != null) 
                                        && helper.m_DownloadProgressDelegate.Equals(handler))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Because count was taken before RemoveAt, count <= 1 means the
                                // list is now empty. The connection point is then released and
                                // both fields are reset to null, so the next add runs Init again.
                                if ((count <= 1)) {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Breaking right after RemoveAt avoids walking the shifted list
                                // with an index and count that no longer match it.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as add_DownloadProgress, with the handler stored in the helper's Done field.
        /// </summary>
        public void add_Done(_IDownloadCtlEvents_DoneEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IDownloadCtlEvents_SinkHelper helper = new _IDownloadCtlEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_DoneDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same search and teardown as remove_DownloadProgress, matching on the Done field.
        /// </summary>
        public void remove_Done(_IDownloadCtlEvents_DoneEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;
                    if ((0 < count)) {
                        do  {
                            _IDownloadCtlEvents_SinkHelper helper = ((_IDownloadCtlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((helper.m_DoneDelegate != null) 
                                        && helper.m_DoneDelegate.Equals(handler))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((count <= 1)) {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as add_DownloadProgress, with the handler stored in the helper's Error field.
        /// </summary>
        public void add_Error(_IDownloadCtlEvents_ErrorEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IDownloadCtlEvents_SinkHelper helper = new _IDownloadCtlEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_ErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same search and teardown as remove_DownloadProgress, matching on the Error field.
        /// </summary>
        public void remove_Error(_IDownloadCtlEvents_ErrorEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;
                    if ((0 < count)) {
                        do  {
                            _IDownloadCtlEvents_SinkHelper helper = ((_IDownloadCtlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((helper.m_ErrorDelegate != null) 
                                        && helper.m_ErrorDelegate.Equals(handler))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((count <= 1)) {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as add_DownloadProgress, with the handler stored in the helper's Stop field.
        /// </summary>
        public void add_Stop(_IDownloadCtlEvents_StopEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IDownloadCtlEvents_SinkHelper helper = new _IDownloadCtlEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_StopDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same search and teardown as remove_DownloadProgress, matching on the Stop field.
        /// </summary>
        public void remove_Stop(_IDownloadCtlEvents_StopEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;
                    if ((0 < count)) {
                        do  {
                            _IDownloadCtlEvents_SinkHelper helper = ((_IDownloadCtlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((helper.m_StopDelegate != null) 
                                        && helper.m_StopDelegate.Equals(handler))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((count <= 1)) {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as add_DownloadProgress, with the handler stored in the helper's SelectFolder
        /// field.
        /// </summary>
        public void add_SelectFolder(_IDownloadCtlEvents_SelectFolderEventHandler
                handler) {
            Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IDownloadCtlEvents_SinkHelper helper = new _IDownloadCtlEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_SelectFolderDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same search and teardown as remove_DownloadProgress, matching on the SelectFolder field.
        /// </summary>
        public void remove_SelectFolder(_IDownloadCtlEvents_SelectFolderEventHandler
                handler) {
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;
                    if ((0 < count)) {
                        do  {
                            _IDownloadCtlEvents_SinkHelper helper = ((_IDownloadCtlEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((helper.m_SelectFolderDelegate != null) 
                                        && helper.m_SelectFolderDelegate.Equals(handler))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((count <= 1)) {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the container does not implement
        /// IConnectionPointContainer. No connection point is looked up here; that waits until the
        /// first add.
        /// </summary>
        public _IDownloadCtlEvents_EventProvider(object container) {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Finalizer, also run by Dispose. When a connection point is held, every sink still in the
        /// list is unadvised and the connection point is released; otherwise it does nothing.
        /// </summary>
        ~_IDownloadCtlEvents_EventProvider() {
            Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint != null)) {
                    // Each remaining helper is unadvised with its own cookie before the shared
                    // connection point is released.
                    foreach (_IDownloadCtlEvents_SinkHelper helper in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Runs the finalizer body by invoking Object.Finalize through reflection, which dispatches
        /// to this class's override. It then suppresses finalization so the garbage collector does
        /// not run the teardown a second time.
        /// </summary>
        public void Dispose() {
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
