/*
 * Groups caption strings named for a title, buttons, data columns and context-menu entries into
 * one XML-serializable record, so a whole set can be loaded or saved at once; every persisted
 * member is a plain string with no logic.
 */
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace WpfReport.Model
{
    public class MainWindowLanguage
    {
        /// <summary>
        /// With IsNullable set, a null value is written as an empty element marked xsi:nil="true"
        /// instead of being left out, and it reads back as null.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string L_Title { get; set; }
        /// <summary>
        /// This member is not written to or read from XML, so it only holds a value assigned at run
        /// time.
        /// </summary>
        [XmlIgnore]
        public string L_TitleVer { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_ButtonOpen { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_ButtonSave { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_ButtonExport { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_DataExport { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_DataHydrant { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_DataNumber { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_DataDate { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_DataDuration { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_DataClient { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_CMenuClearClient { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_CMenuNewClient { get; set; }
        [XmlElement(IsNullable = true)]
        public string L_CMenuDelete { get; set; }
    }
}
