/*
 * Runs the program's main window. On construction it checks the licence through a MacManager: it
 * refuses to start without one and counts down a 14-day trial, then starts the auto-updater and
 * loads saved settings. The user picks CSV or text files, which are sorted and kept both in the
 * list box and in StaticSettingsModel.Files, with their folder remembered in
 * StaticSettingsModel.TpsFilesPath. Start hides this window while TargetDialog is open and shows
 * it again when the dialog closes. Menus and Ctrl+L reach the same loading, settings, about and
 * help actions.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro;
using MahApps.Metro.Controls;
using AutoUpdaterDotNET;
using easyMAP.Helpers;
using easyMAP.Model;
using easyMAP.Properties;
using easyMAP.View;
using easyMAP.ViewModel;
using System.Data.Entity.Core;
using System.Windows.Controls;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;




namespace easyMAP
{
    public partial class MainWindow : MetroWindow
    {
       
        /// <summary>
        /// Created in the constructor before Authorization runs, because both the licence check and
        /// the error message that shows the user's MAC go through it.
        /// </summary>
        readonly MacManager _macManager;

        public MainWindow()
        {
            // InitializeComponent must come first, because Authorization disables TopMenu,
            // LoadButton and StartButton and writes daysLeftOfDemoTB, and those controls exist
            // only after it.
            InitializeComponent();
            // Check Language type
            ResourceManager.SetLanguageDictionary(this);

            try
            {
                _macManager = new MacManager();
                // With no licence the window closes, and the return skips the updater and settings
                // loading.
                if (Authorization() == License.None)
                {
                    MessageBox.Show(Resources["ContactUs2"].ToString() + Environment.NewLine + "E-mail" + Environment.NewLine + "MAC: " +
                        _macManager.GetUserMac(), Resources["LicenseErr"].ToString(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    Close();
                    return;
                }
                // The update check has its own try, so a failure there only shows its message and
                // startup still goes on to load settings.
                try 
                {
                    AutoUpdater.RunUpdateAsAdmin = true;
                    AutoUpdater.DownloadPath = Environment.CurrentDirectory;
                    AutoUpdater.Start("https://updates.example/easyMAP/easyMAP_release.xml");

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message); 
                }
                
                SettingsViewModel.Deserialize();
            }
            catch (EntityException)
            {
                // An EntityException from any step above, such as settings loading, is reported as
                // a connection error and the window closes.
                MessageBox.Show(Resources["ConnErr"].ToString());
                Close();
            }
            catch (Exception ex)
            {
                if (ex.Message != null)
                {
                    MessageBox.Show(ex.Message.ToString());
                }
                else
                {
                    throw ex;
                }
                Close();
            }

        }

       
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Logs an opened/closed pair around the check, locks the main controls for a missing or
        /// expired licence, and returns the licence kind. For a demo, Item2 is taken as the trial
        /// start, so a trial started 10 days ago gives daysLeft 14 - 10 = 4 in the title text. Days
        /// truncates, so at 14.9 days the test 14 &gt; 14 fails and the title shows 0 days; expiry
        /// comes at 15 whole days.
        /// </summary>
        private License Authorization()
        {

            NLogMessages.Info("", LogStatus.Opened);


            var mac = _macManager.CheckLicense();
            switch (mac.Item1)
            {
                case License.Full:
                    NLogMessages.Trace(Properties.Resources.AuthorizationPass);
                    break;
                case License.Demo:
                    if ((DateTime.Now - mac.Item2).Days > 14)
                    {
                        TopMenu.IsEnabled = LoadButton.IsEnabled = StartButton.IsEnabled = false;
                        MessageBox.Show(Resources["TrialMsg"].ToString(), "Trial", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        NLogMessages.Trace(Properties.Resources.DemoVersionExpired);
                        Close();
                    }
                    else
                    {
                        int dayToExpire = 14;
                        var diference = (DateTime.Now - mac.Item2).Days;
                        var daysLeft = dayToExpire - diference;
                        daysLeftOfDemoTB.Text = "easyMAP (" + Resources["TrialExpireMSG"].ToString() + string.Format(" {0} ", daysLeft) + Resources["Days"].ToString() + ")" ;
                        NLogMessages.Trace(Properties.Resources.AuthorizationLimited);
                    }
                    break;
                case License.None:
                    TopMenu.IsEnabled = LoadButton.IsEnabled = StartButton.IsEnabled = false;
                    NLogMessages.Trace(Properties.Resources.AuthorizationFailed);
                    break;
            }


            NLogMessages.Info("", LogStatus.Closed);

            return mac.Item1;
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {

            if (filesListBox.Items.Count == 0)
            {
                MessageBox.Show(Resources["FilesNotLoaded"].ToString(), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
        
            // The Closed handler is attached before ShowDialog, which blocks until the dialog
            // closes; the handler then shows this hidden window again.
            Window targetDialog = new TargetDialog() ;
            targetDialog.Closed += TargetDialog_Closed;
            Hide();
            targetDialog.ShowDialog();
        }

       
        private void TargetDialog_Closed(object sender, EventArgs e)
        {
            Show();
        }

        private void LoadButton_Click(object sender, RoutedEventArgs e)
        {
         
            LoadTestFiles();
        }

        /// <summary>
        /// Opens a multi-select file dialog that starts in the last used folder, else in the Sample
        /// folder beside the executable, else in the user's documents folder.
        /// </summary>
        private void LoadTestFiles()
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = "CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*",
                Multiselect = true
            };
            if (System.IO.Directory.Exists(StaticSettingsModel.TpsFilesPath))
            {
                openFileDialog.InitialDirectory = StaticSettingsModel.TpsFilesPath;
            }
            else if (System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Sample\"))
            {
                openFileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + @"Sample\";
            }
            else
            {
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // The list is cleared only when files are chosen, so cancelling keeps the loaded files.
            if (openFileDialog.ShowDialog() == true)
            {
                // Only the first file's folder is stored, since the dialog selects files from one
                // folder; Files keeps bare names from SafeFileNames, so the folder is held only in
                // TpsFilesPath.
                StaticSettingsModel.TpsFilesPath = System.IO.Path.GetDirectoryName(openFileDialog.FileNames[0]);
                StaticSettingsModel.Files.Clear();
                filesListBox.Items.Clear();
                var scannedFilesArray = openFileDialog.SafeFileNames;
                // Sorting once, before both copies are filled, keeps Files and the list box in the
                // same order.
                Array.Sort(scannedFilesArray, new Helpers.WinExplorerStyleComparer());
                StaticSettingsModel.Files.AddRange(scannedFilesArray);
                foreach (var file in scannedFilesArray)
                {

                    filesListBox.Items.Add(file);
                }

            }
        }

        private void menuOptions_Click(object sender, RoutedEventArgs e)
        {
            var settingsView = new SettingsView();
            settingsView.ShowDialog();
            // Reapplied after the modal settings dialog closes, so this window reflects the
            // language setting as it now stands.
            ResourceManager.SetLanguageDictionary(this);
        }

        private void filesListBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Delete removes the selected name from Files by its text and then from the list box,
            // which keeps the two in step.
            if (Keyboard.IsKeyDown(Key.Delete) && filesListBox.SelectedItem != null)
            {
                StaticSettingsModel.Files.Remove(filesListBox.SelectedItem.ToString());
                filesListBox.Items.Remove(filesListBox.SelectedItem);
            }
        }

        private void menuLoad_Click(object sender, RoutedEventArgs e)
        {
            LoadTestFiles();
        }

        private void menuAbout_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Contoso easyMAP\n" + 
                            "© 2018 Contoso / Fabrikam Labs\nwww.contoso.example", 
                            Resources["AboutUs"].ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
        }

   

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the left Ctrl key is checked, so right Ctrl with L does nothing.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.L))
            {
                LoadTestFiles();

            }
        }

        private void menuHelp_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.contoso.example");
        }
    }
}
