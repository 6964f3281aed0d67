#pragma warning disable 1591

namespace XUPLOADLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// A handler for an event must have exactly this delegate's parameter list. The sink method
    /// with the same name takes the same parameters and passes them on unchanged.
    /// </summary>
    public delegate void _IUploadCtlEvents_SortEventHandler(
                                                    short a);

    public delegate void _IUploadCtlEvents_AddFilesEventHandler(
                                                    short a,
                                                    int b);

    public delegate void _IUploadCtlEvents_RemoveFilesEventHandler(
                                                    short a,
                                                    int b);

    public delegate void _IUploadCtlEvents_UploadStartEventHandler();

    public delegate void _IUploadCtlEvents_UploadFinishEventHandler();

    public delegate void _IUploadCtlEvents_UploadProgressEventHandler(
                                                    short a,
                                                    short b);

    /// <summary>
    /// MarshalAs BStr makes the string cross the COM boundary as a BSTR, so the handler receives an
    /// ordinary .NET string.
    /// </summary>
    public delegate void _IUploadCtlEvents_UploadFileEventHandler(
                                                    [MarshalAs(UnmanagedType.BStr)] string a);

    public delegate void _IUploadCtlEvents_ServerReplyEventHandler(
                                                    [MarshalAs(UnmanagedType.BStr)] string a);

    /// <summary>
    /// The upload Error event carries an int and a string. The download Error event further down
    /// carries three strings, so the two delegate types are distinct and cannot be swapped.
    /// </summary>
    public delegate void _IUploadCtlEvents_ErrorEventHandler(
                                                    int a,
                                                    [MarshalAs(UnmanagedType.BStr)] string b);

    public delegate void _IUploadCtlEvents_DropFilesEventHandler(
                                                    short a);

    public delegate void _IUploadCtlEvents_WaitingForReplyEventHandler();

    /// <summary>
    /// The upload control's events as add and remove methods. The runtime reads the attribute to
    /// create the provider with the control as its container and calls the provider's method of the
    /// same name.
    /// </summary>
    [ComEventInterface(typeof(_IUploadCtlEvents), typeof(_IUploadCtlEvents_EventProvider)), ComVisible(false)]
    public interface _IUploadCtlEvents_Event
    {
        /// <summary>
        /// Each add and remove method takes that event's own delegate type, so a handler with the
        /// wrong signature is rejected at compile time.
        /// </summary>
        void add_Sort(_IUploadCtlEvents_SortEventHandler handler);
        void remove_Sort(_IUploadCtlEvents_SortEventHandler handler);
        void add_AddFiles(_IUploadCtlEvents_AddFilesEventHandler handler);
        void remove_AddFiles(_IUploadCtlEvents_AddFilesEventHandler handler);
        void add_RemoveFiles(_IUploadCtlEvents_RemoveFilesEventHandler handler);
        void remove_RemoveFiles(_IUploadCtlEvents_RemoveFilesEventHandler handler);
        void add_UploadStart(_IUploadCtlEvents_UploadStartEventHandler handler);
        void remove_UploadStart(_IUploadCtlEvents_UploadStartEventHandler handler);
        void add_UploadFinish(_IUploadCtlEvents_UploadFinishEventHandler handler);
        void remove_UploadFinish(_IUploadCtlEvents_UploadFinishEventHandler handler);
        void add_UploadProgress(_IUploadCtlEvents_UploadProgressEventHandler handler);
        void remove_UploadProgress(_IUploadCtlEvents_UploadProgressEventHandler handler);
        void add_UploadFile(_IUploadCtlEvents_UploadFileEventHandler handler);
        void remove_UploadFile(_IUploadCtlEvents_UploadFileEventHandler handler);
        void add_ServerReply(_IUploadCtlEvents_ServerReplyEventHandler handler);
        void remove_ServerReply(_IUploadCtlEvents_ServerReplyEventHandler handler);
        void add_Error(_IUploadCtlEvents_ErrorEventHandler handler);
        void remove_Error(_IUploadCtlEvents_ErrorEventHandler handler);
        void add_DropFiles(_IUploadCtlEvents_DropFilesEventHandler handler);
        void remove_DropFiles(_IUploadCtlEvents_DropFilesEventHandler handler);
        void add_WaitingForReply(_IUploadCtlEvents_WaitingForReplyEventHandler handler);
        void remove_WaitingForReply(_IUploadCtlEvents_WaitingForReplyEventHandler handler);
    }

    /// <summary>
    /// FHidden marks the type as hidden in the type library. ClassInterface None stops COM from
    /// getting an automatic class interface, so COM sees the sink only through _IUploadCtlEvents.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IUploadCtlEvents_SinkHelper : _IUploadCtlEvents
    {
        /// <summary>
        /// There is one public field per event. Because delegates are multicast, several handlers
        /// can be combined into this single field, and they run in the order they were combined.
        /// </summary>
        public _IUploadCtlEvents_SortEventHandler m_SortDelegate;
        public _IUploadCtlEvents_AddFilesEventHandler m_AddFilesDelegate;
        public _IUploadCtlEvents_RemoveFilesEventHandler m_RemoveFilesDelegate;
        public _IUploadCtlEvents_UploadStartEventHandler m_UploadStartDelegate;
        public _IUploadCtlEvents_UploadFinishEventHandler m_UploadFinishDelegate;
        public _IUploadCtlEvents_UploadProgressEventHandler m_UploadProgressDelegate;
        public _IUploadCtlEvents_UploadFileEventHandler m_UploadFileDelegate;
        public _IUploadCtlEvents_ServerReplyEventHandler m_ServerReplyDelegate;
        public _IUploadCtlEvents_ErrorEventHandler m_ErrorDelegate;
        public _IUploadCtlEvents_DropFilesEventHandler m_DropFilesDelegate;
        public _IUploadCtlEvents_WaitingForReplyEventHandler m_WaitingForReplyDelegate;

        /// <summary>
        /// None of the sink's own methods read or change this int, and the constructor sets it to
        /// 0.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The null check means an event that arrives with no handler attached returns without a
        /// NullReferenceException. If one of several combined handlers throws, the later ones do
        /// not run and the exception leaves this method.
        /// </summary>
        public void Sort(short a)
        {
            if (m_SortDelegate != null)
                m_SortDelegate(a);
        }

        public void AddFiles(short a, int b)
        {
            if (m_AddFilesDelegate != null)
                m_AddFilesDelegate(a, b);
        }

        public void RemoveFiles(short a, int b)
        {
            if (m_RemoveFilesDelegate != null)
                m_RemoveFilesDelegate(a, b);
        }

        public void UploadStart()
        {
            if (m_UploadStartDelegate != null)
                m_UploadStartDelegate();
        }

        public void UploadFinish()
        {
            if (m_UploadFinishDelegate != null)
                m_UploadFinishDelegate();
        }

        /// <summary>
        /// Both short values go to the handler exactly as received, with no range check or
        /// conversion.
        /// </summary>
        public void UploadProgress(short a, short b)
        {
            if (m_UploadProgressDelegate != null)
                m_UploadProgressDelegate(a, b);
        }

        public void UploadFile(string a)
        {
            if (m_UploadFileDelegate != null)
                m_UploadFileDelegate(a);
        }

        public void ServerReply(string a)
        {
            if (m_ServerReplyDelegate != null)
                m_ServerReplyDelegate(a);
        }

        public void Error(int a, string b)
        {
            if (m_ErrorDelegate != null)
                m_ErrorDelegate(a, b);
        }

        public void DropFiles(short a)
        {
            if (m_DropFilesDelegate != null)
                m_DropFilesDelegate(a);
        }

        public void WaitingForReply()
        {
            if (m_WaitingForReplyDelegate != null)
                m_WaitingForReplyDelegate();
        }

        /// <summary>
        /// The constructor is internal, so only code in the same assembly can create a sink. These
        /// assignments match the fields' default values, so a new sink forwards nothing until a
        /// handler field is set.
        /// </summary>
        internal _IUploadCtlEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_SortDelegate = null;
            m_AddFilesDelegate = null;
            m_RemoveFilesDelegate = null;
            m_UploadStartDelegate = null;
            m_UploadFinishDelegate = null;
            m_UploadProgressDelegate = null;
            m_UploadFileDelegate = null;
            m_ServerReplyDelegate = null;
            m_ErrorDelegate = null;
            m_DropFilesDelegate = null;
            m_WaitingForReplyDelegate = null;
        }
    };


    /// <summary>
    /// The download control's delegates follow the same pattern as the upload ones: one delegate
    /// type per event, with string parameters marshaled as BSTR.
    /// </summary>
    public delegate void _IDownloadCtlEvents_DownloadProgressEventHandler(
                                                    short a,
                                                    short b);

    public delegate void _IDownloadCtlEvents_DoneEventHandler();

    public delegate void _IDownloadCtlEvents_ErrorEventHandler(
                                                    [MarshalAs(UnmanagedType.BStr)] string a,
                                                    [MarshalAs(UnmanagedType.BStr)] string b,
                                                    [MarshalAs(UnmanagedType.BStr)] string c);

    public delegate void _IDownloadCtlEvents_StopEventHandler();

    public delegate void _IDownloadCtlEvents_SelectFolderEventHandler(
                                                    [MarshalAs(UnmanagedType.BStr)] string a);

    /// <summary>
    /// The download control's events, joined to their provider the same way as the upload events.
    /// </summary>
    [ComEventInterface(typeof(_IDownloadCtlEvents), typeof(_IDownloadCtlEvents_EventProvider)), ComVisible(false)]
    public interface _IDownloadCtlEvents_Event
    {
        /// <summary>
        /// The download events work like the upload events, with one add and one remove method for
        /// each of the five events.
        /// </summary>
        void add_DownloadProgress(_IDownloadCtlEvents_DownloadProgressEventHandler handler);
        void remove_DownloadProgress(_IDownloadCtlEvents_DownloadProgressEventHandler handler);
        void add_Done(_IDownloadCtlEvents_DoneEventHandler handler);
        void remove_Done(_IDownloadCtlEvents_DoneEventHandler handler);
        void add_Error(_IDownloadCtlEvents_ErrorEventHandler handler);
        void remove_Error(_IDownloadCtlEvents_ErrorEventHandler handler);
        void add_Stop(_IDownloadCtlEvents_StopEventHandler handler);
        void remove_Stop(_IDownloadCtlEvents_StopEventHandler handler);
        void add_SelectFolder(_IDownloadCtlEvents_SelectFolderEventHandler handler);
        void remove_SelectFolder(_IDownloadCtlEvents_SelectFolderEventHandler handler);
    }

    /// <summary>
    /// This class has the same attributes as the upload sink: it is hidden in the type library and
    /// exposed to COM only through _IDownloadCtlEvents.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IDownloadCtlEvents_SinkHelper : _IDownloadCtlEvents
    {
        /// <summary>
        /// Each of the five download events has its own handler field, and each field stays null
        /// until code outside the class sets it.
        /// </summary>
        public _IDownloadCtlEvents_DownloadProgressEventHandler m_DownloadProgressDelegate;
        public _IDownloadCtlEvents_DoneEventHandler m_DoneDelegate;
        public _IDownloadCtlEvents_ErrorEventHandler m_ErrorDelegate;
        public _IDownloadCtlEvents_StopEventHandler m_StopDelegate;
        public _IDownloadCtlEvents_SelectFolderEventHandler m_SelectFolderDelegate;

        /// <summary>
        /// As in the upload sink, this class's methods never touch this int after the constructor
        /// sets it to 0.
        /// </summary>
        public int m_dwCookie;

        public void DownloadProgress(short a, short b)
        {
            if (m_DownloadProgressDelegate != null)
                m_DownloadProgressDelegate(a, b);
        }

        public void Done()
        {
            if (m_DoneDelegate != null)
                m_DoneDelegate();
        }

        /// <summary>
        /// The method passes a, b and c to the handler in the order they arrived, and skips the
        /// call when no handler is set.
        /// </summary>
        public void Error(string a, string b, string c)
        {
            if (m_ErrorDelegate != null)
                m_ErrorDelegate(a, b, c);
        }

        public void Stop()
        {
            if (m_StopDelegate != null)
                m_StopDelegate();
        }

        public void SelectFolder(string a)
        {
            if (m_SelectFolderDelegate != null)
                m_SelectFolderDelegate(a);
        }

        /// <summary>
        /// As in the upload sink's constructor, every handler starts null and m_dwCookie starts at
        /// 0, so a new sink ignores events until handlers are assigned.
        /// </summary>
        internal _IDownloadCtlEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_DownloadProgressDelegate = null;
            m_DoneDelegate = null;
            m_ErrorDelegate = null;
            m_StopDelegate = null;
            m_SelectFolderDelegate = null;
        }
    };
}

#pragma warning restore 1591
