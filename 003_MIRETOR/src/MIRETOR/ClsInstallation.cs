/*
 * Runs Windows Installer (msiexec) hidden and silent, either to install an MSI package or to
 * remove a product by its product code, and writes a verbose log beside the package. Each method
 * blocks the calling thread until msiexec exits, and calls Application.DoEvents just before
 * starting it and just after the wait.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace MIRETOR
{
    class clsInstallation
    {
        void RunEachSetUp(string strEXEName, string strAppName, string verInfo)
        {
            try
            {
                string strsystemDrive = Environment.GetEnvironmentVariable("SystemDrive");
                Application.DoEvents();
                // The package path given here only seeds FileName. It is replaced by msiexec's
                // path below, and the package goes into the arguments instead.
                ProcessStartInfo pri = new ProcessStartInfo(strEXEName);
                pri.RedirectStandardOutput = true;
                pri.WindowStyle = ProcessWindowStyle.Hidden;
                pri.UseShellExecute = false;
                // msiexec is looked for under WINDOWS and then under WINNT. If neither exists, the
                // method returns without installing or reporting anything.
                if (System.IO.Directory.Exists(strsystemDrive + "/WINDOWS/system32"))
                {
                    pri.FileName = strsystemDrive + "\\WINDOWS\\system32\\msiexec.exe";
                }
                else if (System.IO.Directory.Exists(strsystemDrive + "/WINNT/system32"))
                {
                    pri.FileName = strsystemDrive + "\\WINNT\\system32\\msiexec.exe";
                }
                else
                {
                    return;
                }
                // /QN runs with no UI and /L* logs everything. For D:\pkg\a.msi this gives /I
                // "D:\pkg\a.msi" /QN /L* "D:\pkg\a.msi.LOG" ROOTDRIVE=C:\.
                pri.Arguments = "/I \"" + strEXEName + "\" /QN /L* \"" + strEXEName + ".LOG\" ROOTDRIVE=C:\\";
                Process p = Process.Start(pri);
                StreamReader strm = p.StandardOutput;
                p.WaitForExit();
                Application.DoEvents();
                if (p.HasExited)
                {
                    p.Dispose();
                }

            }
            catch
            {
                throw;
            }
        }

        void UnInstall(string strEXEName, string strProductCode, string strAppName, string verInfo)
        {
            try
            {
                string strsystemDrive = Environment.GetEnvironmentVariable("SystemDrive");
                Application.DoEvents();
                //Start a new process to run the MSI.
                ProcessStartInfo pri = new ProcessStartInfo();
                pri.RedirectStandardOutput = true;
                pri.WindowStyle = ProcessWindowStyle.Hidden;
                pri.UseShellExecute = false;
                pri.FileName = strsystemDrive + "\\WINDOWS\\system32\\msiexec.exe";
                // Removal is by product code, not by package path. Any failure, including msiexec
                // missing at this fixed WINDOWS path, ends in the empty catch and is not reported.
                pri.Arguments = "/X \"" + strProductCode + "\" /QN /L* \"" + strEXEName + "_UnInstall.LOG\"";
                Process p = Process.Start(pri);
                StreamReader strm = p.StandardOutput;
                p.WaitForExit();
                Application.DoEvents();

            }
            catch
            {
            }

        }

    }
}
