/*
 * Supplies the target dialog's filter choices and the list of target files. The constructor fills
 * the fixed combo lists and then scans the target folder. Each *.txt file's leading "key: value"
 * lines become a property dictionary, from which a TargetModel is built. Files with too few
 * entries are logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using easyMAP.Model;

namespace easyMAP.ViewModel
{
    public class TargetDialogViewModel
    {
        public List<string> Type { get; set; }
        public List<string> EngineType { get; set; }
        public List<string> CylinderPosition { get; set; }
        public List<TargetModel> Targets { get; set; }

        public TargetDialogViewModel()
        {
            Type = new List<string> { "", "Street", "Race", "Custom" };
            EngineType = new List<string> { "", "I series", "H series", "V series", "W series" };
            CylinderPosition = new List<string> { "", "Front", "Rear", "Inside", "Outside" };
            Targets = new List<TargetModel>();
            LoadTargets();
        }

        public void LoadTargets()
        {
            NLogMessages.Info("", LogStatus.Opened);
            // The configured TargetFilesPath is used when it exists; otherwise the Targets folder
            // under the base directory is used.
            string path = AppDomain.CurrentDomain.BaseDirectory + @"Targets\";

            if (Directory.Exists(StaticSettingsModel.TargetFilesPath))
            {
                path = StaticSettingsModel.TargetFilesPath;
            }

            var files = Directory.EnumerateFiles(path, "*.txt");

            Dictionary<string, string> properties = new Dictionary<string, string>();

            foreach (var file in files)
            {
                // A fresh dictionary per file, so one file's properties never leak into the next.
                properties = new Dictionary<string, string>();
                using (StreamReader sr = new StreamReader(file))
                {
                   properties.Add("Full Name", file);
                   // The file name is the full path with the folder prefix removed by length.
                   properties.Add("File Name", file.Remove(0, path.Length));
                   string line;
                   // Header reading stops at the first line without a colon. The split keeps only
                   // the text between the first and second colon as the value, and a repeated key
                   // makes Add throw.
                   while ((line = sr.ReadLine()) != null && line.Contains(":"))
                   {
                       string[] parts = line.Split(':');
                       properties.Add(parts[0], parts[1].Trim(' '));
                   }

                   // The count includes the two name entries added above, so a file needs at least
                   // eight header lines; e.g. seven give 9 and are skipped.
                   if (properties.Count < 10)
                   {
                       NLogMessages.Warning("Too less properties in " + properties["File Name"]);
                       continue;
                   }
                   NLogMessages.Trace("Processing file - " + properties["File Name"]);
                   Targets.Add(new TargetModel(properties));
                }
            }
            NLogMessages.Info("", LogStatus.Closed);
        }
    }
}
