using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using GalaSoft.MvvmLight;


namespace WpfReport.Model
{
    #region SummaryReport
    /// <summary>
    /// Class that contains elements for convenience - more than file label, includes plot data
    /// </summary>
    public class SummaryReport
    {
        /// <summary>
        /// Gets or sets Title element title as string
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets Tester element tester as string
        /// </summary>
        public string Tester { get; set; }
        /// <summary>
        /// Gets or sets DateTest element dateTest as string
        /// </summary>
        public string DateTest { get; set; }
        /// <summary>
        /// Gets or sets Label element label as SummaryTable
        /// </summary>
        public SummaryTable Label { get; set; }
        /// <summary>
        /// Gets or sets Label element dataTable as collection of SummaryTable
        /// </summary>
        public ObservableCollection<SummaryTable> DataTable { get; set; }
        /// <summary>
        /// Gets or sets License element license
        /// </summary>
        public License License { get; set; }
    }
    /// <summary>
    /// Class used to display in datagrid on a report
    /// </summary>
    public class SummaryTable
    {
        /// <summary>
        /// Gets or sets Number element number
        /// </summary>
        [XmlElement(IsNullable = true)] //Null can happen the string XML converter default to zero for string
        public string Number { get; set; }
        /// <summary>
        /// Gets or sets Hydrant element hydrantNum
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Hydrant { get; set; }
        /// <summary>
        /// Gets or sets Location element location
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Location { get; set; }
        /// <summary>
        /// Gets or sets GPS coordinates element hydrantNum
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string GPS { get; set; }
        /// <summary>
        /// Gets or sets StaticPressure element staticPressure
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string StaticPressure { get; set; }
        /// <summary>
        /// Gets or sets FlowRate element flowRate
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string FlowRate { get; set; }
        /// <summary>
        /// Gets or sets TestResult element testResult
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string TestResult { get; set; }
        /// <summary>
        /// Gets or sets Condition element condition
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Condition { get; set; }
    }
    #endregion

    /// <summary>
    /// Class that contains elements for convenience - used for indexing when reading a recorded teldevia file entry
    /// </summary>
    public class AppData
    {
        /// <summary>
        /// Header component of data file
        /// </summary>
        public Head Header { get; set; }
        /// <summary>
        /// Company component of data file
        /// </summary>
        public TestCompany Company { get; set; }
        /// <summary>
        /// Client component of data file
        /// </summary>
        public Client LastClient { get; set; }
        /// <summary>
        /// Test report component of data file
        /// </summary>
        public TestReport TestReport { get; set; }
        /// <summary>
        /// Multilangual element of the datafile (Static UI elements)
        /// </summary>
        public MainWindowLanguage MainWinLabel { get; set; }
        /// <summary>
        /// Record component of a teldevia file
        /// </summary>
        public TeldeviaFile Record { get; set; }
        /// <summary>
        /// License vieWModel handles license and exposes state in main window
        /// </summary>
        public License License { get; set; }
    }

    /// <summary>
    /// This class is the test report XML element for the test name and protocol store
    /// </summary>
    public class TestReport : ViewModelBase
    {
        /// <summary>
        /// Backer field of the TestName label
        /// </summary>
        private string testName;
        /// <summary>
        /// Backer field of the TestProtocol text
        /// </summary>
        private string testProtocol;

        /// <summary>
        /// Gets or sets hydrant test Name element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string TestName
        {
            // TestReport is written and read by XmlSerializer. IsNullable makes a null string a
            // nil element instead of dropping it, so null and empty text come back from a save as
            // different values.
            get { return testName; }
            set
            {
                testName = value;
                // Raised on every set, even when the value is unchanged. The name must match the
                // property exactly or bindings will not refresh.
                RaisePropertyChanged("TestName");
            }
        }
        /// <summary>
        /// Gets or sets Test Protocol - describes equipment and tests carried out
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string TestProtocol
        {
            get { return testProtocol; }
            set
            {
                testProtocol = value;
                RaisePropertyChanged("TestProtocol");
            }
        }
    }
    /// <summary>
    /// This class is the test company XML element for the company name, address store
    /// </summary>
    public class TestCompany : ViewModelBase
    {

        /// <summary>
        /// Backer field of Name
        /// </summary>
        private string name;
        /// <summary>
        /// Backer field of Address
        /// </summary>
        private string address;
        /// <summary>
        /// Backer field of Contact
        /// </summary>
        private string contact;
        /// <summary>
        /// Backer field of Examiner
        /// </summary>
        private string examiner;

        /// <summary>
        /// Gets or sets Name element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Name
        {
            // TestCompany follows the same pattern as TestReport: each setter stores the value and
            // raises a change named after its property.
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }
        /// <summary>
        /// Gets or sets Address element number
        /// </summary>

        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                RaisePropertyChanged("Address");
            }
        }
        /// <summary>
        /// Gets or sets Contact element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Contact
        {
            get { return contact; }
            set
            {
                contact = value;
                RaisePropertyChanged("Contact");
            }
        }
        /// <summary>
        /// Gets or sets Examiner element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Examiner
        {
            get { return examiner; }
            set
            {
                examiner = value;
                RaisePropertyChanged("Examiner");
            }
        }
    }

    #region Head class
    /// <summary>
    /// Header element of the program datafile (Static UI elements)
    /// </summary>
    public class Head : ViewModelBase
    {
        /// <summary>
        /// Backer field for Reporttitle
        /// </summary>
        private string reportTitle;
        /// <summary>
        /// Backer field for Company
        /// </summary>
        private string _company;
        /// <summary>
        /// Backer field for Created
        /// </summary>
        private string _created;
        /// <summary>
        /// Backer field for Client
        /// </summary>
        private string _client;
        /// <summary>
        /// Backer field for TestSummaryLabel
        /// </summary>
        private string testSummaryLabel;
        /// <summary>
        /// Backer field for TeldeviaFilePath
        /// </summary>
        private string _teldeviaFilePath;
        /// <summary>
        /// Backer field for SatPressureLabel
        /// </summary>
        private string statPres;
        /// <summary>
        /// Backer field for FlowRateLabel
        /// </summary>
        private string flowRateLabel;
        /// <summary>
        /// Backer field for TestResultLabel
        /// </summary>
        private string testResultLabel;
        /// <summary>
        /// Backer field for ContextMenuPlotClear
        /// </summary>
        private string contextMenuPlotClear;
        /// <summary>
        /// Backer field for x Axis tooltip
        /// </summary>
        private string xAxisLabel;
        /// <summary>
        /// Backer field for min range
        /// </summary>
        private string minXRangeLabel;
        /// <summary>
        /// Backer field for max range
        /// </summary>
        private string maxXRangeLabel;
        /// <summary>
        /// Backer field for left max range
        /// </summary>
        private string maxLRangeLabel;
        /// <summary>
        /// Backer field for right max range
        /// </summary>
        private string maxRRangeLabel;
        /// <summary>
        /// Backer field for x range
        /// </summary>
        private string xRangeLabel;
        /// <summary>
        /// Backer field for y range
        /// </summary>
        private string yRangeLabel;
        /// <summary>
        /// Backer field for exam carried out
        /// </summary>
        private string examCarriedLabel;
        /// <summary>
        /// Backer field for Y left axis label tooltip
        /// </summary>
        private string yAxisLeftLabel;
        /// <summary>
        /// Backer field for Y right axis label tooltip
        /// </summary>
        private string yAxisRightLabel;
        /// <summary>
        /// Backer field of the TestCompany data label
        /// </summary>
        [XmlElement(IsNullable = true)]
        private TestCompany labelCompany;
        /// <summary>
        /// Backer field of the TestReport data label
        /// </summary>
        [XmlElement(IsNullable = true)]
        private TestReport labelReport;
        /// <summary>
        /// Backer field of LabelClient typed Client
        /// </summary>
        [XmlElement(IsNullable = true)]
        private Client labelClient;
        /// <summary>
        /// Backer field of the TeldeviaFileLabel record specific data label
        /// </summary>
        private TeldeviaFileLabel labelResult;

        /// <summary>
        /// Gets or sets Reporttitle element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string ReportTitle
        {
            // Head holds the label text loaded from the data file. Replacing a label here updates
            // any bound element through the change notification.
            get { return reportTitle; }
            set
            {
                reportTitle = value;
                RaisePropertyChanged("ReportTitle");
            }
        }
        /// <summary>
        /// Gets or sets Company element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Company
        {
            get { return _company; }
            set
            {
                _company = value;
                RaisePropertyChanged("Company");
            }
        }
        /// <summary>
        /// Gets or sets Created element createdLabel
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Created
        {
            get { return _created; }
            set
            {
                _created = value;
                RaisePropertyChanged("Created");
            }
        }
        /// <summary>
        /// Expiry date (unused) Gets or sets Created element createdLabel
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public DateTime? Expire { get; set; }
        /// <summary>
        /// Gets or sets Client element client
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Client
        {
            get { return _client; }
            set
            {
                _client = value;
                RaisePropertyChanged("Client");
            }
        }
        /// <summary>
        /// Gets or sets Client element testSummaryLabel
        /// </summary>
        public string TestSummaryLabel
        {
            // TestSummaryLabel has no XmlElement attribute, so a null value is omitted on save
            // instead of written as nil, and still reads back as null.
            get { return testSummaryLabel; }
            set
            {
                testSummaryLabel = value;
                RaisePropertyChanged("TestSummaryLabel");
            }
        }
        /// <summary>
        /// Gets or sets Client element teldeviaFilePath
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string TeldeviaFilePath
        {
            get { return _teldeviaFilePath; }
            set
            {
                _teldeviaFilePath = value;
                RaisePropertyChanged("TeldeviaFilePath");
            }
        }
        /// <summary>
        /// Gets or sets StatPres element statPres
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string StatPres
        {
            get { return statPres; }
            set
            {
                statPres = value;
                RaisePropertyChanged("StatPres");
            }
        }
        /// <summary>
        /// Gets or sets FlowRateLabel element flowRateLabel
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string FlowRateLabel
        {
            get { return flowRateLabel; }
            set
            {
                flowRateLabel = value;
                RaisePropertyChanged("FlowRateLabel");
            }
        }
        /// <summary>
        /// Gets or sets TestResultLabel element testResultLabel
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string TestResultLabel
        {
            get { return testResultLabel; }
            set
            {
                testResultLabel = value;
                RaisePropertyChanged("TestResultLabel");
            }
        }
        /// <summary>
        /// Gets or sets context menu plot clear context menu 
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string ContextMenuPlotClear
        {
            get { return contextMenuPlotClear; }
            set
            {
                contextMenuPlotClear = value;
                RaisePropertyChanged("ContextMenuPlotClear");
            }
        }

        /// <summary>
        /// Gets or sets resultLabel element testResultLabel
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string ResultsLabel { get; set; }
        /// <summary>
        /// Gets or sets Comments element commentsLabel
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string CommentsLabel { get; set; }
        /// <summary>
        /// Gets or sets buttons the x axis indicator tool tip translation
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string XAxisLabel
        {
            // ResultsLabel and CommentsLabel above are auto-properties and raise no change, so
            // bindings show only the value present when they first read it.
            get { return xAxisLabel; }
            set
            {
                xAxisLabel = value;
                RaisePropertyChanged("XAxisLabel");
            }
        }
        /// <summary>
        /// Gets or sets buttons the min range translation 
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string MinXRangeLabel
        {
            get { return minXRangeLabel; }
            set
            {
                minXRangeLabel = value;
                RaisePropertyChanged("MinXRangeLabel");
            }
        }
        /// <summary>
        /// Gets or sets buttons the max range translation 
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string MaxXRangeLabel
        {
            get { return maxXRangeLabel; }
            set
            {
                maxXRangeLabel = value;
                RaisePropertyChanged("MaxXRangeLabel");
            }
        }
        /// <summary>
        /// Gets or sets buttons the left max range translation 
        /// </summary>
        public string MaxLRangeLabel
        {
            // MaxLRangeLabel, MaxRRangeLabel, XRangeLabel and YRangeLabel likewise carry no
            // XmlElement attribute, so null is omitted on save rather than written as nil.
            get { return maxLRangeLabel; }
            set
            {
                maxLRangeLabel = value;
                RaisePropertyChanged("MaxLRangeLabel");
            }
        }
        /// <summary>
        /// Gets or sets buttons the right max range translation 
        /// </summary>
        public string MaxRRangeLabel
        {
            get { return maxRRangeLabel; }
            set
            {
                maxRRangeLabel = value;
                RaisePropertyChanged("MaxRRangeLabel");
            }
        }
        /// <summary>
        /// Gets or sets buttons the x range translation 
        /// </summary>
        public string XRangeLabel
        {
            get { return xRangeLabel; }
            set
            {
                xRangeLabel = value;
                RaisePropertyChanged("XRangeLabel");
            }
        }
        /// <summary>
        /// Gets or sets buttons the y range translation 
        /// </summary>
        public string YRangeLabel
        {
            get { return yRangeLabel; }
            set
            {
                yRangeLabel = value;
                RaisePropertyChanged("YRangeLabel");
            }
        }
        /// <summary>
        /// Gets or sets buttons the exam carried out translation 
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string ExamCarriedLabel
        {
            get { return examCarriedLabel; }
            set
            {
                examCarriedLabel = value;
                RaisePropertyChanged("ExamCarriedLabel");
            }
        }
        /// <summary>
        /// Gets or sets Y left Axis tooltip translation 
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string YAxisLeftLabel
        {
            get { return yAxisLeftLabel; }
            set
            {
                yAxisLeftLabel = value;
                RaisePropertyChanged("YAxisLeftLabel");
            }
        }
        /// <summary>
        /// Gets or sets Y rightt Axis tooltip translation 
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string YAxisRightLabel
        {
            get { return yAxisRightLabel; }
            set
            {
                yAxisRightLabel = value;
                RaisePropertyChanged("YAxisRightLabel");
            }
        }


        /// <summary>
        /// Gets or sets the array of informational label strings that are written to file (test company)
        /// </summary>
        public TestCompany LabelCompany
        {
            // Replacing the whole label object raises LabelCompany. Changes to its own properties
            // are raised by the TestCompany itself.
            get { return labelCompany; }
            set
            {
                labelCompany = value;
                RaisePropertyChanged("LabelCompany");
            }
        }
        /// <summary>
        /// Gets or sets the array of informational label strings that are written to file (test report)
        /// </summary>
        public TestReport LabelReport
        {
            get { return labelReport; }
            set
            {
                labelReport = value;
                RaisePropertyChanged("LabelReport");
            }
        }
        /// <summary>
        /// Gets or sets the array of informational label strings that are written to file (client)
        /// </summary>
        public Client LabelClient
        {
            get { return labelClient; }
            set
            {
                labelClient = value;
                RaisePropertyChanged("LabelClient");
            }
        }
        /// <summary>
        /// Gets or sets the array of informational label strings that are written to file (record result)
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public TeldeviaFileLabel LabelResult
        {
            // TeldeviaFileLabel properties are plain auto-properties without notifications, so
            // only replacing the whole object refreshes bindings on them.
            get { return labelResult; }
            set
            {
                labelResult = value;
                RaisePropertyChanged("LabelResult");
            }
        }
        /// <summary>
        /// Gets or sets the summary table of string appropriate table headers
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public SummaryTable LabelSR { get; set; }

    }
    #endregion
    #region Client Class
    /// <summary>
    /// This class is the client XML element for the client name, address store
    /// </summary>
    public class Client : ViewModelBase
    {
        /// <summary>
        /// Backer field of the client name
        /// </summary>
        private string _customer;
        /// <summary>
        /// Backer field of the client Address
        /// </summary>
        private string _address;
        /// <summary>
        ///  Client identifier, may not be needed - first 4 digits of order number?
        /// </summary>
        private string _clientid;
        /// <summary>
        /// Order Identifier, required 9 digit - recommended format from data report. 
        /// </summary>
        private string _orderid;
        /// <summary>
        /// Date of order, beginning of test
        /// </summary>
        private string dateLabel;
        /// <summary>
        /// Date of test
        /// </summary>
        private DateTime testDate = new DateTime();

        /// <summary>
        /// Gets or sets customer element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Customer
        {
            get { return _customer; }
            set
            {
                _customer = value;
                RaisePropertyChanged("Customer");
            }
        }
        /// <summary>
        /// Gets or sets Address element address
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                RaisePropertyChanged("Address");
            }
        }
        /// <summary>
        /// Gets or sets clientid element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string ClientID
        {
            get { return _clientid; }
            set
            {
                _clientid = value;
                RaisePropertyChanged("ClientID");
            }
        }
        /// <summary>
        /// Gets or sets NO element number
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string OrderID
        {
            // Any text is accepted; nothing here enforces a length or digits.
            get { return _orderid; }
            set
            {
                _orderid = value;
                RaisePropertyChanged("OrderID");
            }
        }
        /// <summary>
        /// Gets or sets Date element dateLabel
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen the string XML converter default to zero for string
        public string DateLabel
        {
            get { return dateLabel; }
            set
            {
                dateLabel = value;
                RaisePropertyChanged("DateLabel");
            }
        }
        /// <summary>
        /// Gets or sets the date of the test
        /// </summary>
        public DateTime TestDate
        {
            // TestDate is the date written to the file. TestdateString is ignored by XmlSerializer
            // and only formats or parses this value.
            get { return testDate; }
            set
            {
                // No change is raised here, so a binding on TestdateString shows a date set
                // through TestDate only when it next reads the getter.
                testDate = value;
            }
        }
        /// <summary>
        /// Get or set the representation of a date as string
        /// </summary>
        [XmlIgnore]  //without xmlIgnore, it seems to write out StartTimeString on client serialise
        public string TestdateString
        {
            get
            {
                // DateTime.MinValue, as from new DateTime() or a file without a TestDate element,
                // counts as unset. The first read replaces it with the current date and time, so
                // reading this property changes TestDate.
                if (testDate == DateTime.MinValue)
                {//not been priviously initialised - maybe only for premade files. 
                    testDate = DateTime.Now;
                }
                // '/' in the format is the current culture's date separator. For example, 3
                // January 2000 gives "03/01/2000", or "03.01.2000" where the separator is a dot.
                // Day always comes before month.
                return testDate.ToString("dd/MM/yyyy");
            }
            set
            {
                try
                {
                    // One or two digit day and month are accepted, so "03/01/2000" and "3/1/2000"
                    // both give 3 January 2000 at midnight. A two-digit year such as "00" is
                    // expanded by the calendar's TwoDigitYearMax. DateTimeStyles.None rejects
                    // leading or trailing spaces.
                    testDate = DateTime.ParseExact(value, new[] { "d/M/yyyy", "d/M/yy" }, CultureInfo.CurrentCulture, DateTimeStyles.None);
                }
                catch
                {
                    //Text not in the shown day/month/year form, e.g. '2000-01-03', keeps the date.
                }
                // Raised even when parsing failed, so the bound box re-reads the getter and shows
                // the kept date again.
                RaisePropertyChanged("TestdateString");
            }
        }
    }
    #endregion


    /// <summary>
    /// Wrapping class for wrapping a collection of TeldeviaFile instances as an XML File, i.e. saved recorded teldevia file.
    /// </summary>
    public class WrapTeldeviaFile
    {
        /// <summary>
        /// Populated collection of TeldeviaFiles
        /// </summary>
        [XmlArray("Data")]
        [XmlArrayItem(Type = typeof(TeldeviaFile), ElementName = "TeldeviaFile")]
        public ObservableCollection<TeldeviaFile> Data { get; set; }
    }

    #region TeldeviaFileLabel
    /// <summary>
    /// Used to encapsulate specific data relating to a particular recorded file. 
    /// </summary>
    public class TeldeviaFileLabel : ViewModelBase
    {
        /// <summary>
        ///  Serialised as the specific hydrant number for the hydrant under test
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen with a hydrant not linked to the map point. 
        public string HydrantNum { get; set; }
        /// <summary>
        /// Serialised within the header and later indexed by index 
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen with a hydrant not linked to the map point. 
        public string Location { get; set; }
        /// <summary>
        /// Reference notes for use in e.g. overnight test. 
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen when no notes were entered. 
        public string Info { get; set; }
        /// <summary>
        ///  Serialised as the time when the test is finished
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen with a non-initialised data structure. 
        public string DateTimeOfTest { get; set; }
        /// <summary>
        ///  Serialised as the meter used in the test
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen a hydrant exists that has not been tested. 
        public string Meter { get; set; }
        /// <summary>
        ///  Serialised as the meter used in the test to record the serial number of
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen a hydrant exists that has not been tested.
        public string Serial { get; set; }
        /// <summary>
        ///  Serialised as the pass/fail result
        /// </summary>
        [XmlElement(IsNullable = true)]  //Null can happen a hydrant exists that has not been tested.
        public string Result { get; set; }

        /// <summary>
        ///  Serialised as the GPS coordinate location of the hydrant under test
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string GPS { get; set; }

        /// <summary>
        ///  Serialised as the static pressure
        /// </summary>
        [XmlElement(IsNullable = true)] //Null can happen a hydrant not linked to the map point. 
        public string StaticPressure { get; set; }

        /// <summary>
        ///  Serialised as the dynamic pressure
        /// </summary>
        [XmlElement(IsNullable = true)] //Null can happen a hydrant not linked to the map point. 
        public string DynamicPressure { get; set; }

        /// <summary>
        ///  Serialised as the flow rate
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string FlowRate { get; set; }
    }
    #endregion
}
