/*
 * Sets up the kiosk player window: it turns kiosk mode on, then prepares local folders and the
 * HTML5 player before the browser loads index.html. It then starts media sync and log upload on
 * background threads, which end with the process, and turns kiosk mode off when the window closes.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace SolreDor
{
    public partial class MainWindow : Window
    {
        KioskMode kioskMode = new KioskMode();

        public MainWindow()
        {
            InitializeComponent();
            kioskMode.enable();

            FtpClient ftpClient = new FtpClient(this);
            ftpClient.createFolders();
            FtpClient.syncJsPlayer();
            browser.Navigate(Constants.jsPlayerUrl);

            int playerId = int.Parse(Util.getPreferences("id"));
            new Thread(() => ftpClient.sync(playerId)) { IsBackground = true }.Start();
            new Thread(ftpClient.logViewSync) { IsBackground = true }.Start();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            kioskMode.disable();
            base.OnClosing(e);
        }
    }
}
