/*
 * Bridges .NET event subscription to a COM object's connection point for the _IUploadCtlEvents
 * interface. Each add_ method creates a sink helper, registers it with Advise and keeps the
 * helper, its cookie and the one delegate it carries in a shared list. Each remove_ method finds
 * the first helper carrying an equal delegate for that event, unregisters it with Unadvise, and
 * releases the connection point once the list would be empty. The connection point is looked up
 * lazily on the first add, and again after a full release, so subscriptions can come and go
 * repeatedly. Every add, remove and the cleanup path lock on the instance, so the list, the
 * cookies and the connection point change together.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace XUPLOADLib
{
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed partial class _IUploadCtlEvents_EventProvider : _IUploadCtlEvents_Event, IDisposable
	{

		// Connection point container for the connectable object.
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		// List of all event sinks that have requested events.
		private ArrayList m_aEventSinkHelpers;
		// Connection point for the _IUploadCtlEvents event interface.
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Initializes the connectable object. Finds the connection point.
		/// </summary>
		private void Init() 
		{
			// Called only while the instance lock is held and m_ConnectionPoint is null, from each
			// add_ method.
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
			// The interface's GUID identifies which outgoing interface's connection point the
			// container should return.
			Guid tmpGuid = typeof(_IUploadCtlEvents).GUID;

			m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tmpConnectionPoint);

			// The connection point and a fresh, empty list are set together; the remove and
			// cleanup paths rely on the list being non-null whenever the connection point is.
			m_ConnectionPoint = tmpConnectionPoint;
			m_aEventSinkHelpers = new System.Collections.ArrayList();

		}


		/// <summary>
		/// Each call registers a separate sink with its own cookie, even for a handler already
		/// added. Adding the same handler twice yields two helpers, and each matching remove takes
		/// away only one.
		/// </summary>
		public void add_Sort(_IUploadCtlEvents_SortEventHandler handler) 
		{
			// This lock on the instance also serializes against the remove methods and the
			// finalizer, which change the same list and connection point.
			System.Threading.Monitor.Enter(this);
			try 
			{
				// A null connection point means either nothing has been added yet or the last sink
				// was removed. In both cases the connection point is looked up again and the list
				// is rebuilt.
				if (m_ConnectionPoint == null) 
					Init();

				// A new helper is used for each handler rather than one shared sink, so each
				// subscription can be unadvised on its own by its cookie.
				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				// If Advise throws, the helper is never added to the list, so no remove call will
				// find it or unadvise it.
				m_ConnectionPoint.Advise(helper, out cookie);

				// The cookie kept on the helper is the only way to unregister this sink later, in
				// remove_Sort or in the finalizer.
				helper.m_dwCookie = cookie;
				// Only this delegate field is set, so the helper is matched only by remove_Sort;
				// the delegate null checks in the other remove methods skip it.
				helper.m_SortDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// A handler that was never added, or that belongs to another event, finds no match, and
		/// the call changes nothing.
		/// </summary>
		public void remove_Sort(_IUploadCtlEvents_SortEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				// The list is null before the first add and after the last sink was removed. In
				// that case there is nothing to unadvise.
				if (m_aEventSinkHelpers != null) 
				{
					// The count is read before any removal. Because the loop breaks right after
					// its single RemoveAt, the stale bound is never used to index past the end.
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						// Delegate equality compares target and method, so a fresh delegate built
						// from the same method and object still matches the one that was added.
						if ((helper.m_SortDelegate != null) && helper.m_SortDelegate.Equals(handler)) 
						{
							// The helper is taken from the list before Unadvise, and the cookie is
							// read from the local reference, so both steps use the same entry.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							// nCount is the size before removal, so a value of 1 means the list is
							// now empty. For example, with a Sort and an Error sink, removing Sort
							// sees 2 and keeps the connection point. A later remove_Error sees 1
							// and releases it, and the next add calls Init again.
							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Only the first match is removed, so a handler added twice needs two
							// removes.
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same steps as add_Sort, but the handler goes into the AddFiles delegate field, so only
		/// remove_AddFiles can match this helper.
		/// </summary>
		public void add_AddFiles(_IUploadCtlEvents_AddFilesEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_AddFilesDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same search as remove_Sort, matching only helpers whose AddFiles delegate is set and
		/// equal to the handler.
		/// </summary>
		public void remove_AddFiles(_IUploadCtlEvents_AddFilesEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_AddFilesDelegate != null) && helper.m_AddFilesDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							// Because all events share one list, the connection point is released
							// only when no sink for any event remains, not when the last AddFiles
							// sink goes.
							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Registers a RemoveFiles sink in the shared list, triggering the lazy lookup first if the
		/// connection point is not held.
		/// </summary>
		public void add_RemoveFiles(_IUploadCtlEvents_RemoveFilesEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_RemoveFilesDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Removes the first RemoveFiles helper whose delegate is equal to the handler. Helpers for
		/// other events are skipped by the null check.
		/// </summary>
		public void remove_RemoveFiles(_IUploadCtlEvents_RemoveFilesEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_RemoveFilesDelegate != null) && helper.m_RemoveFilesDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Registers an UploadStart sink; its cookie and delegate are stored on the helper after
		/// Advise returns.
		/// </summary>
		public void add_UploadStart(_IUploadCtlEvents_UploadStartEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_UploadStartDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Unadvises one UploadStart subscription and releases the shared connection point when it
		/// was the last sink of any kind.
		/// </summary>
		public void remove_UploadStart(_IUploadCtlEvents_UploadStartEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_UploadStartDelegate != null) && helper.m_UploadStartDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Same add path for UploadFinish; each call adds one more entry, and one more advise, to
		/// the shared list.
		/// </summary>
		public void add_UploadFinish(_IUploadCtlEvents_UploadFinishEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_UploadFinishDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Removing an UploadFinish handler that is not found leaves the list and the connection
		/// point untouched.
		/// </summary>
		public void remove_UploadFinish(_IUploadCtlEvents_UploadFinishEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_UploadFinishDelegate != null) && helper.m_UploadFinishDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Registers an UploadProgress sink with its own cookie, like the other add_ methods.
		/// </summary>
		public void add_UploadProgress(_IUploadCtlEvents_UploadProgressEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_UploadProgressDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Matches on the UploadProgress delegate only, removing at most one helper per call.
		/// </summary>
		public void remove_UploadProgress(_IUploadCtlEvents_UploadProgressEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_UploadProgressDelegate != null) && helper.m_UploadProgressDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Registers an UploadFile sink under the instance lock.
		/// </summary>
		public void add_UploadFile(_IUploadCtlEvents_UploadFileEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_UploadFileDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Removes one UploadFile subscription; the emptiness test uses the count read before
		/// removal, as in remove_Sort.
		/// </summary>
		public void remove_UploadFile(_IUploadCtlEvents_UploadFileEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_UploadFileDelegate != null) && helper.m_UploadFileDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Registers a ServerReply sink; the connection point is looked up first if none is held.
		/// </summary>
		public void add_ServerReply(_IUploadCtlEvents_ServerReplyEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_ServerReplyDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Unadvises the first ServerReply helper with an equal delegate and stops searching.
		/// </summary>
		public void remove_ServerReply(_IUploadCtlEvents_ServerReplyEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_ServerReplyDelegate != null) && helper.m_ServerReplyDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Registers an Error sink in the shared list, like every other add_ method.
		/// </summary>
		public void add_Error(_IUploadCtlEvents_ErrorEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_ErrorDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Removes one Error subscription; when it empties the list, both the connection point and
		/// the list are set to null.
		/// </summary>
		public void remove_Error(_IUploadCtlEvents_ErrorEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_ErrorDelegate != null) && helper.m_ErrorDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Registers a DropFiles sink with its own Advise cookie.
		/// </summary>
		public void add_DropFiles(_IUploadCtlEvents_DropFilesEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_DropFilesDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Matches on the DropFiles delegate only, so a helper for another event with the same
		/// target is never removed here.
		/// </summary>
		public void remove_DropFiles(_IUploadCtlEvents_DropFilesEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_DropFilesDelegate != null) && helper.m_DropFilesDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Registers a WaitingForReply sink; every subscription, whatever its event, goes through
		/// the same connection point.
		/// </summary>
		public void add_WaitingForReply(_IUploadCtlEvents_WaitingForReplyEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null) 
					Init();

				_IUploadCtlEvents_SinkHelper helper = new _IUploadCtlEvents_SinkHelper();

				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);

				helper.m_dwCookie = cookie;
				helper.m_WaitingForReplyDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Removes one WaitingForReply subscription, using the same release rule as the other
		/// remove_ methods.
		/// </summary>
		public void remove_WaitingForReply(_IUploadCtlEvents_WaitingForReplyEventHandler handler) 
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_aEventSinkHelpers != null) 
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0 ; i< nCount ; i++ ) 
					{
						_IUploadCtlEvents_SinkHelper helper = (_IUploadCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((helper.m_WaitingForReplyDelegate != null) && helper.m_WaitingForReplyDelegate.Equals(handler)) 
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);

							if(nCount <= 1) 
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="container">The connectable object.</param>
		public _IUploadCtlEvents_EventProvider(Object container) 
		{
			// Only the container reference is stored here, and no connection is made until the
			// first add. An object that does not implement IConnectionPointContainer makes this
			// cast throw.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}

		
		/// <summary>
		/// Finalizer, also run by Dispose. When a connection point is held, every sink still in the
		/// list is unadvised and the connection point is released; otherwise it does nothing.
		/// </summary>
		~_IUploadCtlEvents_EventProvider()
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					// Every helper still registered, whatever its event, is unadvised by its own
					// cookie before the shared connection point is released.
					foreach (_IUploadCtlEvents_SinkHelper helper in m_aEventSinkHelpers)
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);

					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					// Nulling both fields makes a second run, for example Dispose followed by a
					// finalizer call, do nothing.
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Implementing the IDisposable.Dispose method.
		/// </summary>
		public void Dispose() 
		{
			// Runs the cleanup in this class's finalizer now, through reflection on object.Finalize
			// (C# lets no code call it directly, and the call runs the override), then tells the
			// runtime not to call the finalizer again for this object.
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			System.GC.SuppressFinalize(this);
		}
	}

}
