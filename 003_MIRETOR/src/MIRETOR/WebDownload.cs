/*
 * Downloads one file over a web request into memory, then writes it to disk, raising a static
 * progress event as it goes. One ByteArgs instance is reused for every event in a call, so a
 * handler that keeps the object sees its values change.
 */
using System;


namespace MIRETOR
{
    public class ByteArgs : EventArgs
    {
        private int _downloaded;
        private int _total;
        public int downloaded
        {
            get { return _downloaded; }
            set { _downloaded = value; }
        }
        public int total
        {
            get { return _total; }
            set { _total = value; }
        }
    }


    class webdata
    {
        /// <summary>
        /// Because the event is static, a handler attached once receives progress from every
        /// download in the process.
        /// </summary>
        public static event BytesDownloadedEventHandler bytesDownloaded;

        public static bool downloadFromWeb(string URL, string file, string targetFolder)
        {
            try
            {
                byte[] b = new byte[0];// this is the buffer into which we read the bytes from the WebRequest
                // URL is joined to file, and later targetFolder to file, with no separator added,
                // so URL and targetFolder must already end in one.
                System.Net.WebRequest req = System.Net.WebRequest.Create(URL + file);// Create a Web Request using the URL.
                System.Net.WebResponse response = req.GetResponse();
                System.IO.Stream st = response.GetResponseStream();
                byte[] buffer = new byte[1024];
                // ContentLength is -1 when the server sends no length, and that -1 is then
                // reported as total.
                int total = (int)response.ContentLength;
                ByteArgs bArg = new ByteArgs();
                bArg.downloaded = 0;
                bArg.total = total;
                if (bytesDownloaded != null) bytesDownloaded(bArg);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                while (true)
                {
                    int bytesRead = st.Read(buffer, 0, buffer.Length);
                    if (bytesRead == 0)
                    {
                        bArg.downloaded = total;
                        bArg.total = total;
                        if (bytesDownloaded != null) bytesDownloaded(bArg);
                        break;
                    }
                    else
                    {
                        ms.Write(buffer, 0, bytesRead);
                        // downloaded holds this chunk's size, at most 1024, not a running sum.
                        // Only the final event reports the whole total.
                        bArg.downloaded = bytesRead;
                        bArg.total = total;
                        if (bytesDownloaded != null) bytesDownloaded(bArg);
                    }
                }
                b = ms.ToArray();
                st.Close();
                ms.Close();
                // FileMode.Create overwrites any existing file with the same name.
                System.IO.FileStream sw = new System.IO.FileStream(targetFolder + file, System.IO.FileMode.Create);
                sw.Write(b, 0, b.Length);
                sw.Close();
                return true;
            }
            catch
            {
                // Any failure, from the request through to the file write, is reported only as
                // false.
                return false;
            }
        }
    }
}
