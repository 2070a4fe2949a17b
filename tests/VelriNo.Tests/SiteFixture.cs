/*
 * Runs the site as a child process for the integration tests and gives them HTTP access to it. The
 * constructor picks a port, launches the start script and polls until the site answers. Get and
 * GetJson read from BaseUrl, and Dispose stops the process. One instance is shared through the
 * site collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Script.Serialization;
using Xunit;

namespace VelriNo.Tests
{
    /// <summary>
    /// Starts the site with the README's start command on a free port of 127.0.0.1 and stops it
    /// after the tests.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        private readonly Process site;

        public SiteFixture()
        {
            // Port 0 lets the system choose a free port; the listener is closed again so the site
            // can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseUrl = "http://127.0.0.1:" + port;

            // Five levels up from the test assembly's folder is taken as the root that holds
            // start.sh.
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(SiteFixture).Assembly.Location), "../../../../.."));
            var start = new ProcessStartInfo("bash", "start.sh " + port) { WorkingDirectory = root, UseShellExecute = false };
            // With UTC as the local zone, the local times the site shows equal the UTC values it
            // converts, and the date assertions compare against those.
            start.EnvironmentVariables["TZ"] = "UTC";
            site = Process.Start(start);
            // Up to 120 tries half a second apart, about a minute, stopping early if the process
            // exits. Any WebException, including an error status, counts as not ready.
            for (int i = 0; i < 120 && !site.HasExited; i++)
            {
                try
                {
                    Get("/Home/GetSectionHeaders?docId=0");
                    return;
                }
                catch (WebException)
                {
                    Thread.Sleep(500);
                }
            }
            throw new InvalidOperationException("The site did not start on " + BaseUrl);
        }

        public string BaseUrl { get; }

        public string Get(string path)
        {
            using (var client = new WebClient())
            {
                return client.DownloadString(BaseUrl + path);
            }
        }

        public T GetJson<T>(string path)
        {
            // JavaScriptSerializer gives objects as Dictionary<string, object> and arrays as
            // object[], so T must be one of those or the cast fails.
            return (T)new JavaScriptSerializer().DeserializeObject(Get(path));
        }

        public void Dispose()
        {
            // start.sh stops its servers on TERM.
            Process.Start("kill", site.Id.ToString()).WaitForExit();
            // Waits at most 20 seconds for the site to exit after the signal.
            site.WaitForExit(20000);
        }
    }

    /// <summary>
    /// xUnit creates one SiteFixture for all classes in the site collection and runs those classes
    /// one after another, so they share a single running site.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
