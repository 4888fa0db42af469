/*
 * Represents one recording: its header values, a client, result texts, the sample list and chart
 * range settings, with change notification through ViewModelBase. Setters of stored values raise
 * PropertyChanged. The XmlIgnore members are string views that parse or format those values for
 * display; several have empty setters, so they can be bound but never change anything. The Val
 * range properties are persisted and validated against each other, while their string twins accept
 * "auto" to clear a limit. Header supplies the labels used by the axis strings.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Xml.Serialization;

namespace WpfReport.Model
{
    [XmlRoot("TeldeviaFile")]
    public class TeldeviaFile : GalaSoft.MvvmLight.ViewModelBase
    {
        private bool export;
        private string name;
        private int number;
        private DateTime date;
        private string info;
        private string additionalNote;
        private string gPS;
        private string serial;
        /// <summary>
        /// Used as milliseconds per sample: RecordDuration and the reader's TimeBase both multiply
        /// by it and divide by 1000 to get seconds.
        /// </summary>
        private double sampleRate;
        /// <summary>
        /// Holds a character code: 98 maps to Bar and 112 to Psi in the unit strings, and any other
        /// value gives no unit text.
        /// </summary>
        private int pressureUnit;
        private int flowUnit;
        private int flowConversion;
        private double targetValue;
        
        private Head header;

        private Client client;

        private string measureFlow;
        private string measurePres;
        private string testResult;

        private Visibility rangeVis;
        private int? rangeMinVal;
        private int? rangeMaxVal;
        private int? rangeLMaxVal;
        private double? rangeRMaxVal;

        public bool Export { get { return export; } set { export = value; RaisePropertyChanged(() => Export); } }
        public string Name { get { return name; } set { name = value; RaisePropertyChanged(() => Name); } }
        public int Number { get { return number; } set { number = value; RaisePropertyChanged(() => Number); } }
        [XmlIgnore]
        public string NumberS
        {
            get
            {
                // Zero or negative numbers show as blank. A setter value that fails int.Parse
                // leaves Number unchanged but still raises NumberS.
                if (number > 0) return number.ToString();
                else return "";
            }
            set
            {
                try { Number = int.Parse(value); }
                catch { }
                RaisePropertyChanged(() => NumberS);
            }
        }
        public DateTime Date { get { return date; } set { date = value; RaisePropertyChanged(() => Date); } }
        [XmlIgnore]
        public string DateString
        {
            get
            {
                // "/" here stands for the current culture's date separator, and the setter below
                // parses with the same culture.
                return Date.ToString("dd/MM/yy HH:mm");
            }
            set
            {
                try {
                    // Accepts day-first dates with two- or four-digit years, with or without a
                    // time, such as "5/3/24 9:30". Only the date part is kept and the existing
                    // hour, minute and second are reused, so a typed time is dropped. Text that
                    // cannot be parsed is ignored.
                    DateTime v = DateTime.ParseExact(value, new[] { "d/M/yy H:mm", "d/M/yy", "d/M/yyyy H:mm", "d/M/yyyy" }, CultureInfo.CurrentCulture, DateTimeStyles.None);
                    Date = new DateTime(v.Year,v.Month,v.Day, Date.Hour, Date.Minute, Date.Second);
                }
                catch { }

            }
        }
        [XmlIgnore]
        public string TimeString
        {
            get
            {
                return Date.ToShortTimeString();
            }
            set
            {
                try
                {
                    // Only the time of day comes from the parsed text and the date part comes from
                    // the current Date, so "14:05" keeps the day and sets 14:05:00.
                    DateTime v = DateTime.Parse(value);
                    Date = new DateTime(Date.Year, Date.Month, Date.Day, v.Hour, v.Minute, v.Second);
                }
                catch { }
            }
        }
        public string Info { get { return info; } set { info = value; RaisePropertyChanged(() => Info); } }
        public string AdditionalNote { get { return additionalNote; } set { additionalNote = value; RaisePropertyChanged(() => AdditionalNote); } }
        public string GPS { get { return gPS; } set { gPS = value; RaisePropertyChanged(() => GPS); } }
        public string Serial { get { return serial; } set { serial = value; RaisePropertyChanged(() => Serial); } }
        public double SampleRate { get { return sampleRate; } set { sampleRate = value; RaisePropertyChanged(() => SampleRate); } }
        public int PressureUnit { get { return pressureUnit; } set { pressureUnit = value; RaisePropertyChanged(() => PressureUnit); } }
        public int FlowUnit { get { return flowUnit; } set { flowUnit = value; RaisePropertyChanged(() => FlowUnit); } }
        public int FlowConversion { get { return flowConversion; } set { flowConversion = value; RaisePropertyChanged(() => FlowConversion); } }
        public double TargetValue { get { return targetValue; } set { targetValue = value; RaisePropertyChanged(() => TargetValue); } }
        [XmlIgnore]
        public string PressureUnitString
        {
            get
            {
                string s = "";
                if (PressureUnit == 98) s = "Bar";
                if (PressureUnit == 112) s = "Psi";
                return s;
            }
            set { }
        }
        [XmlIgnore]
        public string FlowUnitString
        {
            get
            {
                string s = "";

                // Only FlowUnit 1 and 2 produce text. Unit 1 gets a bracketed conversion: 1 gives
                // L/sec, 2 gives M3/hr, and every other code gives L/min. Unit 2 replaces that
                // with G/min.
                if (FlowUnit == 1)
                {
                    if (FlowConversion == 0) s += "(L/min)";
                    else if (FlowConversion == 1) s += "(L/sec)";
                    else if (FlowConversion == 2) s += "(M3/hr)";
                    else if (FlowConversion == 3) s += "(L/min)";
                    else s += "(L/min)";

                }
                if (FlowUnit == 2) s = "G/min";
                return s;
            }
            set
            { }
        }
        [XmlIgnore]
        public string FlowAxisString
        {
            get
            {
                string s = "";


                // Without a Header the result is empty; otherwise the left axis label gets the
                // same unit suffix as FlowUnitString, after a space.
                if (Header != null)
                {
                    s = Header.YAxisLeftLabel;
                    if (FlowUnit == 1)
                    {
                        if (FlowConversion == 0) s += " (L/min)";
                        else if (FlowConversion == 1) s += " (L/sec)";
                        else if (FlowConversion == 2) s += " (M3/hr)";
                        else if (FlowConversion == 3) s += " (L/min)";
                        else s += " (L/min)";
                    }

                    if (FlowUnit == 2) s += " (G/min)";
                }
                return s;
            }
            set { }
        }
        [XmlIgnore]
        public string PressureAxisString
        {
            get
            {
                // Unlike FlowAxisString, this reads Header with no null check, so Header has to be
                // set before the property is read.
                string s = Header.YAxisRightLabel;
                if (PressureUnit == 98) s += " (Bar)";
                if (PressureUnit == 112) s += " (Psi)";
                return s;
            }
            set { }
        }
        [XmlIgnore]
        public string RecordDuration
        {
            get
            {
                // Hours come from TotalHours, so they pass 24 instead of wrapping. For example,
                // 500 ms × 7200 samples / 1000 = 3600 s gives "01:00:00", and 100000 s gives
                // "27:46:40".
                TimeSpan timespan = TimeSpan.FromSeconds(SampleRate * Samples.Count / 1000);
                
                return ((int)timespan.TotalHours).ToString("00") + timespan.ToString(@"\:mm\:ss");
            }
            set { }
        }
        /// <summary>
        /// Both the wrapper element and each item element are named Samples in the XML.
        /// </summary>
        [XmlArray("Samples")]
        [XmlArrayItem(typeof(TeldeviaSample), ElementName = "Samples")]
        public ObservableCollection<TeldeviaSample> Samples { set; get; }
        public Head Header { get { return header; } set { header = value; RaisePropertyChanged(() => Header); } }
        public Client Client { get { return client; } set { client = value; RaisePropertyChanged(() => Client); } }

        public string MeasureFlow { get { return measureFlow; } set { measureFlow = value; RaisePropertyChanged(() => MeasureFlow); } }
        public string MeasurePres { get { return measurePres; } set { measurePres = value; RaisePropertyChanged(() => MeasurePres); } }
        public string TestResult { get { return testResult; } set { testResult = value; RaisePropertyChanged(() => TestResult); } }
        #region Chart ranges

        [XmlIgnore]
        public Visibility RangeVis    { get { return rangeVis; } set { rangeVis = value; RaisePropertyChanged(() => RangeVis); } }
        /// <summary>
        /// A new minimum is stored only if it is below a set maximum; an equal or larger value is
        /// silently dropped and no notification fires. With max 100, setting 100 is ignored and 50
        /// is kept. Null always clears the limit. The notification goes to the RangeMin string
        /// view, not to this property.
        /// </summary>
        public int? RangeMinVal       { get { return rangeMinVal; } set{ if (value.HasValue)
                                                                            { if (rangeMaxVal.HasValue)
                                                                                  {if (rangeMaxVal.Value > value.Value) {rangeMinVal = value; RaisePropertyChanged(() => RangeMin);}}
                                                                                else { rangeMinVal = value; RaisePropertyChanged(() => RangeMin); }}
                                                                         else { rangeMinVal = value; RaisePropertyChanged(() => RangeMin); }} }
        /// <summary>
        /// Mirrors RangeMinVal: a maximum is kept only when it exceeds a set minimum, null always
        /// clears it, and RangeMax is the property notified.
        /// </summary>
        public int? RangeMaxVal       { get { return rangeMaxVal; } set{ if (value.HasValue)
                                                                         { if (rangeMinVal.HasValue)
                                                                                      { if (rangeMinVal.Value < value.Value) { rangeMaxVal = value; RaisePropertyChanged(() => RangeMax); } }
                                                                           else { rangeMaxVal = value; RaisePropertyChanged(() => RangeMax); } }
                                                                       else {rangeMaxVal = value;RaisePropertyChanged(() => RangeMax);}} }
        [XmlIgnore]
        public string RangeMin        { get { return rangeMinVal.HasValue ? rangeMinVal.Value.ToString() : ""; }
                                        // Text containing "auto" in any letter case clears the
                                        // limit, and so does text that is not an integer. Either
                                        // way the value goes through RangeMinVal's check, and
                                        // RangeMin is raised so the view shows the stored value
                                        // again.
                                        set { if (value.ToLower().Contains("auto")) RangeMinVal = null;
                                              else { try { RangeMinVal = Convert.ToInt32(value, CultureInfo.InvariantCulture); } catch { RangeMinVal = null; } }
                                              RaisePropertyChanged(() => RangeMin);} }
        [XmlIgnore]
        public string RangeMax        { get { return rangeMaxVal.HasValue ? rangeMaxVal.Value.ToString() : ""; }
                                        set { if (value.ToLower().Contains("auto")) RangeMaxVal = null;
                                              else { try { RangeMaxVal = Convert.ToInt32(value, CultureInfo.InvariantCulture); } catch { RangeMaxVal = null; } }
                                              RaisePropertyChanged(() => RangeMax); } }
        /// <summary>
        /// Both branches store the value, so any number or null is accepted without a check against
        /// another limit.
        /// </summary>
        public int? RangeLMaxVal      { get { return rangeLMaxVal; } set{ if (value.HasValue) { rangeLMaxVal = value; RaisePropertyChanged(() => RangeLMax); }
                                                                          else { rangeLMaxVal = value; RaisePropertyChanged(() => RangeLMax); }} }
        public double? RangeRMaxVal   { get { return rangeRMaxVal; } set{ if (value.HasValue) { rangeRMaxVal = value; RaisePropertyChanged(() => RangeRMax); }
                                                                          else { rangeRMaxVal = value; RaisePropertyChanged(() => RangeRMax); }} }
        [XmlIgnore]
        public string RangeLMax       { get { return rangeLMaxVal.HasValue ? rangeLMaxVal.Value.ToString() : ""; }
                                        set{
                                            if (value.ToLower().Contains("auto")) RangeLMaxVal = null;
                                            else { try { RangeLMaxVal = Convert.ToInt32(value, CultureInfo.InvariantCulture); } catch { RangeLMaxVal = null; } }
                                              RaisePropertyChanged(() => RangeLMax);} }
        [XmlIgnore]
        public string RangeRMax       { get { return rangeRMaxVal.HasValue ? rangeRMaxVal.Value.ToString(CultureInfo.InvariantCulture) : ""; }
                                        set{
                                            if (value.ToLower().Contains("auto")) RangeRMaxVal = null;
                                            else { try { RangeRMaxVal = Convert.ToDouble(value, CultureInfo.InvariantCulture); } catch { RangeRMaxVal = null; } }
                                            RaisePropertyChanged(() => RangeRMax); } }

        #endregion

    }
}
