/*
 * Shows clipboard text as a table so the user can choose how it splits into columns. The text is
 * cut into lines, each line is split by the characters in selectedDelimiters, and FillDataGrid
 * rebuilds a DataTable from scratch and binds it to the grid. Every checkbox handler changes the
 * delimiter list or a header flag and then calls FillDataGrid, so the preview follows the current
 * choices. Aborted stays true unless the OK or paste-selected button closes the window.
 * PasteSingleColumn runs the same parsing without showing the window, to test whether the
 * clipboard holds a single column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using System.Runtime.CompilerServices;
using Xceed.Wpf.Toolkit;

namespace easyMAP
{
    public partial class PastePreview : MetroWindow,IDisposable
    {
        /// <summary>
        /// Emptied and refilled on every FillDataGrid call; the grid shows its DefaultView.
        /// </summary>
        private DataTable previewDT = new DataTable();
        /// <summary>
        /// Checking a box adds its character and unchecking removes it with List.Remove, which
        /// drops only the first match.
        /// </summary>
        private List<char> selectedDelimiters = new List<char>();
        /// <summary>
        /// Must be set, by Window_Loaded or PasteSingleColumn, before FillDataGrid runs, because
        /// FillDataGrid calls Replace on it.
        /// </summary>
        private string copiedText;
        /// <summary>
        /// When true and there is more than one line, the first line gives the column names and is
        /// not added as a row.
        /// </summary>
        public bool XAxisHeaders;
        /// <summary>
        /// Only drives the window style here; the parsing ignores it.
        /// </summary>
        public bool YAxisHeaders;
        /// <summary>
        /// Starts true so that closing the window any other way counts as cancelled.
        /// </summary>
        public bool Aborted = true;

        public PastePreview()
        {
            InitializeComponent();
        }
        void IDisposable.Dispose()
        {
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The clipboard is read before the first FillDataGrid call below, which needs
            // copiedText.
            copiedText = Clipboard.GetText(TextDataFormat.Text);
            ResourceManager.SetLanguageDictionary(this);    
            // The style is chosen from XAxisHeaders, so a caller that sets it before the window
            // loads gets the matching look.
            ResourceManager.SetPreviewWindowStyle(this, XAxisHeaders);
            FillDataGrid(false);
            previewDataGrid.ItemsSource = previewDT.DefaultView;
        }

        /// <summary>
        /// With returnSelected the columns are filtered through
        /// Styles.PreviewDataGridCells.CheckedColumns; otherwise every field is kept.
        /// </summary>
        public void FillDataGrid(bool returnSelected = false)
        {
            // Old columns and rows are dropped so each call rebuilds the table from copiedText
            // with the current delimiters and header flag.
            if (previewDT.Columns.Count != 0)
            {
                previewDT.Columns.Clear();
                previewDT.Rows.Clear();
            }
            // Lines are cut at "\r" after "\n" is removed, so "\r\n" and "\r" endings work but
            // text with only "\n" stays one line. A trailing line break gives no empty last line.
            string[] copiedArray = copiedText.Replace("\n", "").TrimEnd('\r').Split(new char[] { '\r' }).ToArray();
            // Starts at -1 so the first line gets index 0, which is how the header line is
            // recognised.
            int lineIndex = -1;
            foreach (var line in copiedArray)
            {
                lineIndex++;
                string[] resultLine;
                if (returnSelected)
                {
                    List<string> tmpRes = new List<string>();
                    // String.Split with an empty separator array splits on white space, so with no
                    // delimiters chosen this path still cuts at spaces and tabs.
                    string[] splitLine = line.Split(selectedDelimiters.ToArray());
                    for(int j = 0;j < splitLine.Count();j++) 
                    {
                        // Indices are positions in the split line, and the kept fields are
                        // renumbered from 0 in order: with {0, 2} checked, "a;b;c" split on ';'
                        // gives ["a", "c"].
                        if (Styles.PreviewDataGridCells.CheckedColumns.Contains(j))
                        {
                            tmpRes.Add(splitLine[j]);
                        }
                    }
                    resultLine = tmpRes.ToArray();
                    
                }
                else if (selectedDelimiters.Count == 0)
                {
                    // With no delimiter chosen, each whole line becomes one single-column row.
                    resultLine = new string[] { line };
                }
                else
                    resultLine = line.Split(selectedDelimiters.ToArray());

                // Columns only grow, up to the widest line seen so far. With ';', lines "a;b" and
                // "c;d;e" give columns "0", "1", then "2", and the first row's third cell stays
                // empty. A repeated header name makes Columns.Add throw DuplicateNameException.
                if (previewDT.Columns.Count < resultLine.Count())
                {
                    for (int i = previewDT.Columns.Count; i < resultLine.Count(); i++)
                    {
                        // Only the first line is used as headers and skipped.
                        if (XAxisHeaders && copiedArray.Count() > 1 && lineIndex == 0)
                        {
                            previewDT.Columns.Add(resultLine[i]);
                            continue;
                        }
                        else
                            previewDT.Columns.Add(i.ToString());
                    }
                }
                // A single line is never treated as a header; it stays a data row under numbered
                // columns.
                if (XAxisHeaders && copiedArray.Count() > 1 && lineIndex == 0)
                {
                    continue;
                }
                else
                    previewDT.Rows.Add(resultLine);
            }
            // ItemsSource is cleared first so the grid regenerates its columns for the rebuilt
            // table instead of keeping the old ones.
            previewDataGrid.ItemsSource = null;
            previewDataGrid.ItemsSource = previewDT.DefaultView;
        }
        
        /// <summary>
        /// Removes the custom character only if the list holds a character other than ';', tab,
        /// space or ','. Convert.ToChar throws FormatException unless the box holds exactly one
        /// character.
        /// </summary>
        private void otherCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (selectedDelimiters.Any(v=> v != ';' && v!= '\t' && v!= ' ' && v!= ','))
            {
                selectedDelimiters.Remove(Convert.ToChar(otherSeparatorTextBox.Text));
                otherSeparatorTextBox.IsReadOnly = false;
                // Rebuilds only once the window has finished initialising, so check events raised
                // while the XAML sets its initial values are ignored.
                if(IsInitialized)
                {
                    FillDataGrid();
                }
            }
        }
        private void otherCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The guard keeps a second check from adding the custom character twice.
            if (!selectedDelimiters.Any(v => v != ';' && v != '\t' && v != ' ' && v != ','))
            {
                selectedDelimiters.Add(Convert.ToChar(otherSeparatorTextBox.Text));
                // The box is locked while its character is in the list, so the character removed
                // on uncheck is the same one that was added.
                otherSeparatorTextBox.IsReadOnly = true;
                FillDataGrid();   
            }
        }
        
        private void okButton_Click(object sender, EventArgs e)
        {
            Aborted = false;
            this.Close();
        }

        private void otherSeparatorTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty box disables the custom checkbox, so Text[0] and Convert.ToChar are never
            // reached with empty text from a check.
            if (otherSeparatorTextBox.Text == "")
            {
                otherCheckBox.IsEnabled = false;
            }
            else
                otherCheckBox.IsEnabled = true;
        }

        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            // The case strings must match the names given to the checkboxes in XAML exactly; an
            // unlisted name changes no delimiter but still causes a rebuild.
            switch (((CheckBox)sender).Name)
            {
                case ("semicolonCheckBox"):
                    selectedDelimiters.Add(';');
                    break;
                case ("tabulationCheckBox"):
                    selectedDelimiters.Add('\t');
                    break;
                case ("spaceCheckBox"):
                    selectedDelimiters.Add(' ');
                    break;
                case ("commaCheckBox"):
                    selectedDelimiters.Add(',');
                    break;
                case ("dotChecBox"):
                    selectedDelimiters.Add('.');
                    break;
                case ("otherCheckBox"):
                    otherSeparatorTextBox.IsReadOnly = true;
                    // Only the first character counts: the text "ab" splits on 'a'.
                    selectedDelimiters.Add(otherSeparatorTextBox.Text[0]);
                    break;
            }
            if (IsInitialized)
            {
                FillDataGrid();
            }
        }

        private void checkBox_Unchecked(object sender, RoutedEventArgs e)
        {
            switch (((CheckBox)sender).Name)
            {
                case ("semicolonCheckBox"):
                    selectedDelimiters.Remove(';');
                    break;
                case ("tabulationCheckBox"):
                    selectedDelimiters.Remove('\t');
                    break;
                case ("spaceCheckBox"):
                    selectedDelimiters.Remove(' ');
                    break;
                case ("commaCheckBox"):
                    selectedDelimiters.Remove(',');
                    break;
                case ("dotChecBox"):
                    selectedDelimiters.Remove('.');
                    break;
                case ("otherCheckBox"):
                    otherSeparatorTextBox.IsReadOnly = false;
                    selectedDelimiters.Remove(otherSeparatorTextBox.Text[0]);
                    break;
            }
            FillDataGrid();
        }

        private void headersCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            switch (((CheckBox)sender).Name)
            {
                // The X box sets the header-row flag and the Y box only restyles the window, but
                // both rebuild the preview.
                case ("XCheckBox"):
                    XAxisHeaders = true;
                    break;
                case ("YCheckBox"):
                    YAxisHeaders = true;
                    ResourceManager.SetPreviewWindowStyle(this, YAxisHeaders);
                    break;
            }
            FillDataGrid();
        }

        private void headersCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            switch (((CheckBox)sender).Name)
            {
                case ("XCheckBox"):
                    XAxisHeaders = false;
                    break;
                case ("YCheckBox"):
                    YAxisHeaders = false;
                    ResourceManager.SetPreviewWindowStyle(this, YAxisHeaders);
                    break;
            }
            FillDataGrid();
        }

        /// <summary>
        /// Reads the clipboard directly and splits on ';', tab and space, then returns true when
        /// the result has at most one column: "1\r2\r3" gives true and "1;2\r3" gives false. An
        /// empty clipboard gives one empty line, so the result is true.
        /// </summary>
        public bool PasteSingleColumn()
        {
            copiedText = Clipboard.GetText(TextDataFormat.Text);
            selectedDelimiters.AddRange(new[] { ';', '\t', ' '});
            FillDataGrid();
            // The list is replaced rather than trimmed, so any delimiters chosen before the call
            // are dropped as well, and the window later opens with none active.
            selectedDelimiters = new List<char>();
            // With headers off, the column count is the largest number of fields in any line.
            return previewDT.Columns.Count > 1 ? false : true;
        }

        /// <summary>
        /// Rebuilds the preview from the checked columns only and closes the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pasteSelectedButton_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilding with returnSelected leaves only the checked columns in the table before
            // Aborted is cleared.
            FillDataGrid(returnSelected: true); 
            Aborted = false;
            this.Close();
        }
    }
}
