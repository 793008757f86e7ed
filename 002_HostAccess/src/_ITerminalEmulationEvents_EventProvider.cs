using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace HostAccess
{
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed partial class _ITerminalEmulationEvents_EventProvider : _ITerminalEmulationEvents_Event,  IDisposable
	{
		// Holder for Connection Point container
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;

		// Holder for Connection Point
		private UCOMIConnectionPoint m_ConnectionPoint;

		// Holder for individual _ITerminalEmulationEvents_SinkHelper's
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Looks up the connection point for the events interface and starts an empty sink list;
		/// add_ calls it whenever m_ConnectionPoint is null, including after the last handler was
		/// removed.
		/// </summary>
		private void Init()
		{
			UCOMIConnectionPoint aCP;
			Guid eventsGuid;
			// Interface ID of the events interface this provider listens on, built from its raw
			// byte layout.
			eventsGuid = new Guid(new byte[] {88, 232, 92, 81, 220, 74, 133, 78, 161, 216, 152, 138, 152, 113, 179, 97});

			m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out aCP);
			m_ConnectionPoint = aCP;
			m_aEventSinkHelpers = new ArrayList();
		}

		public void add_OnStatusMessage(_ITerminalEmulationEvents_OnStatusMessageEventHandler Value)
		{
			//The add_ methods should be synchronized for thread safety
			System.Threading.Monitor.Enter(this);

			try
			{
				int aCookie;
				_ITerminalEmulationEvents_SinkHelper aSink;

				// Check whether Init method been called already. 
				//  The event may have been initialized by another client. If m_ConnectionPoint==null,
				//  it means no one called Init
				if(m_ConnectionPoint == null)
					Init();

				// Create new instance of the Sink object
				aSink = new _ITerminalEmulationEvents_SinkHelper();

				// Advise the connection point. Server will call methods on our 
				//  _ITerminalEmulationEvents_SinkHelper instance that will route 
				//  them to the added event delegate(s)

				m_ConnectionPoint.Advise(aSink, out aCookie);

				//  Save the cookie
				aSink.m_dwCookie = aCookie;

				// Save the user specified event delegate 
				aSink.m_OnStatusMessageDelegate = Value;
				// Listed only after Advise succeeded, so every listed sink holds a cookie that
				// Unadvise will accept.
				m_aEventSinkHelpers.Add(aSink);                          
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		public void remove_OnStatusMessage(_ITerminalEmulationEvents_OnStatusMessageEventHandler Value)
		{
			//The remove_ methods should be synchronized for thread safety
			System.Threading.Monitor.Enter(this);

			try
			{
				// Null means no handler is currently registered (never added, or the last one
				// removed), so there is nothing to unadvise.
				if(m_aEventSinkHelpers == null)
					return;

				// Count is taken before RemoveAt; the break right after removal keeps the loop
				// from indexing past the shrunken list.
				int aCount = m_aEventSinkHelpers.Count;
				_ITerminalEmulationEvents_SinkHelper aSinkHelper;
				for(int i = 0; i < aCount; i++)
				{
					aSinkHelper = (_ITerminalEmulationEvents_SinkHelper)m_aEventSinkHelpers[i];
					if( aSinkHelper.m_OnStatusMessageDelegate != null )
					{
						// Delegate equality picks the first matching sink only; a handler added
						// twice needs two removals, and a handler that was never added is ignored.
						if(aSinkHelper.m_OnStatusMessageDelegate.Equals(Value))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise( aSinkHelper.m_dwCookie );
							// Release the connection point
							if(aCount == 1)//this was the last sink
							{
								// aCount was the size before removal, so 1 means the list is now
								// empty; releasing and nulling here makes the next add_ call Init
								// again.
								// Only a COM object has a reference to release; ReleaseComObject throws
								// ArgumentException for a managed connection point (the stand-in's).
								if(Marshal.IsComObject(m_ConnectionPoint))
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
		

		public void add_OnUnsolicitedData(_ITerminalEmulationEvents_OnUnsolicitedDataEventHandler Value)
		{
			//The add_ methods should be synchronized for thread safety
			System.Threading.Monitor.Enter(this);

			try
			{
				int aCookie;
				_ITerminalEmulationEvents_SinkHelper aSink;

				// Check whether Init method been called already. 
				//  The event may have been initialized by another client. If m_ConnectionPoint==null,
				//  it means no one called Init
				if(m_ConnectionPoint == null)
					Init();

				// Create new instance of the Sink object
				aSink = new _ITerminalEmulationEvents_SinkHelper();

				// Advise the connection point. Server will call methods on our 
				//  _ITerminalEmulationEvents_SinkHelper instance that will route 
				//  them to the added event delegate(s)

				m_ConnectionPoint.Advise(aSink, out aCookie);

				//  Save the cookie
				aSink.m_dwCookie = aCookie;

				// Save the user specified event delegate 
				aSink.m_OnUnsolicitedDataDelegate = Value;
				// Listed only after Advise succeeded, so every listed sink holds a valid cookie.
				m_aEventSinkHelpers.Add(aSink);                          
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		public void remove_OnUnsolicitedData(_ITerminalEmulationEvents_OnUnsolicitedDataEventHandler Value)
		{
			//The remove_ methods should be synchronized for thread safety
			System.Threading.Monitor.Enter(this);

			try
			{
				// Null means no handler is currently registered, so there is nothing to unadvise.
				if(m_aEventSinkHelpers == null)
					return;

				// Count is taken before RemoveAt; the break after removal keeps indexing within
				// range.
				int aCount = m_aEventSinkHelpers.Count;
				_ITerminalEmulationEvents_SinkHelper aSinkHelper;
				for(int i = 0; i < aCount; i++)
				{
					aSinkHelper = (_ITerminalEmulationEvents_SinkHelper)m_aEventSinkHelpers[i];
					if( aSinkHelper.m_OnUnsolicitedDataDelegate != null )
					{
						if(aSinkHelper.m_OnUnsolicitedDataDelegate.Equals(Value))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise( aSinkHelper.m_dwCookie );
							// Release the connection point
							if(aCount == 1)//this was the last sink
							{
								// Size 1 before removal means the list is now empty; the next add_
								// reinitializes.
								// Only a COM object has a reference to release; ReleaseComObject throws
								// ArgumentException for a managed connection point (the stand-in's).
								if(Marshal.IsComObject(m_ConnectionPoint))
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
		

		public void add_OnResponseChange(_ITerminalEmulationEvents_OnResponseChangeEventHandler Value)
		{
			//The add_ methods should be synchronized for thread safety
			System.Threading.Monitor.Enter(this);

			try
			{
				int aCookie;
				_ITerminalEmulationEvents_SinkHelper aSink;

				// Check whether Init method been called already. 
				//  The event may have been initialized by another client. If m_ConnectionPoint==null,
				//  it means no one called Init
				if(m_ConnectionPoint == null)
					Init();

				// Create new instance of the Sink object
				aSink = new _ITerminalEmulationEvents_SinkHelper();

				// Advise the connection point. Server will call methods on our 
				//  _ITerminalEmulationEvents_SinkHelper instance that will route 
				//  them to the added event delegate(s)

				m_ConnectionPoint.Advise(aSink, out aCookie);

				//  Save the cookie
				aSink.m_dwCookie = aCookie;

				// Save the user specified event delegate 
				aSink.m_OnResponseChangeDelegate = Value;
				// Listed only after Advise succeeded, so every listed sink holds a valid cookie.
				m_aEventSinkHelpers.Add(aSink);                          
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		public void remove_OnResponseChange(_ITerminalEmulationEvents_OnResponseChangeEventHandler Value)
		{
			//The remove_ methods should be synchronized for thread safety
			System.Threading.Monitor.Enter(this);

			try
			{
				// Null means no handler is currently registered, so there is nothing to unadvise.
				if(m_aEventSinkHelpers == null)
					return;

				// Count is taken before RemoveAt; the break after removal keeps indexing within
				// range.
				int aCount = m_aEventSinkHelpers.Count;
				_ITerminalEmulationEvents_SinkHelper aSinkHelper;
				for(int i = 0; i < aCount; i++)
				{
					aSinkHelper = (_ITerminalEmulationEvents_SinkHelper)m_aEventSinkHelpers[i];
					if( aSinkHelper.m_OnResponseChangeDelegate != null )
					{
						if(aSinkHelper.m_OnResponseChangeDelegate.Equals(Value))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise( aSinkHelper.m_dwCookie );
							// Release the connection point
							if(aCount == 1)//this was the last sink
							{
								// Size 1 before removal means the list is now empty; the next add_
								// reinitializes.
								// Only a COM object has a reference to release; ReleaseComObject throws
								// ArgumentException for a managed connection point (the stand-in's).
								if(Marshal.IsComObject(m_ConnectionPoint))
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
		
		
		// Constructor
		// pointer to source IConnectionPointContainer - 
		// from which we'll get ConnectionPoint (the sink)
		public _ITerminalEmulationEvents_EventProvider(object Source)
		{
			// Source must implement the connection point container interface, or this cast throws
			// InvalidCastException.
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer)Source;
		}

		public void Dispose()
		{
			Finalize();
			// Cleanup has just run, so the finalizer is suppressed to keep it from running a
			// second time.
			System.GC.SuppressFinalize(this);
		}
		
	}

}
