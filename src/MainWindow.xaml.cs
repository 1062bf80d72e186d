/*
 * Forces US English culture and then runs an update check before the window's components are
 * built. The check's handler offers to download any available update, reports failed checks and
 * downloads in message boxes, and ends every branch by shutting the application down.
 */
using System;
using System.Windows;
using AutoUpdaterDotNET;
using System.Globalization;

namespace ProInstaller
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        public MainWindow()
        {
            // Sets en-US for the current thread and as the default for threads created later, so
            // formatting does not follow the machine's locale.
            var culture = new CultureInfo("en-US");
            CultureInfo.CurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            // The handler is attached before Start so it receives the check result, and
            // synchronous mode makes Start block before InitializeComponent runs.
            AutoUpdater.CheckForUpdateEvent += OnUpdateCheckEvent;
            AutoUpdater.Synchronous = true;
            AutoUpdater.Start("https://updates.example/logger/update/autoupdatenew.xml");
            InitializeComponent();
        }

        private void OnUpdateCheckEvent(UpdateInfoEventArgs args)
        {
            // A non-null Error means the check itself failed, which is reported as a connection
            // problem.
            if (args.Error == null)
            {
                if (args.IsUpdateAvailable)
                {
                    MessageBoxResult dialogResult =
                        System.Windows.MessageBox.Show(@"An update must be installed to continue, do you wish to do this now?",
                            @"Update required", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (dialogResult == MessageBoxResult.Yes)
                    {
                        try
                        {
                            AutoUpdater.DownloadUpdate(args);
                        }
                        catch (Exception)
                        {
                            System.Windows.MessageBox.Show(@"There was an error applying the update.", @"Error", MessageBoxButton.OK,
                                System.Windows.MessageBoxImage.Error);
                        }
                    }
                }

            }
            else
            {
                System.Windows.MessageBox.Show(@"An update is required, but a connection could not be estabilished, please check your internet connection.",
                    @"Error", MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
            // Reached whether the update was accepted, declined, unavailable or failed.
            App.Current.Shutdown();
        }




    }
}
