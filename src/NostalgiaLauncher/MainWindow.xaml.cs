/*
 * Downloads, updates and launches a Java game client, and shows a player's hiscores. Play compares
 * the server's version string with a locally saved one, fetches the jar when they differ or the
 * jar is missing, then runs it with java. Lookup fetches the player's comma-separated hiscores
 * lines and binds them to the grid. Both handlers report progress and errors through Status.
 */
using System;
using System.Collections.Generic;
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
            // Disabled so a second click cannot start an overlapping download; the finally block
            // re-enables it even after a failure.
            PlayButton.IsEnabled = false;
            try
            {
                Status.Text = "Checking the client version...";
                string version = (await client.GetStringAsync(ClientConfig.ClientVersionUrl)).Trim();
                string localVersion = File.Exists(ClientConfig.ClientVersionFile)
                    ? File.ReadAllText(ClientConfig.ClientVersionFile).Trim() : null;

                // A missing version file yields null, which no fetched string equals, so a first
                // run downloads; so does server "1.2" against local "1.1".
                if (version != localVersion || !File.Exists(ClientConfig.ClientJarPath))
                {
                    Status.Text = "Downloading the client...";
                    Directory.CreateDirectory(ClientConfig.ClientSystemFolder);
                    // Written only once fully arrived, so a failed download leaves no broken jar.
                    byte[] jar = await client.GetByteArrayAsync(ClientConfig.ClientJarUrl);
                    File.WriteAllBytes(ClientConfig.ClientJarPath, jar);
                    // Saved after the jar, so if writing the jar throws, the old version stays and
                    // the next click retries.
                    File.WriteAllText(ClientConfig.ClientVersionFile, version);
                }

                Status.Text = "Starting the client...";
                // The quotes keep a path with spaces as one argument; the launcher does not wait
                // for the game to exit.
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

        private async void Lookup_Click(object sender, RoutedEventArgs e)
        {
            string player = PlayerName.Text.Trim();
            if (player.Length == 0)
            {
                Status.Text = "Enter a player name to look up.";
                return;
            }

            try
            {
                // Best effort and never throws, so the lookup does not wait for it.
                _ = MetricsClient.SendMetricAsync("hiscores_lookup", player);
                // Escaping keeps spaces or & in a name inside its own value.
                string text = await client.GetStringAsync(ClientConfig.HiscoresUrl + Uri.EscapeDataString(player));

                var skills = new List<SkillInfo>();
                // TrimEntries also strips a trailing \r, so CRLF responses split cleanly, and
                // blank lines are dropped.
                foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    string[] fields = line.Split(',');
                    // One malformed line aborts the whole lookup, so the grid keeps its previous
                    // results.
                    if (fields.Length != 4)
                        throw new FormatException($"Bad hiscores line: {line}");
                    skills.Add(new SkillInfo { Rank = fields[0], Name = fields[1], Level = fields[2], Experience = fields[3] });
                }

                Hiscores.ItemsSource = skills;
                Status.Text = $"{skills.Count} skills for {player}.";
            }
            catch (Exception ex)
            {
                Status.Text = ex.Message;
            }
        }
    }
}
