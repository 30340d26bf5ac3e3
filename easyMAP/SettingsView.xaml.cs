/*
 * Settings window that edits the static application settings (language, precision values,
 * tolerances, RPM delay and target folder) and saves them. On load it applies the language
 * resources, then fills a three-item language list labelled in the current UI language and selects
 * the stored language. OK and Apply both copy the controls into StaticSettingsModel before
 * SettingsViewModel.Serialize is called. OK closes even when saving throws an IOException. Apply
 * runs only when the target folder exists, and it also reloads the language resources and relabels
 * the list. Combo index 0 means "pl", 1 means "eng" and 2 means "de" throughout.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using easyMAP.ViewModel;
using easyMAP.Model;

namespace easyMAP
{
    /// <summary>
    /// Logika interakcji dla klasy SettingsView.xaml
    /// </summary>
    public partial class SettingsView : MetroWindow
    {
        /// <summary>
        /// the constructor
        /// </summary>
        public SettingsView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ResourceManager.SetLanguageDictionary(this);
            // Three empty items are needed because FillLanguageCombo assigns labels by index, and
            // Items[0] would throw on an empty list.
            LanguageComboBox.Items.Add("");
            LanguageComboBox.Items.Add("");
            LanguageComboBox.Items.Add("");
            FillLanguageCombo();
            // This overrides the selection made by FillLanguageCombo; any stored value other than
            // "pl" or "de" selects index 1 (English).
            LanguageComboBox.SelectedIndex = StaticSettingsModel.Language == "pl" ? 0 : StaticSettingsModel.Language == "de" ? 2 : 1;
        }

        private void FillLanguageCombo()
        {
            // Only merged dictionaries whose source names a language file are kept, and the last
            // one decides the labels below. If none match, the indexing on the next line throws.
            var resDict = Resources.MergedDictionaries.Where(r => r.Source.OriginalString.Contains("pl.xaml") || r.Source.OriginalString.Contains("de.xaml") || r.Source.OriginalString.Contains("eng.xaml")).ToArray();
            if (resDict[resDict.Count() - 1].Source.OriginalString.Contains("pl.xaml"))
            {
                LanguageComboBox.Items[0] = "Polski";
                LanguageComboBox.Items[1] = "Angielski";
                LanguageComboBox.Items[2] = "Niemiecki";
                LanguageComboBox.SelectedIndex = 0;
            }
            else if (resDict[resDict.Count() - 1].Source.OriginalString.Contains("de.xaml"))
            {
                LanguageComboBox.Items[0] = "Polnisch";
                LanguageComboBox.Items[1] = "Englisch";
                LanguageComboBox.Items[2] = "Deutsch";
                LanguageComboBox.SelectedIndex = 2;
            }
            else
            {
                LanguageComboBox.Items[0] = "Polish";
                LanguageComboBox.Items[1] = "English";
                LanguageComboBox.Items[2] = "German";
                LanguageComboBox.SelectedIndex = 1;
            }
        }

        private void UpdateProperties()
        {
            // This is the reverse of the mapping in Window_Loaded; index 1, or -1 when nothing is
            // selected, stores "eng".
            StaticSettingsModel.Language = LanguageComboBox.SelectedIndex == 0 ? "pl" : LanguageComboBox.SelectedIndex == 2 ? "de" : "eng";
            // Value.Value throws when a control is empty; integerUpDown_ValueChanged puts 0 in
            // place of an empty value for controls whose change event it handles.
            StaticSettingsModel.DecimalPrecision = decPrecisionUpDown.Value.Value;
            StaticSettingsModel.CorrectedMapPrecision = correctedMapPrecUpDown.Value.Value;
            StaticSettingsModel.RpmTolerance = rpmToleranceUpDown.Value.Value;
            StaticSettingsModel.TpsTolerance = tpsToleranceUpDown.Value.Value;
            StaticSettingsModel.RpmDelay = rpmDelayUpDown.Value.Value;
            StaticSettingsModel.TargetFilesPath = targetFolderPathTB.Text;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The model is updated before saving, so a failed save still leaves the new values
                // in memory for this session.
                UpdateProperties();
                SettingsViewModel.Serialize();                
            }
            catch(System.IO.IOException error)
            {
                MessageBox.Show(error.Message);
            }
            Close();
        }

        private void applyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike OK, Apply stores nothing at all when the folder path does not exist.
                if (System.IO.Directory.Exists(targetFolderPathTB.Text))
                {
                    UpdateProperties();
                    // The properties are updated first so that the language resources are loaded
                    // for the newly chosen language; the combo is then relabelled from those
                    // resources.
                    ResourceManager.SetLanguageDictionary(this);
                    FillLanguageCombo();
                    SettingsViewModel.Serialize();
                }
                else
                {
                    // The message text comes from whichever language resources are currently
                    // loaded.
                    MessageBox.Show(Resources["FolderNotExists"].ToString());
                }
            }
            catch (System.IO.IOException error)
            {
                MessageBox.Show(error.Message);
            }

        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void integerUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // An empty control is reset to 0 so that later reads of Value.Value in
            // UpdateProperties find a value.
            if (!((Xceed.Wpf.Toolkit.IntegerUpDown)sender).Value.HasValue)
            {
                ((Xceed.Wpf.Toolkit.IntegerUpDown)sender).Value = 0;
            }
        }

        private void findFolderButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            // The text box changes only when the dialog returns OK; cancelling keeps the previous
            // path.
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                targetFolderPathTB.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void setDefaultSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Defaults are written to the model and copied back into the controls; the language
            // list is left as it is, and nothing is saved until OK or Apply.
            StaticSettingsModel.SetDefaultSettings();
            RefreshView();
        }

        private void RefreshView()
        {
            decPrecisionUpDown.Value = StaticSettingsModel.DecimalPrecision;
            correctedMapPrecUpDown.Value = StaticSettingsModel.CorrectedMapPrecision;
            rpmToleranceUpDown.Value = StaticSettingsModel.RpmTolerance;
            tpsToleranceUpDown.Value = StaticSettingsModel.TpsTolerance;
            rpmDelayUpDown.Value = StaticSettingsModel.RpmDelay;
            targetFolderPathTB.Text = StaticSettingsModel.TargetFilesPath;
        }
    }
}
