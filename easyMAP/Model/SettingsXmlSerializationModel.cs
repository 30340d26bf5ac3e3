/*
 * XmlSerializer shape for a Settings root element holding one child element per setting;
 * StaticSettingsModel.SetStaticSettings copies every field into the live static settings.
 */
using System.Xml;
using System.Xml.Serialization;

namespace easyMAP.Model
{
    /// <summary>
    /// An element absent from the XML leaves its property at its default, so ints read 0 and
    /// strings read null.
    /// </summary>
    [XmlRoot("Settings")]
    public class SettingsXmlSerializationModel
    {
        [XmlElement("Language")]
        public string Language { get; set; }

        [XmlElement("DecimalPrecision")]
        public int DecimalPrecision { get; set; }

        [XmlElement("CorrectedMapPrecision")]
        public int CorrectedMapPrecision { get; set; }

        [XmlElement("RpmTolerance")]
        public int RpmTolerance { get; set; }

        [XmlElement("TpsTolerance")]
        public int TpsTolerance { get; set; }

        [XmlElement("RpmDelay")]
        public int RpmDelay { get; set; }

        [XmlElement("TpsFilesPath")]
        public string TpsFilesPath { get; set; }

        [XmlElement("TargetFilesPath")]
        public string TargetFilesPath { get; set; }
    }
}
