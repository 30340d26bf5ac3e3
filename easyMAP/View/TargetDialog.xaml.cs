/*
 * Lets the user filter the target files, pick one, preview its table and go on to LambdaView. The
 * view model loads the target list once, and the list box shows either all of it or the filtered
 * result. LoadTarget reads the chosen file into rawDT. ShowTarget re-renders rawDT through
 * DataTableConverter using viewModeArray, whose swap and invert flags the three checkboxes edit.
 * The chosen target is published in Model.StaticSettingsModel.Target, and nextBtn_Click requires
 * it before hiding this window and opening LambdaView with the same flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace easyMAP.View
{
    public partial class TargetDialog 
    {
        #region Fields

        private ViewModel.TargetDialogViewModel TargetDialogVM = new ViewModel.TargetDialogViewModel();
        /// <summary>
        /// Index 0 is the swap flag and indexes 1 and 2 are invert flags; each is 0 or 1 and goes
        /// to ConvertTable and LambdaView in that order.
        /// </summary>
        int[] viewModeArray = new int[3] { 0, 0, 0 };
        /// <summary>
        /// Holds the raw table of the last loaded target; ShowTarget converts it again on every
        /// checkbox change.
        /// </summary>
        private System.Data.DataTable rawDT;

        #endregion

        #region Constructor

        public TargetDialog()
        {
            InitializeComponent();            
        }

        #endregion

        #region Filtering

        private void filterBtn_Click(object sender, RoutedEventArgs e)
        {
            TargetsFiltering();
        }

        private void selectBtn_Click(object sender, RoutedEventArgs e)
        {
            // The static Target is set before loading; if the load fails with anything other than
            // a null reference, LoadTarget sets it back to null.
            Model.StaticSettingsModel.Target = targetLB.SelectedItem as Model.TargetModel;
            LoadTarget();
        }

        private void controls_KeyDown(object sender, KeyEventArgs e)
        {
            // The handler acts only on Return and chooses the action by the sender's type, and for
            // buttons by name, matching the click handlers.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                if (sender is ComboBox || sender is TextBox)
                {
                    TargetsFiltering();
                }
                if (sender is ListBox)
                {
                    Model.StaticSettingsModel.Target = targetLB.SelectedItem as Model.TargetModel;
                    LoadTarget();
                }
                if (sender is Button)
                {
                    if (((Button)sender).Name == "selectBtn")
                    {
                        Model.StaticSettingsModel.Target = targetLB.SelectedItem as Model.TargetModel;
                        LoadTarget();
                    }
                    if (((Button)sender).Name == "filterBtn")
                    {
                        TargetsFiltering();
                    }
                    if (((Button)sender).Name == "resetBtn")
                    {
                        ResetFilters();
                    }
                    if (((Button)sender).Name == "nextBtn")
                    {
                        // Unlike nextBtn_Click, this path neither checks that a target is chosen
                        // nor hides this window or subscribes to its close.
                        ResultsGenerator.FillTargetDataTable();
                        LambdaView lv = new LambdaView(viewModeArray);
                        lv.ShowDialog();
                    }
                }
            }
        }

        private void TargetsFiltering()
        {
            ChangeCursorState();
            List<Model.TargetModel> newList = new List<Model.TargetModel>();

            try
            {              
                // An empty combo selection becomes "", which every Contains accepts, so unset
                // filters match all targets. The engine filter uses only the selection's first
                // character, e.g. "V series" matches EngineType containing "V". Text filters are
                // case-sensitive substring matches.
                newList = (from p in TargetDialogVM.Targets
                           where p.Type.Contains(string.IsNullOrEmpty((string)typeCombo.SelectedItem) ? "" : (string)typeCombo.SelectedItem) &&
                           p.EngineType.Contains(string.IsNullOrEmpty((string)engineCombo.SelectedItem) ? "" : ((string)engineCombo.SelectedItem)[0].ToString()) &&
                           p.CylinderPosition.Contains(string.IsNullOrEmpty((string)cylinderCombo.SelectedItem) ? "" : (string)cylinderCombo.SelectedItem) &&
                           p.Customer.Contains(customerTxt.Text) && p.Brand.Contains(brandTxt.Text) && p.Model.Contains(modelTxt.Text) && p.Customer.Contains(customerTxt.Text)
                           select p).ToList();

                // The numeric filters apply only when their box parses as an int, narrowing the
                // list in turn; e.g. max 7000 keeps targets with MaxRPM of 7000 or less.
                if (int.TryParse(rpmMaxTxt.Text, out int rmax))
                {
                    newList = (from p in newList
                               where p.MaxRPM <= rmax
                               select p).ToList();
                }
                if (int.TryParse(rpmStepTxt.Text, out int rstep))
                {
                    newList = (from p in newList
                               where p.StepRPM == rstep
                               select p).ToList();
                }
                // The year range needs both boxes to parse, so the "from"/"to" placeholder text in
                // either box skips the year filter entirely.
                if (int.TryParse(yearFromTxt.Text, out int year1) && int.TryParse(yearToTxt.Text, out int year2))
                {
                    newList = (from p in newList
                               where p.Year >= year1 && p.Year <= year2
                               select p).ToList();
                }

                targetLB.ItemsSource = newList;
            }
            catch (Exception e)
            {
                // When filtering throws, the message is shown and the list box keeps its previous
                // items.
                MessageBox.Show(e.Message);
            }
            finally
            {
                // Runs in finally so the cursor toggled at the start is always toggled back.
                ChangeCursorState();
            }
        }

        private void ResetFilters()
        {
            ChangeCursorState();
            List<Model.TargetModel> newList = new List<Model.TargetModel>();
            typeCombo.SelectedItem = "";
            engineCombo.SelectedItem = "";
            cylinderCombo.SelectedItem = "";
            customerTxt.Text = "";
            brandTxt.Text = "";
            modelTxt.Text = "";
            customerTxt.Text = "";
            rpmMaxTxt.Text = "";
            rpmStepTxt.Text = "";
            // The full, unfiltered list is shown again.
            targetLB.ItemsSource = TargetDialogVM.Targets;
            ChangeCursorState();
        }

        #endregion

        #region Target

        private void LoadTarget()
        {
            ChangeCursorState();
            try
            {   
                // With nothing selected, target is null and target.FullName below throws
                // NullReferenceException, which is reported as the "SelectTarget" message.
                Model.TargetModel target = TargetDialogVM.Targets.FirstOrDefault(p => p == (targetLB.SelectedItem as Model.TargetModel));
                detailsStackPanel.Visibility = Visibility.Visible;
                detailsStackPanel.DataContext = target;
                rawDT = new System.Data.DataTable();
                using (StreamReader sr = new StreamReader(target.FullName))
                {
                    // Header lines of the form "key: value" come before the table; the first
                    // non-blank line without a colon holds the tab-separated column names.
                    string line = sr.ReadLine();
                    while (line.Contains(":") || line.Trim() == "")
                    {
                        line = sr.ReadLine();
                    }
                    // A blank header cell, such as the empty first cell above the RPM column, is
                    // named "RPM"; a repeated column name makes Columns.Add throw, handled by the
                    // general catch.
                    foreach (string column in line.Split('\t'))
                    {
                        if (string.IsNullOrWhiteSpace(column.Trim()))
                        {
                            rawDT.Columns.Add("RPM");
                        }
                        else
                        {
                            rawDT.Columns.Add(column);
                        }
                    }
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Quotes are stripped and cells split on tabs; a row with more cells than
                        // columns makes Rows.Add throw, shown below and the target left unselected.
                        rawDT.Rows.Add(line.Replace("\"", "").Split('\t'));
                    }
                }
                ShowTarget();
            }
            catch (NullReferenceException)
            {
                MessageBox.Show(this.Resources["SelectTarget"].ToString());
            }
            catch (Exception e)
            {
                // Clears the published target so nextBtn_Click will not go on with a target that
                // failed to load.
                Model.StaticSettingsModel.Target = null;
                MessageBox.Show(e.Message);
            }
            finally
            {
                ChangeCursorState();
            }
        }

        private void ShowTarget()
        {
            // The three flags are passed in array order: swap, then the two invert flags.
            previewDG.DataContext = Converter.DataTableConverter.ConvertTable(viewModeArray[0], viewModeArray[1], viewModeArray[2], rawDT);
        }

        #endregion

        #region Visuals

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Each time the dialog loads it starts with no target, and the language defaults to
            // "eng" only when none is set.
            Model.StaticSettingsModel.Target = null;
            Model.StaticSettingsModel.Language = Model.StaticSettingsModel.Language ?? "eng";
            ResourceManager.SetLanguageDictionary(this);
            this.DataContext = TargetDialogVM;
            targetLB.ItemsSource = TargetDialogVM.Targets;

        }      

        private void yearTxt_GotFocus(object sender, RoutedEventArgs e)
        {
            if (((TextBox)sender).Name == "yearFromTxt" || ((TextBox)sender).Name == "yearToTxt")
            {
                // Text with no digits is taken to be the placeholder and cleared; any text
                // containing a digit is kept for editing.
                if (!((TextBox)sender).Text.Any(c => char.IsDigit(c)))
                {
                    ((TextBox)sender).Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                    ((TextBox)sender).Text = "";
                }
            }
        }

        private void yearTxt_LostFocus(object sender, RoutedEventArgs e)
        {
            string name = ((TextBox)sender).Name;
            // An emptied year box gets the grey placeholder again, read from the first merged
            // resource dictionary under "from" or "to".
            if (((TextBox)sender).Text == "")
            {
                ((TextBox)sender).Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);
                if (name == "yearFromTxt")
                {
                    ResourceDictionary r = this.Resources.MergedDictionaries[0];
                    ((TextBox)sender).Text = r["from"].ToString();
                }
                else
                {
                    ResourceDictionary r = this.Resources.MergedDictionaries[0];
                    ((TextBox)sender).Text = r["to"].ToString();
                }
            }
        }      

        private void targetLB_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Model.StaticSettingsModel.Target = targetLB.SelectedItem as Model.TargetModel;
            LoadTarget();
        }

        private void nextBtn_Click(object sender, RoutedEventArgs e)
        {
            // LambdaView is opened only after a target has loaded;
            // ResultsGenerator.FillTargetDataTable runs first, before the view is shown.
            if (Model.StaticSettingsModel.Target != null)
            {
                ResultsGenerator.FillTargetDataTable();
                Window lv = new LambdaView(viewModeArray);
                lv.Closed += new EventHandler(Lv_Closed);
                // This window is hidden while LambdaView is open and shown again by Lv_Closed when
                // that view closes.
                this.Hide();
                lv.ShowDialog();
            }
            else
            {
                MessageBox.Show(this.Resources["SelectTarget"].ToString());
            }
        }

        private void Lv_Closed(object sender, EventArgs e)
        {
            this.Show();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // With swap on, the two invert flags trade places so each checkbox keeps its axis
            // after the swap. Example: swap and TPS invert give {1,1,0}, stored as {1,0,1}.
            // Checking swap trades them; with swap on, each invert box sets its traded index.
            switch ((sender as CheckBox).Name)
            {
                case "swapChkBox":
                    viewModeArray[0] = 1;
                    (viewModeArray[1], viewModeArray[2]) = (viewModeArray[2], viewModeArray[1]);
                    break;
                case "tpsInvertChkBox":
                    // With swap on, "Invert TPS" sets index 2; otherwise it sets index 1. "Invert
                    // RPM" does the reverse.
                    viewModeArray[viewModeArray[0] == 1 ? 2 : 1] = 1;                   
                    break;
                case "rpmInvertChkBox":
                    viewModeArray[viewModeArray[0] == 1 ? 1 : 2] = 1;                   
                    break;

            }
            // Every change re-renders the preview from rawDT with the updated flags.
            ShowTarget();
        }

        /// <summary>
        /// Unchecking mirrors the trade made in CheckBox_Checked: with swap on, "Invert TPS" clears
        /// index 2 and "Invert RPM" clears index 1; unchecking swap trades the flags back.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            switch ((sender as CheckBox).Name)
            {
                case "swapChkBox":
                    viewModeArray[0] = 0;                   
                    (viewModeArray[1], viewModeArray[2]) = (viewModeArray[2], viewModeArray[1]);
                    break;
                case "tpsInvertChkBox":  
                    if (viewModeArray[0] == 1)                    
                        viewModeArray[2] = 0;                   
                    else                  
                        viewModeArray[1] = 0;
                    break;
                case "rpmInvertChkBox":                  
                    if (viewModeArray[0] == 1)
                        viewModeArray[1] = 0;
                    else
                        viewModeArray[2] = 0;
                    break;
            }
            ShowTarget();
        }

        // Helpers

        private void ChangeCursorState()
        {
            // The cursor toggles between Wait and Arrow, so callers call this in pairs, before and
            // after the work. Any other cursor is left unchanged.
            if (this.Cursor == Cursors.Wait)
            {
                this.Cursor = Cursors.Arrow;
            }
            else if (this.Cursor == Cursors.Arrow)
            {
                this.Cursor = Cursors.Wait;
            }
        }

        #endregion

        private void resetBtn_Click(object sender, RoutedEventArgs e)
        {
            ResetFilters();
        }       
    }
}
