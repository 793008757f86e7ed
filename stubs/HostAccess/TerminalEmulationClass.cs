// STAND-IN for the reservation terminal host (a COM server that can't run here).
// Placeholder: the members the program calls; the HostAccess issue fills in the screens.
namespace HostAccess
{
	public class TerminalEmulationClass
	{
		public void MakeEntry(string entry) { }
		public string ResponseXML { get { return "<SCREEN></SCREEN>"; } }
		public void Close() { }
	}
}
