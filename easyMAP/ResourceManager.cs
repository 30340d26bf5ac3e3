/*
 * Merges XAML resource dictionaries into a given window: one picked by the language setting and
 * one picked by a boolean for data grid cell styles. Both methods build a dictionary from a
 * relative URI and append it to the window's merged dictionaries without removing any already
 * there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace easyMAP
{
    public class ResourceManager
    {
        public static void SetLanguageDictionary(Window window)
        {
            ResourceDictionary dict = new ResourceDictionary();
            // Any value other than "eng", "pl" or "de", including null, takes the default branch
            // and loads the English dictionary.
            switch (Model.StaticSettingsModel.Language)
            {
                case "eng":
                    dict.Source = new Uri("..\\Resources\\eng.xaml",
                        UriKind.Relative);
                    break;
                case "pl":
                    dict.Source = new Uri("..\\Resources\\pl.xaml",
                        UriKind.Relative);
                    break;
                case "de":
                    dict.Source = new Uri("..\\Resources\\de.xaml",
                        UriKind.Relative);
                    break;
                default:
                    dict.Source = new Uri("..\\Resources\\eng.xaml",
                        UriKind.Relative);
                    break;
            }
            // Nothing earlier is removed, so calling this twice keeps both dictionaries, and keys
            // in the later one win.
            window.Resources.MergedDictionaries.Add(dict);
        }
        public static void SetPreviewWindowStyle(Window window, bool style)
        {
            // true selects DataGridCells.xaml and false PreviewDataGridCells.xaml; each call adds
            // another dictionary, and later ones take priority.
            ResourceDictionary dict = new ResourceDictionary();
            
            if (style)
                dict.Source = new Uri("..\\Styles\\DataGridCells.xaml", UriKind.Relative);
            else dict.Source = new Uri("..\\Styles\\PreviewDataGridCells.xaml", UriKind.Relative);
            window.Resources.MergedDictionaries.Add(dict);
        }
    }
}
