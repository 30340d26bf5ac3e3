/*
 * Loads and saves application settings as XML in Config\config.xml under the program's base
 * directory. Deserialize pushes the file's values into StaticSettingsModel and is called from the
 * constructor. Serialize first copies the current StaticSettingsModel values into a shared static
 * SettingsXmlSerializationModel and then writes it out.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using easyMAP.Model;

namespace easyMAP.ViewModel
{
    public class SettingsViewModel
    {
        /// <summary>
        /// The base directory normally ends in a separator, so this path contains a doubled
        /// backslash, which Windows file APIs accept.
        /// </summary>
        static readonly string configFilePath = AppDomain.CurrentDomain.BaseDirectory + @"\Config\config.xml";
        static SettingsXmlSerializationModel settingsXmlSerializationModel = new SettingsXmlSerializationModel();

        public SettingsViewModel()
        {
            Deserialize();
        }  

        public static void SetSettingsToXmlModel()
        {
            settingsXmlSerializationModel.Language = StaticSettingsModel.Language;
            settingsXmlSerializationModel.DecimalPrecision = StaticSettingsModel.DecimalPrecision;
            settingsXmlSerializationModel.CorrectedMapPrecision = StaticSettingsModel.CorrectedMapPrecision;
            settingsXmlSerializationModel.RpmTolerance = StaticSettingsModel.RpmTolerance;
            settingsXmlSerializationModel.TpsTolerance = StaticSettingsModel.TpsTolerance;
            settingsXmlSerializationModel.RpmDelay = StaticSettingsModel.RpmDelay;
            settingsXmlSerializationModel.TargetFilesPath = StaticSettingsModel.TargetFilesPath;
            settingsXmlSerializationModel.TpsFilesPath = StaticSettingsModel.TpsFilesPath;
        }

        public static void Deserialize()
        {
            try
            {               
                XmlSerializer deserializer = new XmlSerializer(typeof(SettingsXmlSerializationModel));

                using (TextReader tr = new StreamReader(configFilePath))
                {
                    StaticSettingsModel.SetStaticSettings((SettingsXmlSerializationModel)deserializer.Deserialize(tr));
                }
            }
            catch (DirectoryNotFoundException)
            {
                // A missing Config folder is created so that a later Serialize can write the file;
                // the settings stay unchanged for now.
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"\Config");
            }
            catch (FileNotFoundException)
            {
                // With no config file yet, the current static settings are kept as they are.
                return;
            }           			
		}

        public static void Serialize()
        {
            try

            {                
                XmlSerializer serializer = new XmlSerializer(typeof(SettingsXmlSerializationModel));

                // Copies the current static settings into the shared model just before writing, so
                // the file reflects the latest values.
                SetSettingsToXmlModel();

                using (TextWriter tw = new StreamWriter(configFilePath))
                {
                    serializer.Serialize(tw, settingsXmlSerializationModel);
                }

            }
            catch (IOException)
            {
                // Any write failure reaches the caller as a new IOException without the original's
                // message.
                throw new IOException();
            }           
        }
    }
}
