/*
 * Starts the program. With a command-line argument it reads ticket and booking parameters from it,
 * runs the licence check and opens the reissue or refund screen; with none it opens the options
 * screen. In both cases a named mutex, held in a static field so it lives as long as the process,
 * lets only one instance run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using MIRETOR;

namespace MIRETOR
{
    static class Program
    {
        static System.Threading.Mutex mutex = null;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Fixes en-GB formatting on the UI thread, so dates and numbers are parsed and printed
            // the same way whatever the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            // Service calls wait on the window thread, and Mono's HttpWebRequest hands their reply
            // on through that thread's synchronization context: the one WinForms installs would
            // hold the reply behind the waiting call until it timed out.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            string strAppName = clsCommon.GlbStrApp;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool created;    
            
            string TicketNo = string.Empty, PNR = string.Empty, Type = string.Empty,
                PTC = string.Empty, Client = string.Empty, pcc = string.Empty, TicketNoToBeIssued = string.Empty, 
                TCityCode = string.Empty, Cabin = string.Empty, strparam = string.Empty, BAairlinenumber = string.Empty;
            
            if (args.Length > 0)
            {
                // Only the first argument is read, and it is upper-cased whole, so values come out
                // upper case too: "ticketno=123&apptype=refund" gives TicketNo "123" and Type
                // "REFUND".
                strparam = args[0].ToUpper();
                string[] arParams = strparam.Split('&');
                string[] arVal;

                foreach (string strParam in arParams)
                {
                    arVal = strParam.Split('=');
                    // Keys are matched by Contains on the whole KEY=VALUE piece, tested in this
                    // order, so the first hit wins: "CLIENT=XPNR" lands in PNR. A matched piece
                    // without '=' has no arVal[1] and throws.
                    if (strParam.Contains("TICKETNO"))
                    { TicketNo = arVal[1]; }
                    else if (strParam.Contains("PNR"))
                    { PNR = arVal[1]; }
                    else if (strParam.Contains("APPTYPE"))
                    { Type = arVal[1]; }
                    else if (strParam.Contains("CLIENT"))
                    { Client = arVal[1]; }
                    else if (strParam.Contains("PCC"))
                    { pcc = arVal[1]; }
                    else if (strParam.Contains("PTC"))
                    { PTC = arVal[1]; }
                    else if (strParam.Contains("COMMISION"))
                    { TicketNoToBeIssued = arVal[1]; }
                    else if (strParam.Contains("TCITY"))
                    { TCityCode = arVal[1]; }
                    else if (strParam.Contains("CABIN"))
                    { Cabin = arVal[1]; }
                    else if (strParam.Contains("BANUMBER"))
                    { BAairlinenumber = arVal[1]; }
                }



                string strOfficeID = (clsCommon.IntializeApplication(Client));

                // The licence check shows its own message before returning this marker, so the
                // program simply ends here.
                if (strOfficeID == "ValidationFailed")
                {
                    return;
                }

                // The instance check comes after the licence check, so a second launch still goes
                // through validation and its dialogs before leaving quietly.
                mutex = new System.Threading.Mutex(true, strAppName, out created);
                if (!created)    //If Already An Instance Exist
                {
                    return;         // Exit from the Application
                }

                // An APPTYPE other than REISSUE or REFUND opens no screen, and Main returns.
                if (Type == "REISSUE")
                {
                    Application.Run(new global::ReIssue.frmReissue(TicketNo, PNR, pcc, Client, TicketNoToBeIssued, TCityCode, Cabin, BAairlinenumber));
                }
                else if (Type == "REFUND")
                {
                    Application.Run(new global::Refund.frmRefund(TicketNo, pcc, PTC, Client));
                }

            }
            else
            {
                mutex = new System.Threading.Mutex(true, strAppName, out created);
                if (!created)    //If Already An Instance Exist
                {
                    return;         // Exit from the Application
                }

                Application.Run(new frmOptions());
            }


        }
    }
}
