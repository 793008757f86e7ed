// STAND-IN for the reservation terminal host (a COM server that can't run here).
// It answers each entry from a folder of plain-text screen files, in the ResponseXML shape that
// MIRETOR.clsFP parses, and offers the terminal's events as the generated interop coclass does.
//
// Screen folder: environment variable TerminalScreens, else appSettings key TerminalScreens of the
// running exe's config, else "screens"; a relative path is taken from the application base
// directory. It is looked up at every entry.
// Screen file for an entry: the entry text with / \ : * ? " < > | and control characters replaced by
// '_', plus ".txt" (TKRETS/1 -> TKRETS_1.txt; names are compared mapped, so *HTE.txt and _HTE.txt
// both answer *HTE). An exact name wins, else the longest file name that the entry starts with.
// A line holding only ")" separates pages; MR answers the next page. The character '·' marks a
// fill-in field (sent as <TABSTOP/>). An entry without a file answers a one-line error screen.
// Every entry is appended to _entries.log in the folder.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

// UCOMIConnectionPoint/UCOMIConnectionPointContainer are obsolete, but they are what the event
// provider of this interop uses.
#pragma warning disable 618

namespace HostAccess
{
	[ClassInterface(ClassInterfaceType.None)]
	public class TerminalEmulationClass : _ITerminalEmulationEvents_Event, UCOMIConnectionPointContainer
	{
		// One terminal behind every instance, as with the real host: the screen shown and the pages
		// of the screen file it came from.
		private static readonly object s_Terminal = new object();
		private static string s_ResponseXML = "<SCREEN></SCREEN>";
		private static List<List<string>> s_Pages;
		private static int s_Page;

		private readonly TerminalEmulationConnectionPoint m_ConnectionPoint;
		private _ITerminalEmulationEvents_EventProvider m_EventProvider;

		public TerminalEmulationClass()
		{
			m_ConnectionPoint = new TerminalEmulationConnectionPoint(this);
		}

		public string ResponseXML
		{
			get { lock (s_Terminal) return s_ResponseXML; }
		}

		public void MakeEntry(string entry)
		{
			string text = EntryText(entry);
			string folder = ScreenFolder();
			lock (s_Terminal)
			{
				if (Directory.Exists(folder))
					File.AppendAllText(Path.Combine(folder, "_entries.log"), text.Replace('\r', ' ').Replace('\n', ' ') + Environment.NewLine);

				// MR scrolls while the current screen has pages left; otherwise it is an entry like any other.
				if (text == "MR" && s_Pages != null && s_Page + 1 < s_Pages.Count)
				{
					s_Page++;
				}
				else
				{
					s_Pages = ReadPages(folder, text);
					s_Page = 0;
				}
				s_ResponseXML = ScreenXML(s_Pages[s_Page], s_Page + 1 < s_Pages.Count);
			}
			m_ConnectionPoint.RaiseResponseChange();
		}

		/// <summary>Ends this client's session: its event sinks are unadvised. The terminal keeps its screen.</summary>
		public void Close()
		{
			if (m_EventProvider != null)
			{
				m_EventProvider.Dispose();
				m_EventProvider = null;
			}
		}

		/// <summary>The FORMAT content of the entry, XML-unescaped.</summary>
		private static string EntryText(string entry)
		{
			if (entry.StartsWith("<FORMAT>") && entry.EndsWith("</FORMAT>"))
				entry = entry.Substring(8, entry.Length - 17);
			return entry.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
		}

		private static string ScreenFolder()
		{
			string folder = Environment.GetEnvironmentVariable("TerminalScreens");
			if (string.IsNullOrEmpty(folder))
				folder = ConfigurationManager.AppSettings["TerminalScreens"];
			if (string.IsNullOrEmpty(folder))
				folder = "screens";
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
		}

		/// <summary>The pages of the entry's screen file, or the one-page error screen.</summary>
		private static List<List<string>> ReadPages(string folder, string entry)
		{
			// File names are compared in their mapped form, so a "*" in a name may be written as "*"
			// or "_".
			string key = FileKey(entry);
			string file = null;
			int longest = -1;
			if (Directory.Exists(folder))
			{
				foreach (string candidate in Directory.GetFiles(folder, "*.txt"))
				{
					if (Path.GetExtension(candidate) != ".txt")
						continue;
					string stem = FileKey(Path.GetFileNameWithoutExtension(candidate));
					if (stem == key)
					{
						file = candidate;
						break;
					}
					if (stem.Length > longest && key.StartsWith(stem, StringComparison.Ordinal))
					{
						file = candidate;
						longest = stem.Length;
					}
				}
			}

			List<List<string>> pages = new List<List<string>>();
			pages.Add(new List<string>());
			if (file == null)
			{
				pages[0].Add("NO SCREEN FOR ENTRY " + entry);
				return pages;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.Trim() == ")")
					pages.Add(new List<string>());
				else
					pages[pages.Count - 1].Add(line);
			}
			return pages;
		}

		/// <summary>The entry as a file name: / \ : * ? " &lt; &gt; | and control characters become '_'.</summary>
		private static string FileKey(string text)
		{
			StringBuilder name = new StringBuilder(text);
			for (int i = 0; i < name.Length; i++)
				if ("/\\:*?\"<>|".IndexOf(name[i]) >= 0 || char.IsControl(name[i]))
					name[i] = '_';
			return name.ToString();
		}

		/// <summary>
		/// One page as the host sends it: a LINE per text line (text in CDATA, each '·' a TABSTOP
		/// between the chunks), a ")" line with SOM when more pages follow, and an empty line with SOM
		/// at the end of the screen.
		/// </summary>
		private static string ScreenXML(List<string> page, bool more)
		{
			StringBuilder xml = new StringBuilder("<SCREEN>");
			foreach (string line in page)
			{
				xml.Append("<LINE>");
				string[] chunks = line.Split('·');
				for (int i = 0; i < chunks.Length; i++)
				{
					if (i > 0)
						xml.Append("<TABSTOP/>");
					// An empty line still gets its (empty) CDATA: clsFP reads FirstChild of every LINE.
					if (chunks[i] != "" || chunks.Length == 1)
						xml.Append("<![CDATA[").Append(chunks[i].Replace("]]>", "]]]]><![CDATA[>")).Append("]]>");
				}
				xml.Append("</LINE>");
			}
			if (more)
				xml.Append("<LINE><![CDATA[)]]><SOM/></LINE>");
			xml.Append("<LINE><SOM/></LINE></SCREEN>");
			return xml.ToString();
		}

		// The events, through the provider as in a generated interop coclass.
		private _ITerminalEmulationEvents_EventProvider EventProvider
		{
			get
			{
				if (m_EventProvider == null)
					m_EventProvider = new _ITerminalEmulationEvents_EventProvider(this);
				return m_EventProvider;
			}
		}

		public void add_OnStatusMessage(_ITerminalEmulationEvents_OnStatusMessageEventHandler Value) { EventProvider.add_OnStatusMessage(Value); }
		public void remove_OnStatusMessage(_ITerminalEmulationEvents_OnStatusMessageEventHandler Value) { EventProvider.remove_OnStatusMessage(Value); }
		public void add_OnUnsolicitedData(_ITerminalEmulationEvents_OnUnsolicitedDataEventHandler Value) { EventProvider.add_OnUnsolicitedData(Value); }
		public void remove_OnUnsolicitedData(_ITerminalEmulationEvents_OnUnsolicitedDataEventHandler Value) { EventProvider.remove_OnUnsolicitedData(Value); }
		public void add_OnResponseChange(_ITerminalEmulationEvents_OnResponseChangeEventHandler Value) { EventProvider.add_OnResponseChange(Value); }
		public void remove_OnResponseChange(_ITerminalEmulationEvents_OnResponseChangeEventHandler Value) { EventProvider.remove_OnResponseChange(Value); }

		// The connection-point container the provider looks the events up in.
		public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
		{
			if (riid != typeof(_ITerminalEmulationEvents).GUID)
				throw new COMException("No connection point for " + riid, TerminalEmulationConnectionPoint.CONNECT_E_NOCONNECTION);
			ppCP = m_ConnectionPoint;
		}

		public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>The terminal's connection point for _ITerminalEmulationEvents sinks.</summary>
	internal sealed class TerminalEmulationConnectionPoint : UCOMIConnectionPoint
	{
		internal const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
		internal const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);

		private readonly UCOMIConnectionPointContainer m_Container;
		private readonly Dictionary<int, _ITerminalEmulationEvents> m_Sinks = new Dictionary<int, _ITerminalEmulationEvents>();
		private int m_LastCookie;

		internal TerminalEmulationConnectionPoint(UCOMIConnectionPointContainer container)
		{
			m_Container = container;
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			pIID = typeof(_ITerminalEmulationEvents).GUID;
		}

		public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
		{
			ppCPC = m_Container;
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			_ITerminalEmulationEvents sink = pUnkSink as _ITerminalEmulationEvents;
			if (sink == null)
				throw new COMException("The sink does not implement _ITerminalEmulationEvents.", CONNECT_E_CANNOTCONNECT);
			lock (m_Sinks)
			{
				pdwCookie = ++m_LastCookie;
				m_Sinks.Add(pdwCookie, sink);
			}
		}

		public void Unadvise(int dwCookie)
		{
			lock (m_Sinks)
			{
				if (!m_Sinks.Remove(dwCookie))
					throw new COMException("No connection for cookie " + dwCookie, CONNECT_E_NOCONNECTION);
			}
		}

		public void EnumConnections(out UCOMIEnumConnections ppEnum)
		{
			throw new NotImplementedException();
		}

		internal void RaiseResponseChange()
		{
			List<_ITerminalEmulationEvents> sinks;
			lock (m_Sinks)
				sinks = new List<_ITerminalEmulationEvents>(m_Sinks.Values);
			foreach (_ITerminalEmulationEvents sink in sinks)
				sink.OnResponseChange();
		}
	}
}
