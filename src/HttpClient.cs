/*
 * Checks a version file at a URL against the running application's version, or downloads a file
 * and starts it, and reports the outcome as an integer; it also exposes a TcpClient's underlying
 * socket to outside code.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;

namespace BrideMex
{
    public class HttpClient
    {
        public HttpClient()
        {
        }

        /// <summary>
        /// art picks the mode: 0 compares the text at url/quell with Application.ProductVersion, 1
        /// saves url/quell to ziel and runs it. Any other value does nothing beyond ensuring the
        /// Updates folder exists.
        /// </summary>
        public int downloadHTTP(string url, string quell, string ziel, int art = 0)
        {
            // Stays -1 when versions match, after a successful art 1 run, or for another art; 0
            // means any step threw.
            int returnVal = -1;

            WebResponse response = null;
            StreamReader reader = null;
            string strResult = null;
            using (WebClient httpClient = new WebClient())
            {
                try
                {
                    if (!Directory.Exists(Application.StartupPath + "\\Updates"))
                    {
                        Directory.CreateDirectory(Application.StartupPath + "\\Updates");
                    }
                    if (art == 0)
                    {
                        response = WebRequest.Create(url + "/" + quell).GetResponse();
                        reader = new StreamReader(response.GetResponseStream());

                        strResult = reader.ReadToEnd();

                        if (Application.ProductVersion != strResult.Trim())
                        {
                            returnVal = 1;
                        }
                    }
                    if (art == 1)
                    {
                        httpClient.DownloadFile(url + "/" + quell, ziel);
                        Process.Start(ziel);
                    }
                }
                catch (Exception)
                {
                    returnVal = 0;
                }
                finally
                {
                    if (response != null)
                        response.Close();
                    if (reader != null)
                        reader.Close();
                }
            }
            return returnVal;
        }
    }

    public class CustomTcpClient : TcpClient
    {
        public CustomTcpClient()
        {
        }

        /// <summary>
        /// Client is protected in TcpClient; this makes it readable outside.
        /// </summary>
        public Socket Socket
        {
            get
            {
                return Client;
            }
        }
    }
}
