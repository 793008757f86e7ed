/*
 * Runs a one-shot update on a background thread while the form shows status text and a progress
 * bar. The worker first creates a dated temp folder under the application's updates folder and
 * reads its settings from the command line into fields. It then ends the named process, downloads
 * the zip into the temp folder, extracts it there and copies the extracted files into the
 * destination folder. Last, it deletes the temp folder and starts the optional follow-up program.
 * Each helper method logs its exception and rethrows, so the first failure ends the chain in
 * backgroundWorker, and SetLabel and Bytesdownloaded route UI updates onto the form's thread.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using Configuration;
using Ionic.Zip;
using System.IO;
using System.Globalization;
using System.Threading;
using MIRETOR;

namespace AppUpdate
{
    public partial class frmAppUpdate : Form
    {
        /// <summary>
        /// Signature used to re-enter SetLabel on the label's own thread.
        /// </summary>
        private delegate void SetLabelCallback(Label label,string text);

        /// <summary>
        /// Set by preDownload and used by the download, extraction, copy and cleanup steps, so it
        /// must be filled before any of them run.
        /// </summary>
        string   tempDownloadFolder = "";
        /// <summary>
        /// These settings stay empty until getDetailsfromCommandLine fills them; an empty
        /// postProcessFile means no program is started at the end.
        /// </summary>
        string processToEnd = "";
        string downloadFile = "";
        string URL = "";
        string destinationFolder = "";
        /// <summary>
        /// Ends in a backslash, so preDownload appends the dated subfolder name directly.
        /// </summary>
        string updateFolder = AppDomain.CurrentDomain.BaseDirectory + "\\updates\\";
        string postProcessFile = "";

        AppLog appLog = null;

        public frmAppUpdate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called from the worker thread, it re-invokes itself synchronously on the label's thread,
        /// so the worker waits until the text is shown; Refresh repaints at once instead of waiting
        /// for the message loop.
        /// </summary>
        public void SetLabel(Label label, string text)
        {
            if (label.InvokeRequired)
            {
                SetLabelCallback d = new SetLabelCallback(SetLabel);
                label.Invoke(d, new object[] { label, text });
            }
            else
            {
                label.Text = text;
                label.Refresh();
                this.Invalidate();
            }
        }       

        /// <summary>
        /// Only starts the worker; failures inside the update steps are handled in
        /// backgroundWorker, not here.
        /// </summary>
        private void  frmAppUpdate_Load(object sender, EventArgs e)
        {
            try
            {
                this.Hide();

                appLog = AppLog.CreateInstance();
                
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork -= new DoWorkEventHandler(backgroundWorker);
                worker.DoWork += new DoWorkEventHandler(backgroundWorker);
                worker.WorkerSupportsCancellation = true;
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                appLog.Log(ex.Message);
                MessageBox.Show(ex.Message, "AppUpdate", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The steps run strictly in order on the worker thread, and any exception skips all later
        /// steps, including ClearFolder.
        /// </summary>
        private void backgroundWorker(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
           try
           {
               appLog.Log("backgroundWorker Started");

               // Must come first because it sets tempDownloadFolder and the command-line fields
               // that every later step reads.
               preDownload();

               SetLabel(line1, "Stopping " + processToEnd);
               
               Thread.Sleep(1000);
               Process[] procs;
               // Compares against ProcessName, which has no file extension, and kills every
               // running match; errors here are only logged, so the update goes on.
               try
               {
                   procs = Process.GetProcesses();               
                   foreach (Process p in procs)
                   {
                       if (p.ProcessName == processToEnd)
                       {
                           p.Kill();                       
                       }
                   }
               }
               catch (Exception ex)
               {
                   appLog.Log(ex.Message.ToString());
               }

               // Progress reports arrive through Bytesdownloaded, and the zip is later read from
               // tempDownloadFolder + downloadFile.
               webdata.bytesDownloaded += new BytesDownloadedEventHandler(Bytesdownloaded);
               webdata.downloadFromWeb(URL, downloadFile, tempDownloadFolder);

               SetLabel(line1, "Unzipping downloaded zip file...");
               
               Thread.Sleep(1000);
               unZipfile(tempDownloadFolder + downloadFile, tempDownloadFolder);

               SetLabel(line1, "Moving downloaded files...");

               Thread.Sleep(1000);
               moveDownloadedFiles();

               SetLabel(line1, "Clearing folder...");

               Thread.Sleep(1000);
               ClearFolder();

               SetLabel(line1, "Restarting application...");

               if (postProcessFile != "")
                   postDownload();

               appLog.Log("backgroundWorker Completed");

               // Close has to run on the form's thread, not the worker's.
               this.Invoke((MethodInvoker)delegate{
                   this.Close();
               });
           }
           catch (Exception ex)
           {

               // The message box shows before Application.Exit, so the user sees the error before
               // the application shuts down.
               appLog.Log(ex.Message.ToString());

               MessageBox.Show(ex.Message, "AppUpdate", MessageBoxButtons.OK, MessageBoxIcon.Error);

               Application.Exit();
           }
        }


        /// <summary>
        /// Arguments are joined with no separator and then split on '|', so keys and values
        /// alternate after the first piece. For example, "app.exe" and "|URL|u|downloadFile|f.zip"
        /// join to "app.exe|URL|u|downloadFile|f.zip". That splits into app.exe, URL, u,
        /// downloadFile, f.zip, which sets URL to u and downloadFile to f.zip.
        /// </summary>
        private void getDetailsfromCommandLine()
        {
            try
            {
                appLog.Log("getDetailsfromCommandLine Started");
                string s = "";
                string[] args = System.Environment.GetCommandLineArgs();
              
                foreach (String x in args)
                {
                    s = s + x;
                }

                String[] array = s.Split('|');

                // Starts at 1 to skip the executable path, and the extra i++ below steps over each
                // value, so only key positions are tested.
                for (int i = 1; i < array.GetLength(0); i++)
                {
                    if (array[i] == "downloadFile")
                        downloadFile = array[i + 1];

                    if (array[i] == "URL")
                        URL = array[i + 1];

                    if (array[i] == "destinationFolder")
                        destinationFolder = array[i + 1];

                    if (array[i] == "processToEnd")
                        processToEnd = array[i + 1];

                    if (array[i] == "postProcess")
                        postProcessFile = array[i + 1];

                    i++;
                }

                // Joining the arguments drops the spaces between them, so an unquoted Program
                // Files path arrives as ProgramFiles; these replacements turn ProgramFiles(x86)
                // into Program Files (x86).
                destinationFolder = destinationFolder.Replace("ProgramFiles", "Program Files");
                destinationFolder = destinationFolder.Replace("Program Files(x86)", "Program Files (x86)");

                postProcessFile = postProcessFile.Replace("ProgramFiles", "Program Files");
                postProcessFile = postProcessFile.Replace("Program Files(x86)", "Program Files (x86)");
            
                appLog.Log("GetDetailsfromCommandLine Completed");

                // With no URL there is nothing to download, so the user is told and
                // Application.Exit is called.
                if (URL.Length == 0)
                {
                    MessageBox.Show("This application needs to be invoked by some other application ", "AppUpdate", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                appLog.Log(ex.Message.ToString());
                throw;
            }
        }


        /// <summary>
        /// Extracts next to the zip inside the temp folder; moveDownloadedFiles later skips the zip
        /// by name.
        /// </summary>
        private void unZipfile(string file, string unZipTo)
        {
            try
            {
                appLog.Log("unZip Started");

                using (ZipFile zip1 = ZipFile.Read(file))
                {
                    zip1.ExtractAll(unZipTo);
                }

                appLog.Log("unZip Completed");
            }
            catch (Exception ex)
            {
                appLog.Log(ex.Message.ToString());
                throw;
            }
        }

        private void preDownload()
        {
            try
            {
                appLog.Log("PreDownload Started");

                if (!Directory.Exists(updateFolder))
                    Directory.CreateDirectory(updateFolder);

                // One folder per day, such as updates\20240131\ for that date; an existing folder
                // from an earlier run that day is deleted, so each run starts empty.
                tempDownloadFolder = updateFolder + DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "\\";

                if (Directory.Exists(tempDownloadFolder))
                {
                    Directory.Delete(tempDownloadFolder,true);
                }

                Directory.CreateDirectory(tempDownloadFolder);

                getDetailsfromCommandLine();

                appLog.Log("PreDownload Completed");
            }
            catch (Exception ex)
            {
                appLog.Log(ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Starts the follow-up program given by postProcess; the form closes only after this
        /// returns.
        /// </summary>
        private void postDownload()
        {
            try
            {
                ProcessStartInfo pInfo = new ProcessStartInfo();
                pInfo.FileName = postProcessFile;

                Process.Start(pInfo);
            }
            catch (Exception ex)
            {
                appLog.Log(ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Deletes the temp folder with the zip and all extracted files, and does nothing if the
        /// folder is already gone.
        /// </summary>
        private void ClearFolder()
        {
            try
            {
                appLog.Log("ClearFolder Started");

                if (Directory.Exists(tempDownloadFolder))
                {
                    Directory.Delete(tempDownloadFolder, true);
                }       

                appLog.Log("ClearFolder Completed");
            }
            catch (Exception ex)
            {
                appLog.Log(ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Copies rather than moves, overwriting existing files. Files from subfolders are
        /// flattened into destinationFolder by file name alone, so same-named files from different
        /// subfolders overwrite each other.
        /// </summary>
        private void moveDownloadedFiles()
        {
            try
            {
                appLog.Log("moveDownloadedFiles Started");

                DirectoryInfo tempFolder = new DirectoryInfo(tempDownloadFolder);
                DirectoryInfo[] tempFolders = tempFolder.GetDirectories();
                
                if (tempFolders.Length > 0)
                {
                    foreach (DirectoryInfo dir in tempFolders)
                    {
                        FileInfo[] tempFiles = dir.GetFiles("*", SearchOption.AllDirectories);

                        foreach (FileInfo file in tempFiles)
                        {
                            string tempPath = Path.Combine(destinationFolder, file.Name);

                            if (file.Name != downloadFile)
                            {
                                File.Copy(file.FullName, tempPath, true);
                            }
                        }
                    }
                }

                {
                    // Top-level files of the temp folder are copied as well, except the downloaded
                    // zip.
                    FileInfo[] tempFiles = tempFolder.GetFiles();

                    foreach (FileInfo file in tempFiles)
                    {

                        string tempPath = Path.Combine(destinationFolder, file.Name);

                        if (file.Name != downloadFile)
                        {
                            File.Copy(tempDownloadFolder + file.Name, tempPath, true);
                        }
                    }
                }

                appLog.Log("moveDownloadedFiles Completed");
            }
            catch (Exception ex)
            {
                appLog.Log(ex.Message.ToString());
                throw;
            }
                              
        }

        /// <summary>
        /// Treats e.downloaded as the size of one chunk and adds it to the bar. A chunk that would
        /// push past e.total leaves the value as it is and shows "Download complete." For example,
        /// with total 1000 and value 900, a chunk of 200 gives 1100, which is over the maximum.
        /// </summary>
        private void Bytesdownloaded(ByteArgs e)
        {                      
            try
            {
                this.Invoke((MethodInvoker)delegate{
                       progressBar1.Maximum = e.total;

                       if (progressBar1.Value + e.downloaded <= progressBar1.Maximum)
                       {
                           progressBar1.Value += e.downloaded;
                           SetLabel(line1, "Downloading Update...");
                       }
                       else
                       {
                           SetLabel(line1, "Download complete.");
                       }

                       progressBar1.Refresh();
                       this.Invalidate();
                   });
            }
            catch (Exception ex)
            {
                appLog.Log(ex.Message.ToString());
                throw;
            }
        }
    }
}
