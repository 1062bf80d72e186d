// Stand-in for the AutoUpdater.NET library, which no package registry here serves.
// It holds only the members that ProInstaller calls.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);

    public class UpdateInfoEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public bool IsUpdateAvailable { get; set; }

        public string DownloadURL { get; set; }
    }

    public static class AutoUpdater
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>When true, Start checks the feed and raises CheckForUpdateEvent before it returns.</summary>
        public static bool Synchronous;

        public static event CheckForUpdateEventHandler CheckForUpdateEvent;

        /// <summary>Reads the feed at appCast: a root element item holding version and url.</summary>
        public static void Start(string appCast)
        {
            if (Synchronous)
            {
                Check(appCast);
            }
            else
            {
                Task.Run(() => Check(appCast));
            }
        }

        private static void Check(string appCast)
        {
            var args = new UpdateInfoEventArgs();
            try
            {
                XElement item = XDocument.Parse(Client.GetStringAsync(appCast).GetAwaiter().GetResult()).Element("item")
                                ?? throw new FormatException("The update feed has no item element.");
                Version current = Assembly.GetEntryAssembly().GetName().Version;
                args.IsUpdateAvailable = Version.Parse((string)item.Element("version")) > current;
                args.DownloadURL = (string)item.Element("url");
            }
            catch (Exception e)
            {
                args.Error = e;
            }
            CheckForUpdateEvent?.Invoke(args);
        }

        /// <summary>Downloads the installer into the temp folder and starts it; a failure throws to the caller.</summary>
        public static bool DownloadUpdate(UpdateInfoEventArgs args)
        {
            var uri = new Uri(args.DownloadURL);
            string installer = Path.Combine(Path.GetTempPath(), Path.GetFileName(uri.LocalPath));
            File.WriteAllBytes(installer, Client.GetByteArrayAsync(uri).GetAwaiter().GetResult());
            Process.Start(new ProcessStartInfo(installer) { UseShellExecute = true });
            return true;
        }
    }
}
