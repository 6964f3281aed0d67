// Stand-in for the upload and download controls, which are Windows COM servers and are not
// available here. It is a control's IConnectionPointContainer for one event interface: its
// connection point is a native COM object (a table of function pointers made from delegates), so
// the providers can advise, unadvise and release it as they would the control's own, and Raise
// calls an event on every sink advised now, as the control does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace XUPLOADLib
{
    public sealed class ControlStandIn : IConnectionPointContainer
    {
        const int S_OK = 0;
        const int E_NOINTERFACE = unchecked((int)0x80004002);
        const int E_NOTIMPL = unchecked((int)0x80004001);
        const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        delegate int QueryInterfaceCall(IntPtr self, ref Guid iid, out IntPtr result);
        delegate int RefCountCall(IntPtr self);
        delegate int OutPointerCall(IntPtr self, out IntPtr result);
        delegate int AdviseCall(IntPtr self, IntPtr sink, out int cookie);
        delegate int UnadviseCall(IntPtr self, int cookie);

        readonly Guid eventInterface;
        readonly Delegate[] calls;
        readonly IntPtr vtable;
        readonly Dictionary<int, object> sinks = new Dictionary<int, object>();
        int nextCookie;

        /// <summary>How many times a connection point was asked for.</summary>
        public int ConnectionPointRequests { get; private set; }

        /// <summary>How many sinks are advised now.</summary>
        public int AdvisedCount { get { return sinks.Count; } }

        public ControlStandIn(Type eventInterface)
        {
            this.eventInterface = eventInterface.GUID;
            OutPointerCall notImplemented = (IntPtr self, out IntPtr result) => { result = IntPtr.Zero; return E_NOTIMPL; };
            // IConnectionPoint's order: QueryInterface, AddRef, Release, GetConnectionInterface,
            // GetConnectionPointContainer, Advise, Unadvise, EnumConnections. The delegates stay
            // referenced in this field for the stand-in's life.
            calls = new Delegate[] {
                (QueryInterfaceCall)QueryInterface, (RefCountCall)(self => 1), (RefCountCall)(self => 1),
                notImplemented, notImplemented, (AdviseCall)Advise, (UnadviseCall)Unadvise, notImplemented };
            vtable = Marshal.AllocHGlobal(IntPtr.Size * calls.Length);
            for (int i = 0; i < calls.Length; i++)
                Marshal.WriteIntPtr(vtable, i * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(calls[i]));
        }

        /// <summary>
        /// Creates the provider that the attribute of an event interface such as
        /// _IUploadCtlEvents_Event names, with container as the control, as the runtime does.
        /// </summary>
        public static TEvents EventsOf<TEvents>(object container)
        {
            ComEventInterfaceAttribute attribute = typeof(TEvents).GetCustomAttribute<ComEventInterfaceAttribute>();
            return (TEvents)Activator.CreateInstance(attribute.EventProvider, container);
        }

        /// <summary>Calls an event on every sink advised now.</summary>
        public void Raise<TSink>(Action<TSink> call)
        {
            foreach (object sink in new List<object>(sinks.Values))
                call((TSink)sink);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ConnectionPointRequests++;
            if (riid != eventInterface)
                throw new COMException("The control has no connection point for " + riid, CONNECT_E_NOCONNECTION);
            // Each request gets a new COM object, since the provider releases the one it held.
            IntPtr connectionPoint = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(connectionPoint, vtable);
            ppCP = (IConnectionPoint)Marshal.GetObjectForIUnknown(connectionPoint);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        int QueryInterface(IntPtr self, ref Guid iid, out IntPtr result)
        {
            result = iid == IID_IUnknown || iid == typeof(IConnectionPoint).GUID ? self : IntPtr.Zero;
            return result == IntPtr.Zero ? E_NOINTERFACE : S_OK;
        }

        int Advise(IntPtr self, IntPtr sink, out int cookie)
        {
            cookie = ++nextCookie;
            sinks.Add(cookie, Marshal.GetObjectForIUnknown(sink));
            return S_OK;
        }

        int Unadvise(IntPtr self, int cookie)
        {
            return sinks.Remove(cookie) ? S_OK : CONNECT_E_NOCONNECTION;
        }
    }
}
