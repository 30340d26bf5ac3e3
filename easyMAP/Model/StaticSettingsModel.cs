/*
 * Process-wide mutable settings read by other code, such as the result cell colors reading the
 * list bounds. Property initializers hold the defaults. SetDefaultSettings restores the precision,
 * tolerance, delay and path values but leaves Language, TpsType, Target, Files and the list bounds
 * untouched. SetStaticSettings overwrites the eight persisted values from a deserialized settings
 * object.
 */
using System;
using System.Collections.Generic;

namespace easyMAP.Model
{
    public static class StaticSettingsModel
    {
        public static string Language { get; set; } = "eng";
        public static int DecimalPrecision { get; set; } = 3;
        public static int CorrectedMapPrecision { get; set; } = 3;
        public static int RpmTolerance { get; set; } = 150;
        public static int TpsTolerance { get; set; } = 10;
        public static int RpmDelay { get; set; } = 100;
        /// <summary>
        /// Paths end in a backslash so a file name can be appended directly.
        /// </summary>
        public static string TargetFilesPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory + "Targets\\";
        public static string TpsFilesPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory + "Sample\\";
        public static string TpsType { get; set; }
        public static TargetModel Target { get; set; }
        public static List<string> Files { get; set; } = new List<string>();
        /// <summary>
        /// The bounds start inverted, with the minimum 1000 above the maximum -1000.
        /// </summary>
        public static decimal ListMinValue { get; set; } = 1000;
        public static decimal ListMaxValue { get; set; } = -1000;

        /// <summary>
        /// Reset static settings model to default values (language is kept)
        /// </summary>
        public static void SetDefaultSettings()
        {
            DecimalPrecision = 3;
            CorrectedMapPrecision = 3;
            RpmTolerance = 150;
            TpsTolerance = 10;
            RpmDelay = 100;
            TargetFilesPath = AppDomain.CurrentDomain.BaseDirectory + "Targets\\";
            TpsFilesPath = AppDomain.CurrentDomain.BaseDirectory + "Sample\\";
        }

        /// <summary>
        /// Values are copied as they are, so a null Language or path in the XML replaces the
        /// default with null.
        /// </summary>
        public static void SetStaticSettings(SettingsXmlSerializationModel xmlSerializationModel)
        {
            Language = xmlSerializationModel.Language;
            DecimalPrecision = xmlSerializationModel.DecimalPrecision;
            CorrectedMapPrecision = xmlSerializationModel.CorrectedMapPrecision;
            RpmTolerance = xmlSerializationModel.RpmTolerance;
            TpsTolerance = xmlSerializationModel.TpsTolerance;
            RpmDelay = xmlSerializationModel.RpmDelay;
            TargetFilesPath = xmlSerializationModel.TargetFilesPath;
            TpsFilesPath = xmlSerializationModel.TpsFilesPath;
        }
    }
}
