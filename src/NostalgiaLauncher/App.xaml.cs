/*
 * Runs launcher startup and exit: a named mutex allows one instance, a terms dialog must be
 * accepted once before the main window opens, and closing that window ends the app, which releases
 * the mutex and reports a closing metric.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace NostalgiaLauncher
{
    public partial class App : Application
    {
        private static Mutex mutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            bool createdNew;
            mutex = new Mutex(true, "NostalgiaLauncherSingletonMutex", out createdNew);

            if (!createdNew)
            {
                // Clearing the reference keeps OnExit from releasing a mutex this instance never
                // owned.
                mutex = null;
                MessageBox.Show("The launcher is already running.", "Instance Detected", MessageBoxButton.OK, MessageBoxImage.Warning);
                Shutdown();
                return;
            }

            // Without this, closing the terms dialog as the only window would end the app before
            // the main window opens; shutdown comes from the Closed handler instead.
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            string termsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "terms.txt");
            // A missing file, or any content other than "accepted" after trimming, shows the terms
            // again.
            if (!File.Exists(termsPath) || File.ReadAllText(termsPath).Trim() != "accepted")
            {
                var terms = new TermsWindow();
                bool? accepted = terms.ShowDialog();
                if (accepted != true)
                {
                    Shutdown();
                    return;
                }
                File.WriteAllText(termsPath, "accepted");
            }

            base.OnStartup(e);

            var main = new MainWindow();
            main.Closed += (s, args) => Shutdown();
            main.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            mutex?.ReleaseMutex();
            mutex = null;
            base.OnExit(e);
            // Waited for off the dispatcher, or the process ends first; bounded so exit can't hang.
            Task.Run(() => MetricsClient.SendMetricAsync("launcher_closed")).Wait(TimeSpan.FromSeconds(5));
        }
    }
}
