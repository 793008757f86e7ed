/*
 * Wires the terminal's COM events to .NET delegates. The events are OnStatusMessage,
 * OnUnsolicitedData and OnResponseChange, with dispatch ids 1 to 3. A sink helper implements the
 * dispatch interface and forwards each callback to the delegate stored in its matching field. The
 * event provider's Finalize unadvises each stored sink by its cookie and then releases the
 * connection point.
 */
using System;
using System.Runtime.InteropServices;

namespace HostAccess
{
	public delegate void _ITerminalEmulationEvents_OnStatusMessageEventHandler(string Message);
	public delegate void _ITerminalEmulationEvents_OnUnsolicitedDataEventHandler(string Data);
	public delegate void _ITerminalEmulationEvents_OnResponseChangeEventHandler();

	/// <summary>Source (dispatch) interface of the terminal's events.</summary>
	[ComImport, Guid("515CE858-4ADC-4E85-A1D8-988A9871B361"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _ITerminalEmulationEvents
	{
		[DispId(1)] void OnStatusMessage(string Message);
		[DispId(2)] void OnUnsolicitedData(string Data);
		[DispId(3)] void OnResponseChange();
	}

	/// <summary>The events of the terminal, in the add_/remove_ form the provider implements.</summary>
	[ComVisible(false)]
	public interface _ITerminalEmulationEvents_Event
	{
		void add_OnStatusMessage(_ITerminalEmulationEvents_OnStatusMessageEventHandler Value);
		void remove_OnStatusMessage(_ITerminalEmulationEvents_OnStatusMessageEventHandler Value);
		void add_OnUnsolicitedData(_ITerminalEmulationEvents_OnUnsolicitedDataEventHandler Value);
		void remove_OnUnsolicitedData(_ITerminalEmulationEvents_OnUnsolicitedDataEventHandler Value);
		void add_OnResponseChange(_ITerminalEmulationEvents_OnResponseChangeEventHandler Value);
		void remove_OnResponseChange(_ITerminalEmulationEvents_OnResponseChangeEventHandler Value);
	}

	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _ITerminalEmulationEvents_SinkHelper : _ITerminalEmulationEvents
	{
		/// <summary>
		/// Finalize passes this cookie to Unadvise; the constructor starts it at 0.
		/// </summary>
		public int m_dwCookie;
		public _ITerminalEmulationEvents_OnStatusMessageEventHandler m_OnStatusMessageDelegate;
		public _ITerminalEmulationEvents_OnUnsolicitedDataEventHandler m_OnUnsolicitedDataDelegate;
		public _ITerminalEmulationEvents_OnResponseChangeEventHandler m_OnResponseChangeDelegate;

		internal _ITerminalEmulationEvents_SinkHelper()
		{
			m_dwCookie = 0;
		}

		public void OnStatusMessage(string Message)
		{
			// A callback that arrives while no delegate is set is dropped without error.
			if (m_OnStatusMessageDelegate != null)
				m_OnStatusMessageDelegate(Message);
		}

		public void OnUnsolicitedData(string Data)
		{
			if (m_OnUnsolicitedDataDelegate != null)
				m_OnUnsolicitedDataDelegate(Data);
		}

		public void OnResponseChange()
		{
			if (m_OnResponseChangeDelegate != null)
				m_OnResponseChangeDelegate();
		}
	}

	internal sealed partial class _ITerminalEmulationEvents_EventProvider
	{
		/// <summary>Unadvises every sink and releases the connection point (called by Dispose).</summary>
		public void Finalize()
		{
			// Locking on the provider itself keeps Finalize from running alongside other code that
			// locks it; the finally block always releases the lock, even after an exception.
			System.Threading.Monitor.Enter(this);
			// Any exception from Unadvise or the release is swallowed, and the fields are then
			// left as they were when it was thrown.
			try
			{
				// A successful run sets both fields to null, so a second call does nothing.
				if (m_ConnectionPoint != null)
				{
					foreach (_ITerminalEmulationEvents_SinkHelper aSink in m_aEventSinkHelpers)
						m_ConnectionPoint.Unadvise(aSink.m_dwCookie);
					if (Marshal.IsComObject(m_ConnectionPoint))
						Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
	}
}
