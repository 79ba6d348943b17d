/*
 * Tests the update and network helpers with xUnit against a local update server. The constructor
 * points the toolkit's web address, FTP address and FTP password settings at loopback before each
 * test. The expected build text comes from CurrentBuild.txt beside the test assembly. The HTTP
 * read, the FTP read and the download must each reproduce that text exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Realtime.Common.Toolkit;
using Realtime.Common.Toolkit.Properties;
using Xunit;

namespace Realtime.Common.Toolkit.Tests
{
    /// <summary>
    /// Runs against the stand-in update server, stubs/UpdateServer/serve.sh, on its default ports
    /// and password; each test points the toolkit's settings at it first.
    /// </summary>
    public class WebToolsTests
    {
        private readonly string mstrPublished = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(WebToolsTests).Assembly.Location), "CurrentBuild.txt"));

        public WebToolsTests()
        {
            // Settings.Default is shared, and some tests change these values. Resetting them in
            // the constructor stops one test's change from reaching the next.
            Settings.Default["UpdateWebAddress"] = "http://127.0.0.1:8765";
            Settings.Default["UpdateFtpAddress"] = "ftp://127.0.0.1:2121";
            Settings.Default["SomeSuch"] = "stand-in";
        }

        #region Last published build

        [Fact]
        public async Task GetLastUpdateAsync_ReadsServedBuild_OrUnableToContact()
        {
            Assert.Equal(mstrPublished, await WebTools.GetLastUpdateAsync());

            // On loopback port 9 the test expects no server. The async read must return the fixed
            // message instead of throwing.
            Settings.Default["UpdateWebAddress"] = "http://127.0.0.1:9";
            Assert.Equal("Unable to contact Realtime server", await WebTools.GetLastUpdateAsync());
        }

        [Fact]
        public void GetLastUpdate_ReadsServedBuildOverFtp_EmptyOnWrongPassword()
        {
            Assert.Equal(mstrPublished, WebTools.GetLastUpdate());

            // A wrong password makes the FTP read give empty text, not the async read's message.
            Settings.Default["SomeSuch"] = "wrong";
            Assert.Equal("", WebTools.GetLastUpdate());
        }

        #endregion
        #region Reachability and route

        [Fact]
        public void CheckConnectionPing_Loopback_AndUnresolvableName()
        {
            string lstrMsg;
            // Success puts the host into the message. A name under the reserved invalid domain
            // cannot resolve, and it gives the no-connection message rather than an exception.
            Assert.True(WebTools.CheckConnectionPing("127.0.0.1", out lstrMsg));
            Assert.Equal("127.0.0.1 Server is available", lstrMsg);

            Assert.False(WebTools.CheckConnectionPing("no-such-host.invalid", out lstrMsg));
            Assert.Equal("No Network/Internet connection available", lstrMsg);

            Assert.True(WebTools.CheckConnectionPing("127.0.0.1"));
        }

        [Fact]
        public void GetTraceRoute_Loopback_EndsAtLoopback()
        {
            // Only the last hop is checked: a route to loopback ends at the loopback address.
            Assert.Equal(IPAddress.Loopback, WebTools.GetTraceRoute("127.0.0.1").Last());
        }

        #endregion
        #region Page text and download

        [Fact]
        public void GetWebResponse_GivesTextWithoutTags_EmptyForMissingHost()
        {
            // The server's directory listing comes back with its markup stripped, so the file name
            // is there with no angle brackets. An unresolvable host gives empty text.
            string lstrText = WebTools.GetWebResponse(Settings.Default.UpdateWebAddress + "/current_build/");

            Assert.Contains("CurrentBuild.txt", lstrText);
            Assert.DoesNotContain("<", lstrText);
            Assert.Equal("", WebTools.GetWebResponse("http://no-such-host.invalid/"));
        }

        [Fact]
        public void DownloadFile_SavesServedFile()
        {
            // A GUID file name keeps runs from clashing, and finally removes the file even when
            // the assertion fails.
            string lstrSaveAs = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                new WebTools().DownloadFile(Settings.Default.UpdateWebAddress + "/current_build/CurrentBuild.txt", lstrSaveAs);
                Assert.Equal(mstrPublished, File.ReadAllText(lstrSaveAs));
            }
            finally
            {
                File.Delete(lstrSaveAs);
            }
        }

        #endregion
    }
}
