/*
 * GetPCC sends the QCA entry through a HostAccess terminal emulation object, loads the XML
 * response and cuts a code from the first LINE element's text; SmartPoint is empty.
 */
using System;
using System.Xml;
using MIRETOR.Entity;

using HostAccess;
using System.Windows.Forms;



namespace MIRETOR.GD
{
    class SmartPoint
    {
    }
    class TerminalEmulation
    {
        #region GetPCC

        internal string GetPCC()
        {
            HostAccess.TerminalEmulationClass tec = new HostAccess.TerminalEmulationClass();
            XmlDocument xmldoc = new XmlDocument();
            XmlNodeList xmlnodelist;
            String PCCCode = "";
            try
            {

                tec.MakeEntry("<FORMAT>QCA</FORMAT>");
                xmldoc.LoadXml(tec.ResponseXML);
                xmlnodelist = xmldoc.GetElementsByTagName("LINE");

                // If there is no LINE element this throws, and the catch returns an empty string.
                PCCCode = xmlnodelist[0].FirstChild.InnerText.Trim();


                if (PCCCode == "SIGN IN")
                {
                }
                else if (PCCCode.Length > 0)
                {
                    // Keeps the characters from index 6 up to the first space at or after index 7,
                    // so "ABCDEFXYZ Q" gives "XYZ"; if there is no such space, Substring throws
                    // and the catch returns the whole trimmed line.
                    PCCCode = PCCCode.Substring(6, PCCCode.IndexOf(" ", 7) - 6).Trim();
                }

                return PCCCode;
            }
            catch (Exception err)
            {
                return PCCCode;
            }
            finally
            {
                tec = null;
                xmldoc = null;
            }
        }
        #endregion
    }
}
