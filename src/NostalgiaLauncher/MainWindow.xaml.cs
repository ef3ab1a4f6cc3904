using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Windows;

namespace NostalgiaLauncher
{
    public partial class MainWindow : Window
    {
        private static readonly HttpClient client = new HttpClient();

        public MainWindow()
        {
            InitializeComponent();
        }

        private async void Play_Click(object sender, RoutedEventArgs e)
        {
            PlayButton.IsEnabled = false;
            try
            {
                Status.Text = "Checking the client version...";
                string version = (await client.GetStringAsync(ClientConfig.ClientVersionUrl)).Trim();
                string localVersion = File.Exists(ClientConfig.ClientVersionFile)
                    ? File.ReadAllText(ClientConfig.ClientVersionFile).Trim() : null;

                if (version != localVersion || !File.Exists(ClientConfig.ClientJarPath))
                {
                    Status.Text = "Downloading the client...";
                    Directory.CreateDirectory(ClientConfig.ClientSystemFolder);
                    // Written only once fully arrived, so a failed download leaves no broken jar.
                    byte[] jar = await client.GetByteArrayAsync(ClientConfig.ClientJarUrl);
                    File.WriteAllBytes(ClientConfig.ClientJarPath, jar);
                    File.WriteAllText(ClientConfig.ClientVersionFile, version);
                }

                Status.Text = "Starting the client...";
                Process.Start(new ProcessStartInfo("java", $"-jar \"{ClientConfig.ClientJarPath}\"")
                {
                    WorkingDirectory = ClientConfig.ClientSystemFolder
                });
                Status.Text = "The client has started.";
            }
            catch (Exception ex)
            {
                Status.Text = ex.Message;
            }
            finally
            {
                PlayButton.IsEnabled = true;
            }
        }
    }
}
