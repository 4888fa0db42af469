/*
 * Carries a license GUID, a licensed flag and several text entries that are read from and written
 * to XML, plus run-time values such as ValidateResult that are kept out of the file.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace WpfReport.Model
{
    /// <summary>
    /// Persisted as XML under the root element TeldeviaLicense; members marked XmlIgnore are
    /// rebuilt or set at run time and never written.
    /// </summary>
    [Serializable]
    [XmlRoot("TeldeviaLicense")]
    public class License
    {
        [XmlIgnore]
        private string _guidCodeString;
        public Guid Code { get; set; }
        [XmlIgnore]
        public string GuidCodeString { get { return _guidCodeString; } set { _guidCodeString = value; } }
        
        public bool isLicensed { set; get; }
        [XmlIgnore]
        public string Licensed
        {
            get
            {
                // The flag becomes the text of a WPF Visibility value: a licensed state gives
                // "Hidden", and anything else, including the default false, gives "Visible".
                if (isLicensed == true) return "Hidden";
                else return "Visible";
            }
        }
        
        public string T_license { set; get; }
        public string L_InstructionText { set; get; }
        public string L_KeyInstruction { set; get; }
        public string B_CheckText { set; get; }
        [XmlIgnore]
        public string ValidateResult { set; get; }
        public string E_GuidInvalid { set; get; }
    }
}
