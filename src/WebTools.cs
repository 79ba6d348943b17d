/*
 * Network helpers built on the platform's HTTP, web request and ping classes, plus AngleSharp for
 * parsing HTML. Two methods fetch a current-build text file from update addresses held in
 * application settings: one over HTTP asynchronously, one through WebClient with a network
 * credential. Others trace the route to a host by raising the ping TTL, check whether a host
 * answers a ping, fetch a page and strip its tags, and download files. Most catch failures, log
 * them through SimpleLogger.SimpleLog.Log and return a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using AngleSharp;
using AngleSharp.Dom;


namespace Realtime.Common.Toolkit
{
    public class WebTools
    {
        /// <summary>
        /// The fallback message is returned unchanged if the setting is not a valid absolute URI
        /// (new Uri throws inside the try), if the request fails, or if the status is not success,
        /// because GetStringAsync throws on a non-success status.
        /// </summary>
        public static async Task<string> GetLastUpdateAsync()
        {
            string lstrReturn = "Unable to contact Realtime server";
            string strWebAddress = Properties.Settings.Default.UpdateWebAddress;

            try
            {
                using (HttpClient hc = new HttpClient())
                {
                    Uri lURI = new Uri(strWebAddress + "/current_build/CurrentBuild.txt");

                    lstrReturn = await hc.GetStringAsync(lURI);
                }
            }
            catch (Exception exc)
            {
                SimpleLogger.SimpleLog.Log(exc, true);
            }

            return lstrReturn;
        }

        /// <summary>
        /// Reads the build file from the configured FTP address with a network credential and
        /// decodes the bytes as UTF-8. A failed download returns an empty string; only WebException
        /// is caught, so other exceptions propagate after finally disposes the client.
        /// </summary>
        public static string GetLastUpdate()
        {

            string lstrReturn = string.Empty;
            WebClient lClient = new WebClient();

            string strFullURL = Properties.Settings.Default.UpdateFtpAddress + "/CurrentBuild.txt";
            lClient.Credentials = new NetworkCredential("updates@vendor.example", StringTools.GetSomeSuch());

            try
            {
                byte[] lData = lClient.DownloadData(strFullURL);
                lstrReturn = Encoding.UTF8.GetString(lData);
            }
            catch (WebException exc)
            {
                SimpleLogger.SimpleLog.Log(exc, true);
            }
            finally
            {
                lClient.Dispose();
            }

            return lstrReturn;
        }

        /// <summary>
        /// Lazy iterator: each ping is sent only when the caller asks for the next address. TTL
        /// rises from 1 to 30. A TtlExpired reply yields the router that dropped the packet, a
        /// timeout yields nothing for that hop, success yields the destination and stops, and any
        /// other status stops. A host three hops away whose hops all answer yields two routers,
        /// then the destination.
        /// </summary>
        public static IEnumerable<IPAddress> GetTraceRoute(string hostname)
        {
            // following are similar to the defaults in the "traceroute" unix command.
            const int timeout = 10000;
            const int maxTTL = 30;
            const int bufferSize = 32;

            // The same random 32-byte payload is sent for every hop.
            var buffer = new byte[bufferSize];
            new Random().NextBytes(buffer);

            using (var pinger = new Ping())
            for (int ttl = 1; ttl <= maxTTL; ttl++)
            {
                // The second argument sets don't-fragment; the TTL is what makes each intermediate
                // hop report back.
                PingOptions options = new PingOptions(ttl, true);
                PingReply reply = pinger.Send(hostname, timeout, buffer, options);

                if (reply.Status == IPStatus.Success)
                {
                    yield return reply.Address;
                    break;
                }
                else if (reply.Status == IPStatus.TtlExpired)
                {
                    yield return reply.Address;
                    //continue to next iteration;
                }
                else if (reply.Status == IPStatus.TimedOut)
                {
                    //continue to next iteration
                }
                else
                {
                    //failure, exit and return
                    break;
                }
            }
        }

        /// <summary>
        /// Sends one ping with a ten-second timeout and returns true only on Success, with a
        /// readable status in pstrMsg. A failure to send, such as an unresolvable name, is logged
        /// and reported as no connection.
        /// </summary>
        public static bool CheckConnectionPing(string pstrURL, out string pstrMsg)
        {
            string lstrReturn = "No Network/Internet connection available";
            bool lblnReturn = false;

            try
            {
                Ping myPing = new Ping();

                PingReply reply = myPing.Send(pstrURL, 10000);
                if (reply.Status == IPStatus.Success)
                {
                    lstrReturn = pstrURL + " Server is available";
                    lblnReturn = true;
                }
                else
                {
                    lstrReturn = pstrURL + " Server is not responding";
                }
            }
            catch (Exception exc)
            {
                lstrReturn = "No Network/Internet connection available";
                SimpleLogger.SimpleLog.Log(exc, true);
            }


            pstrMsg = lstrReturn;
            return lblnReturn;
        }

        /// <summary>
        /// Quick check with a 500 ms timeout and no exception handling, so a name that cannot be
        /// resolved throws to the caller.
        /// </summary>
        public static bool CheckConnectionPing(string pstrURL)
        {
            Ping myPing = new Ping();

            PingReply reply = myPing.Send(pstrURL, 500);
            if (reply.Status == IPStatus.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A failure here and one inside RemoveHtml both end in an empty string, so an empty result
        /// does not tell a failure from an empty page.
        /// </summary>
        public static string GetWebResponse(string pstrRequestURL)
        {
            WebResponse objResponse;
            StringBuilder strLines = new StringBuilder("");
            string strReturn = string.Empty;

            try
            {
                objResponse = WebRequest.Create(pstrRequestURL).GetResponse();
                strLines.Append(RemoveHtml(objResponse));
                objResponse.Close();
                strReturn = strLines.ToString();
            }
            catch (Exception exc)
            {
                SimpleLogger.SimpleLog.Log(exc, true);
            }

            return strReturn;
        }

        /// <summary>
        /// Reads the whole stream as UTF-8 unless a byte-order mark says otherwise, then removes
        /// every run from &lt; to the next &gt;. Script and style contents and entities stay:
        /// "&lt;p&gt;a &amp;amp; b&lt;/p&gt;" becomes "a &amp;amp; b".
        /// </summary>
        public static string RemoveHtml(WebResponse pobjWebResponse)
        {
            Stream strmRespGet;
            string strReturn = string.Empty;

            try
            {
                strmRespGet = pobjWebResponse.GetResponseStream();
                using (StreamReader sr = new StreamReader(strmRespGet))
                {
                    strReturn = Regex.Replace(sr.ReadToEnd(), "<[^>]*>", "");  //Remove html
                }
                strmRespGet.Close();
            }
            catch (Exception exc)
            {
                SimpleLogger.SimpleLog.Log(exc, true);
            }

            return strReturn;
        }

        /// <summary>
        /// Instance method, unlike the rest of the class, so it needs a WebTools object. It
        /// downloads synchronously to the given path and logs failures without reporting them to
        /// the caller.
        /// </summary>
        public void DownloadFile(string pstrURL, string pstrSaveAs)
        {
            try
            {
                WebClient webClient = new WebClient();
                webClient.DownloadFile(pstrURL, pstrSaveAs);
            }
            catch (Exception exc)
            {
                SimpleLogger.SimpleLog.Log(exc, true);
            }
        }

        /// <summary>
        /// Blocks on .Result throughout. Each row of the page's first table after the header names
        /// a folder in cell 0 and a title in cell 1; every link in the row that answers with a
        /// success status is saved as "title.linktext", and existing files are kept.
        /// </summary>
        private static void DownloadBooks(string[] args)
        {
            string baseUrl = "https://blogs.msdn.microsoft.com/mssmallbiz/2017/07/11/largest-free-microsoft-ebook-giveaway-im-giving-away-millions-of-free-microsoft-ebooks-again-including-windows-10-office-365-office-2016-power-bi-azure-windows-8-1-office-2013-sharepo/";
            string directory = @"E:\eBooks\Books";

            // Blocks until AngleSharp has loaded and parsed the page.
            var document = BrowsingContext.New(Configuration.Default.WithDefaultLoader()).OpenAsync(baseUrl).Result;

            //Skip first result
            foreach (var element in document.QuerySelectorAll("table").First().Children.First().Children.Skip(1))
            {
                // Invalid file name characters are removed by splitting on them and rejoining with
                // underscores, so "A/B" becomes "A_B".
                string categoryDirectory = string.Join("_", element.Children[0].TextContent.Split(Path.GetInvalidFileNameChars()));

                if (!Directory.Exists(Path.Combine(directory, categoryDirectory)))
                {
                    Directory.CreateDirectory(Path.Combine(directory, categoryDirectory));
                }

                foreach (var a in element.QuerySelectorAll("a"))
                {
                    try
                    {
                        string fileName = element.Children[1].TextContent + "." + a.TextContent;
                        fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));

                        using (var client = new HttpClient())
                        {
                            // The whole file is downloaded before the existence check. A failed
                            // status throws from EnsureSuccessStatusCode, and the catch logs it
                            // before moving on to the next link.
                            var data = client.GetAsync(a.Attributes["href"].Value).Result.EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync().Result;
                            if (!File.Exists(Path.Combine(directory, categoryDirectory, fileName)))
                            {
                                File.WriteAllBytes(Path.Combine(directory, categoryDirectory, fileName), data);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        SimpleLogger.SimpleLog.Log(exc, true);
                    }
                }
            }
        }
    }
}
