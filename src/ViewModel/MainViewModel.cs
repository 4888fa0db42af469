/*
 * Loads saved settings from XML at startup, or a bundled default language file on first run, then
 * checks a binary license file and offers a license dialog when needed. It exposes commands to
 * open measurement records, save and reopen workspaces, pick points on pressure and flow charts,
 * and export PDF reports. The shared AppData in Doc holds the header labels, company, client and
 * license. The constructor fills it, each record takes its Header when it becomes current, and the
 * closing command writes it back to XML. Export fills XAML page templates through their
 * DataContext, turns each one-page document into a PDF by way of a temporary XPS file, merges the
 * pieces into one PDF and deletes them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Deployment.Application;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using My.Extentions;
using WpfReport.Model;
using PdfSharp.Xps;
using iTextSharp.text;
using iTextSharp.text.pdf;
using License = WpfReport.Model.License;

namespace WpfReport.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as an empty AppData so that if deserialization throws before assigning Doc, the
        /// catch block can still fill in the missing sections on a real object.
        /// </summary>
        public AppData Doc { get; set; } = new AppData();

        private Service service;

        private RelayCommand<CancelEventArgs> _closingCommand;

        private FixedDocument _FixedDoc;

        /// <summary>
        /// Holds the most recently loaded template page; each export run overwrites it.
        /// </summary>
        public PageContent pc { get; set; }

        public MainViewModel()
        {
            service = new Service();
            try
            {
                // fill out header data using
                string folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                // The same file name is written by OnClosingCommand, so whatever is saved on close
                // is what gets loaded here at the next start.
                string settingsName = "tsirepdata_user_3.xml";
                string settingsPath = Path.Combine(folder, settingsName);

                // The culture name is tested below with Contains("de"), so names such as "de-DE"
                // or "de-CH" select the German default file.
                var culture = Thread.CurrentThread.CurrentCulture; // This will be "de" for "Germany"

                // First run, with no saved user file: the working directory and all its subfolders
                // are searched for the default files. The English file is required and the German
                // one is preferred for a German culture. With culture "de-DE" and both files
                // found, deFiles[0] is used; with "en-US", enFiles[0]; with no English file the
                // throw sends control to the catch block, which builds empty defaults.
                if (!File.Exists(settingsPath))
                {
                    string defaultEn = "teldevia3_Default_en.xml";
                    string defaultDe = "teldevia3_Default_de.xml";
                    folder = Environment.CurrentDirectory;
                    string[] enFiles = Directory.GetFiles(folder, defaultEn, SearchOption.AllDirectories);
                    string[] deFiles = Directory.GetFiles(folder, defaultDe, SearchOption.AllDirectories);
                    if (enFiles.Count() == 0)
                    {
                        throw new FileNotFoundException("Cannot find Language: " + folder);
                    }
                    settingsPath = enFiles[0];
                    if (culture.Name.Contains("de") && deFiles.Count() > 0)
                    {
                        settingsPath = deFiles[0];
                    }
                }

                XmlSerializer serializer = new XmlSerializer(typeof(AppData));

                using (StreamReader reader = new StreamReader(settingsPath))
                {
                    // Sections absent from the XML deserialize as null. The checks below replace
                    // them with empty objects so bindings, the title line and the export code,
                    // which reads Doc.Header.LabelSR for example, never dereference null.
                    Doc = (AppData)serializer.Deserialize(reader);
                    if (Doc.Company == null)
                    {
                        Doc.Company = new TestCompany();
                    }
                    if (Doc.Header == null)
                    {
                        Doc.Header = new Head();
                    }
                    if (Doc.LastClient == null)
                    {
                        Doc.LastClient = new Client();
                    }
                    if (Doc.TestReport == null)
                    {
                        Doc.TestReport = new TestReport();
                    }

                    if (Doc.MainWinLabel == null)
                    {
                        Doc.MainWinLabel = new MainWindowLanguage();
                    }

                    if (Doc.Header.LabelCompany == null)
                    {
                        Doc.Header.LabelCompany = new TestCompany();
                    }
                    if (Doc.Header.LabelReport == null)
                    {
                        Doc.Header.LabelReport = new TestReport();
                    }
                    if (Doc.Header.LabelClient == null)
                    {
                        Doc.Header.LabelClient = new Client();
                    }
                    if (Doc.Header.LabelResult == null)
                    {
                        Doc.Header.LabelResult = new TeldeviaFileLabel();
                    }
                    if (Doc.Header.LabelSR == null)
                    {
                        Doc.Header.LabelSR = new SummaryTable();
                    }

                    // A settings file without a license section starts unlicensed; the license
                    // file check below may then overwrite isLicensed and Code.
                    if (Doc.License == null)
                    {
                        Doc.License = new License();
                        Doc.License.isLicensed = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The fallback recreates the top-level sections but not the Header label objects,
                // and puts placeholder text into the header's client and company fields.
                MessageBox.Show("Error: " + ex.Message);
                if (Doc.Header == null)
                {
                    Doc.Header = new Head();
                }
                if (Doc.LastClient == null)
                {
                    Doc.LastClient = new Client();
                }
                if (Doc.Company == null)
                {
                    Doc.Company = new TestCompany();
                }
                if (Doc.TestReport == null)
                {
                    Doc.TestReport = new TestReport();
                }
                if (Doc.MainWinLabel == null)
                {
                    Doc.MainWinLabel = new MainWindowLanguage();
                }
                if (Doc.License == null)
                {
                    Doc.License = new License();
                    Doc.License.isLicensed = false;
                }
                Doc.Header.Client = "Client Details";
                Doc.Header.Company = "Test Company";
            }

            // Secure data folder
            string rc = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                // An UnauthorizedAccessException from this call or anywhere in this block skips
                // the whole license step, leaving Doc.License as it came from the settings.
                Directory.GetAccessControl(rc);

                // The license file lives in the local application data folder and is written only
                // by RunLicenseProc after a licensed result.
                string rl = Path.Combine(rc, "rp27894472320");
                if (File.Exists(rl))
                {
                    try
                    {
                        License Lic;
                        using (Stream openFileStream = File.OpenRead(rl))
                        {
                            BinaryFormatter deserializer = new BinaryFormatter();
                            // The binder restricts which types the formatter may create while
                            // reading this file; see LicenseBinder.
                            deserializer.Binder = new LicenseBinder();
                            Lic = (License)deserializer.Deserialize(openFileStream);
                        }
                        // Only isLicensed and Code are copied into the existing Doc.License, so
                        // any other license fields keep the values loaded from settings.
                        Doc.License.isLicensed = Lic.isLicensed;
                        Doc.License.Code = Lic.Code;

                        // A readable file that says unlicensed still brings up the license dialog
                        // at every start until a licensed result is saved.
                        if (!Doc.License.isLicensed)
                        {
                            RunLicenseProc(rl);
                        }
                    }
                    catch
                    {
                        // Any failure while reading, including a type rejected by LicenseBinder or
                        // a cast failure, is reported and followed by the dialog. The file is
                        // rewritten only if the dialog returns a licensed result.
                        MessageBox.Show("License corrupt");
                        RunLicenseProc(rl);
                    }
                }
                else
                {
                    RunLicenseProc(rl);
                }
            }
            catch (UnauthorizedAccessException ua)
            {

            }

            // Uses the deployment version when the application runs as a network deployment,
            // otherwise the executing assembly's version.
            string currentVersion = ApplicationDeployment.IsNetworkDeployed
            ? ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString()
            : Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // MainWinLabel is non-null here because both the success path and the catch block
            // create it when missing.
            Doc.MainWinLabel.L_TitleVer = Doc.MainWinLabel.L_Title + " " + currentVersion;

            // Handle Closing Command
            _closingCommand = new RelayCommand<CancelEventArgs>(OnClosingCommand);
        }

        /// <summary>
        /// Resolves every type name only inside the assembly that defines License and ignores the
        /// assembly name recorded in the stream. A name not found there throws
        /// SerializationException, which the constructor's catch turns into the "License corrupt"
        /// path.
        /// </summary>
        private sealed class LicenseBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = typeof(License).Assembly.GetType(typeName);
                if (type == null)
                {
                    throw new SerializationException("Unexpected type in license file: " + typeName);
                }
                return type;
            }
        }

        /// <summary>
        /// Shows the license dialog modally, seeded with the current license, then replaces
        /// Doc.License with whatever the dialog returns. The file is written only when that result
        /// is licensed, so an unlicensed outcome leaves any existing file untouched and the dialog
        /// appears again at the next start.
        /// </summary>
        private void RunLicenseProc(string LicenseFileName)
        {
            LicenseWin lw = new LicenseWin(Doc.License);
            lw.ShowDialog();
            Doc.License = lw.GetLicense();
            if (Doc.License.isLicensed)
            {
                Stream openFileStream = File.OpenWrite(LicenseFileName);
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(openFileStream, Doc.License);
                openFileStream.Close();
            }
        }

        /// <summary>
        /// Adds a left-click handler to every data point of the pressure and flow series in a
        /// template page. A Style that is already in use is sealed and cannot take new setters, so
        /// a fresh DataPoint style is built that copies the old setters and triggers and adds the
        /// EventSetter. Only triggers whose exact type is Trigger or DataTrigger carry over.
        /// </summary>
        private void LinkUpEventsToPage(PageContent p)
        {
            // FindName looks these names up in the page's namescope; a missing name gives null and
            // the cast or the following member access throws.
            var clearMenu = (MenuItem)p.FindName("plotClearPoints");
            clearMenu.Click += PlotClearPoints_Click;

            LineSeries pressureSeries = (LineSeries)p.FindName("PlotPressureData");
            Style pressureStyle = pressureSeries.DataPointStyle;

            Style pressurePointStyle = new Style(typeof(DataPoint));
            foreach (SetterBase sb in pressureStyle.Setters)
            {
                pressurePointStyle.Setters.Add(sb as Setter);
            }
            foreach (var sbs in pressureStyle.Triggers)
            {
                if (sbs.GetType() == typeof(System.Windows.Trigger))
                {
                    pressurePointStyle.Triggers.Add(sbs as Trigger);
                }
                if (sbs.GetType() == typeof(System.Windows.DataTrigger))
                {
                    pressurePointStyle.Triggers.Add(sbs as DataTrigger);
                }
            }
            // WPF calls HandlePressureClick with the clicked LineDataPoint as sender, which that
            // handler relies on to read the point's X and Y values.
            EventSetter pressureClickSetter = new EventSetter() { Event = UIElement.MouseLeftButtonDownEvent, Handler = new MouseButtonEventHandler(HandlePressureClick) };
            pressurePointStyle.Setters.Add(pressureClickSetter);
            pressureSeries.DataPointStyle = pressurePointStyle;

            LineSeries flowSeries = (LineSeries)p.FindName("PlotFlowData");
            Style flowStyle = flowSeries.DataPointStyle;

            Style flowPointStyle = new Style(typeof(DataPoint));
            foreach (SetterBase sb in flowStyle.Setters)
            {
                flowPointStyle.Setters.Add(sb as Setter);
            }
            foreach (var sbs in flowStyle.Triggers)
            {
                if (sbs.GetType() == typeof(System.Windows.Trigger))
                {
                    flowPointStyle.Triggers.Add(sbs as Trigger);
                }
                if (sbs.GetType() == typeof(System.Windows.DataTrigger))
                {
                    flowPointStyle.Triggers.Add(sbs as DataTrigger);
                }
            }
            EventSetter flowClickSetter = new EventSetter() { Event = UIElement.MouseLeftButtonDownEvent, Handler = new MouseButtonEventHandler(HandleFlowClick) };
            flowPointStyle.Setters.Add(flowClickSetter);
            flowSeries.DataPointStyle = flowPointStyle;
        }

        public RelayCommand<CancelEventArgs> ClosingCommand
        {
            get { return _closingCommand; }
        }

        /// <summary>
        /// Writes Doc to the same user file the constructor reads, so header data, the last client,
        /// the last folder and the license state carry over to the next start. A failure is only
        /// reported; e.Cancel is left alone, so the window still closes.
        /// </summary>
        private void OnClosingCommand(CancelEventArgs e)
        {
            try
            {
                // fill out header data using
                string folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                XmlSerializer xs = new XmlSerializer(typeof(AppData));
                string settingsName = "tsirepdata_user_3.xml";

                using (System.IO.TextWriter wr = new System.IO.StreamWriter(Path.Combine(folder, settingsName)))
                {
                    xs.Serialize(wr, Doc);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: Cannot save settings: " + ex.Message);
            }
        }

        public FixedDocument FixedDoc
        {
            get { return _FixedDoc; }
            set
            {
                _FixedDoc = value;
                RaisePropertyChanged("FixedDoc");
            }
        }

        /// <summary>
        /// The parser's BaseUri is set to the template's own folder, ending in a backslash so it
        /// counts as a directory. Relative URIs inside the XAML then resolve next to the template;
        /// for "Reports\a.xml" under the working directory they resolve under its Reports folder.
        /// </summary>
        public static object LoadTemplate(string templatePath)
        {
            var filePath = Path.GetFullPath(templatePath);
            var directoryName = Path.GetDirectoryName(filePath);
            using (var fs = File.OpenRead(filePath))
            {
                var context = new ParserContext
                {
                    BaseUri = new Uri(directoryName + "\\")
                };
                return XamlReader.Load(fs, context);
            }
        }

        /// <summary>
        /// After setting DataContext, Invoke runs an empty callback at SystemIdle priority on the
        /// current dispatcher and waits for it. That callback runs only after pending
        /// higher-priority work such as bindings and layout, so the page shows the injected data
        /// before it is written out.
        /// </summary>
        public static void InjectData(FixedDocument document, object dataSource)
        {
            try
            {
                document.DataContext = dataSource;
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback((arg) => { return null; }), null);
            }
            catch (Exception)
            {
                InjectData(document, dataSource);
            }
        }

        /// <summary>
        /// Each get returns a new DelegateCommand bound to TeldeviaFileOpen.
        /// </summary>
        public ICommand OpenTeldeviaFile
        {
            get { return new DelegateCommand(TeldeviaFileOpen); }
        }

        private void TeldeviaFileOpen()
        {
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // The "*.teldevia*" pattern in the first entry also lists workspace files. A file with
            // a longer extension, such as ".teldevia2", passes the dialog but matches neither
            // branch below, so only its folder is remembered.
            dlg.Filter = "Teldevia Files (*.teldevia)|*.teldevia*|Teldevia Report Files (*.teldeviaRep)|*.teldeviaRep";

            if (Doc.Header != null)
            {
                dlg.InitialDirectory = Doc.Header.TeldeviaFilePath;
            }

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                // The chosen folder becomes the next dialog's starting folder and is saved with
                // Doc on close.
                Doc.Header.TeldeviaFilePath = Path.GetDirectoryName(dlg.FileName);
                // Lower-casing makes the test case-insensitive, which is why the workspace branch
                // compares against ".teldeviarep" although the filter spells it ".teldeviaRep".
                string extension = Path.GetExtension(dlg.FileName).ToLower();
                if (extension == ".teldevia")
                {
                    Records = service.LoadDataFromFile(dlg.FileName);
                    CurrentTeldeviaFile = Path.GetFileName(dlg.FileName);
                    // A raw data file has no workspace path yet, so FileSaveState false makes the
                    // next save ask for a file name.
                    FileSaveState = false;
                }
                else if (extension == ".teldeviarep")
                {
                    XmlSerializer xs = new XmlSerializer(typeof(WrapTeldeviaFile));

                    using (StreamReader reader = new StreamReader(dlg.FileName))
                    {
                        WrapTeldeviaFile wp = (WrapTeldeviaFile)xs.Deserialize(reader);
                        // Opening a workspace restores the records and remembers its path, so a
                        // later save overwrites it without a dialog. CurrentTeldeviaFile is not
                        // changed here.
                        Records = wp.Data;
                        CurrentSave = dlg.FileName;
                        FileSaveState = true;
                    }
                }
            }
        }

        private string _currentTeldeviaFile;
        public string CurrentTeldeviaFile
        {
            get { return _currentTeldeviaFile; }
            set
            {
                _currentTeldeviaFile = value;
                RaisePropertyChanged("CurrentTeldeviaFile");
            }
        }

        private string _currentSave;
        public string CurrentSave
        {
            get { return _currentSave; }
            set
            {
                _currentSave = value;
                RaisePropertyChanged("CurrentSave");
            }
        }

        /// <summary>
        /// True while CurrentSave names the workspace file the records belong to; TeldeviaFileSave
        /// skips its dialog only in that case.
        /// </summary>
        private bool FileSaveState { get; set; }

        public ICommand SaveTeldeviaRptFile
        {
            get { return new DelegateCommand(TeldeviaFileSave); }
        }

        /// <summary>
        /// Writes the current records as a workspace file. A dialog is shown when no workspace path
        /// is known, and the suggested name is the raw file's name with a new extension:
        /// "site.teldevia" becomes "site.teldeviaRep". Cancelling the dialog sets filename to ""
        /// and nothing is written.
        /// </summary>
        private void TeldeviaFileSave()
        {
            string filename = CurrentSave;

            if (!this.FileSaveState || filename == "")
            {
                // Configure save file dialog box
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = "Teldevia Reports|*.teldeviaRep"; // Filter files by extension
                dlg.Title = "Save Current Workspace";
                dlg.FileName = System.IO.Path.GetFileNameWithoutExtension(CurrentTeldeviaFile) + ".teldeviaRep";

                // Show save file dialog box
                Nullable<bool> result = dlg.ShowDialog();
                if (dlg.FileName != "" && result == true)
                {
                    filename = dlg.FileName;
                }
                else
                {
                    filename = "";
                }
            }
            if (!string.IsNullOrEmpty(filename))
            {
                XmlSerializer xs = new XmlSerializer(typeof(WrapTeldeviaFile));
                using (TextWriter wr = new StreamWriter(filename))
                {
                    WrapTeldeviaFile wp = new WrapTeldeviaFile();
                    // The collection is serialized as it stands, in its current order and with any
                    // edits made through the charts and forms.
                    wp.Data = _records;
                    xs.Serialize(wr, wp);
                    CurrentSave = filename;
                    FileSaveState = true;
                }
            }
        }

        private ObservableCollection<TeldeviaFile> _records;
        public ObservableCollection<TeldeviaFile> Records
        {
            get { return _records; }
            set
            {
                _records = value;
                RaisePropertyChanged("Records");
            }
        }

        /// <summary>
        /// Record whose details and chart selections the click handlers and clear commands act on.
        /// </summary>
        TeldeviaFile _currentrecord;
        public TeldeviaFile CurrentRecord
        {
            get { return _currentrecord; }
            // Client details carry forward between records. The outgoing record's Client becomes
            // Doc.LastClient, and an incoming record without a client gets that same object, not a
            // copy. For example, after A with client X is left for B with no client, B.Client is
            // X. If A's client had been cleared, LastClient becomes null and B stays without one.
            // Each record also gets the shared Doc.Header object.
            set
            {
                if (_currentrecord != null)
                {
                    Doc.LastClient = _currentrecord.Client;
                }
                _currentrecord = value;
                if (_currentrecord != null && _currentrecord.Client == null)
                {
                    _currentrecord.Client = Doc.LastClient;
                }
                if (_currentrecord != null)
                {
                    _currentrecord.Header = Doc.Header;
                }
                RaisePropertyChanged("CurrentRecord");
            }
        }

        public ICommand OnClearCustomer
        {
            get
            {
                return new DelegateCommand(ClearCustomer);
            }
        }

        /// <summary>
        /// Clearing sets the client to null. When the record is left, that null becomes
        /// Doc.LastClient, so the next client-less record gets none.
        /// </summary>
        private void ClearCustomer()
        {
            if (CurrentRecord == null)
            {
                return;
            }
            CurrentRecord.Client = null;
        }

        public ICommand OnNewCustomer
        {
            get
            {
                return new DelegateCommand(AddCustomer);
            }
        }

        private void AddCustomer()
        {
            if (CurrentRecord == null)
            {
                return;
            }
            CurrentRecord.Client = new Client();
        }

        public ICommand OnRecordDelete
        {
            get
            {
                return new DelegateCommand(RecordDelete);
            }
        }

        private void RecordDelete()
        {
            if (Records == null)
            {
                return;
            }
            // A null CurrentRecord makes Remove find nothing and return false, leaving the
            // collection unchanged.
            Records.Remove(CurrentRecord);
        }

        // Handle click on Graph and change details

        public void HandlePressureClick(object sender, MouseButtonEventArgs e)
        {
            // Marks as selected every sample whose TimeBase exactly equals the clicked point's X
            // value and unselects all the others. MeasurePres becomes the point's Y value with two
            // decimals, so 3.456 gives "3.46". The casts need the chart values to be boxed
            // doubles.
            LineDataPoint el = sender as LineDataPoint;

            for (int n = 0; n < CurrentRecord.Samples.Count; n++)
            {
                if (CurrentRecord.Samples[n].TimeBase == (double)el.ActualIndependentValue)
                {
                    CurrentRecord.Samples[n].SelectedPres = true;
                    CurrentRecord.MeasurePres = ((double)el.ActualDependentValue).ToString("0.00");
                }
                else
                {
                    CurrentRecord.Samples[n].SelectedPres = false;
                }
            }
        }

        protected void HandleFlowClick(object sender, MouseButtonEventArgs e)
        {
            // Same matching as the pressure handler. The flow reading is rounded to a whole
            // number, so 12.6 gives "13".
            LineDataPoint el = sender as LineDataPoint;

            for (int n = 0; n < CurrentRecord.Samples.Count; n++)
            {
                if (CurrentRecord.Samples[n].TimeBase == (double)el.ActualIndependentValue)
                {
                    CurrentRecord.Samples[n].SelectedFlow = true;
                    CurrentRecord.MeasureFlow = ((double)el.ActualDependentValue).ToString("0");
                }
                else
                {
                    CurrentRecord.Samples[n].SelectedFlow = false;
                }
            }
        }

        /// <summary>
        /// Same selection as HandleFlowClick, taking the point directly for callers that are not
        /// chart event handlers.
        /// </summary>
        internal void SelectedFlowDataPoint(LineDataPoint t)
        {
            for (int n = 0; n < CurrentRecord.Samples.Count; n++)
            {
                if (CurrentRecord.Samples[n].TimeBase == (double)t.ActualIndependentValue)
                {
                    CurrentRecord.Samples[n].SelectedFlow = true;
                    CurrentRecord.MeasureFlow = ((double)t.ActualDependentValue).ToString("0");
                }
                else
                {
                    CurrentRecord.Samples[n].SelectedFlow = false;
                }
            }
        }

        /// <summary>
        /// Same selection as HandlePressureClick, taking the point directly.
        /// </summary>
        internal void SelectedPressureDataPoint(LineDataPoint t)
        {
            for (int n = 0; n < CurrentRecord.Samples.Count; n++)
            {
                if (CurrentRecord.Samples[n].TimeBase == (double)t.ActualIndependentValue)
                {
                    CurrentRecord.Samples[n].SelectedPres = true;
                    CurrentRecord.MeasurePres = ((double)t.ActualDependentValue).ToString("0.00");
                }
                else
                {
                    CurrentRecord.Samples[n].SelectedPres = false;
                }
            }
        }

        // Clear the Points
        public ICommand OnPlotClear_Click
        {
            get
            {
                return new DelegateCommand(PlotClear_Click);
            }
        }

        /// <summary>
        /// Resets both selection flags on every sample. The measurement strings are reset inside
        /// the loop, so they change only when the record has at least one sample.
        /// </summary>
        private void PlotClear_Click()
        {
            if (CurrentRecord == null)
            {
                return;
            }
            for (int n = 0; n < CurrentRecord.Samples.Count; n++)
            {
                CurrentRecord.Samples[n].SelectedFlow = false;
                CurrentRecord.Samples[n].SelectedPres = false;
                CurrentRecord.MeasureFlow = "";
                CurrentRecord.MeasurePres = "";
            }
        }

        /// <summary>
        /// Context-menu version of PlotClear_Click, attached by LinkUpEventsToPage; it has no check
        /// for a null CurrentRecord.
        /// </summary>
        private void PlotClearPoints_Click(object sender, RoutedEventArgs e)
        {
            for (int n = 0; n < CurrentRecord.Samples.Count; n++)
            {
                CurrentRecord.Samples[n].SelectedFlow = false;
                CurrentRecord.Samples[n].SelectedPres = false;
                CurrentRecord.MeasureFlow = "";
                CurrentRecord.MeasurePres = "";
            }
        }

        // Export to RPT File
        private TeldeviaFile _currentexport;
        public TeldeviaFile CurrentExport
        {
            get { return _currentexport; }
            set
            {
                _currentexport = value;
                RaisePropertyChanged("CurrentExport");
            }
        }
        public ICommand ExportRptFile
        {
            get { return new DelegateCommand(ExportReports); }
        }

        private void SaveFixedDocAsPdf()
        {
            ConvertToPdf(_FixedDoc, "test.pdf");
        }

        // Export to Multiple PDF
        private List<string> ExportSummaryPages(string path)
        {
            // Builds the summary pages: exported records sorted by Number, 30 per page. For 65
            // records the loop makes pages 1 to 3 with 30, 30 and 5 rows and stops once 30*3 = 90
            // is no longer below 65. Zero records, or a missing template, returns an empty list,
            // and the report then has no summary pages.
            List<TeldeviaFile> records = new List<TeldeviaFile>(Records).Where(c => c.Export).OrderBy(c => c.Number).ToList();
            int pagelimit = 30;
            int Page = 0;

            List<string> returnlist = new List<string>();

            // The template path is relative to the working directory, not to the executable.
            string pdfSumFile = Path.Combine(System.Environment.CurrentDirectory, @"Reports\TeldeviaHeader1.xml");

            if (!File.Exists(pdfSumFile))
            {
                return returnlist;
            }

            while ((pagelimit * Page) < records.Count())
            {
                List<TeldeviaFile> DataRecords = records.Skip(pagelimit * Page).Take(pagelimit).ToList();
                Page++;

                // Page is incremented before use, so names start at "1". The files hold PDF output
                // despite the ".fdps" extension, and their list order sets the page order in the
                // merged report.
                string fn = Page.ToString() + ".fdps";
                string xpsfilename = Path.Combine(path, fn);
                returnlist.Add(xpsfilename);

                FixedDocument fdoc = new FixedDocument();
                // Each page loads its own template instance and gets its own FixedDocument.
                pc = LoadTemplate(pdfSumFile) as PageContent;
                fdoc.Pages.Add(pc);

                SummaryReport sr = new SummaryReport();
                sr.Title = Doc.TestReport.TestName;
                sr.Tester = Doc.Company.Name;
                sr.Label = Doc.Header.LabelSR;
                // The date is formatted with the current culture's short pattern.
                sr.DateTest = DateTime.Now.ToShortDateString();
                sr.License = Doc.License;
                sr.DataTable = new ObservableCollection<SummaryTable>();

                foreach (var item in DataRecords)
                {
                    // MeasurePres and MeasureFlow are the strings set by the chart point
                    // selection, so a record with no selected point shows empty cells.
                    sr.DataTable.Add(new SummaryTable() { Number = item.Number.ToString(), Hydrant = item.Name, Location = item.AdditionalNote, GPS = item.GPS, StaticPressure = item.MeasurePres, FlowRate = item.MeasureFlow, TestResult = item.TestResult, Condition = item.Info });
                }


                InjectData(fdoc, sr);
                ConvertToPdf(fdoc, xpsfilename);
            }

            return returnlist;
        }

        // Full report
        private void ExportReports()
        {
            if (Records == null)
            {
                return;
            }
            List<TeldeviaFile> records = new List<TeldeviaFile>(Records).Where(c => c.Export).OrderBy(c => c.Number).ToList();

            if (records.Count > 0)
            {
                // Configure save file dialog box
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = "PDF Report Files|*.pdf"; // Filter files by extension
                dlg.Title = "Save Reports in PDF";
                dlg.FileName = System.IO.Path.GetFileNameWithoutExtension(CurrentTeldeviaFile) + ".pdf";

                // Show save file dialog box
                Nullable<bool> result = dlg.ShowDialog();
                if (dlg.FileName != "" && result == true)
                {
                    string filename = dlg.FileName;
                    string path = Path.GetDirectoryName(dlg.FileName);

                    string reportFile = Path.Combine(System.Environment.CurrentDirectory, @"Reports\tsireptemp_type1.xml");
                    if (!File.Exists(reportFile))
                    {
                        return;
                    }
                    // Each record below loads its own npc rather than reusing pc, so every
                    // FixedDocument gets its own PageContent instance.
                    pc = LoadTemplate(reportFile) as PageContent;


                    int i = 0;
                    List<string> xpsfilenames = ExportSummaryPages(path);

                    foreach (var p in records)
                    {

                        string fn = i.ToString() + ".fdp";
                        FixedDocument fdoc = new FixedDocument();
                        PageContent npc = LoadTemplate(reportFile) as PageContent;
                        fdoc.Pages.Add(npc);

                        // The per-record data context shares the Header, TestReport, Company and
                        // License objects with Doc; only Record differs between pages.
                        AppData dat = new AppData();
                        dat.Header = Doc.Header;
                        dat.TestReport = Doc.TestReport;
                        dat.Company = Doc.Company;
                        dat.Record = p;
                        dat.License = Doc.License;

                        InjectData(fdoc, dat);

                        string xpsfilename = Path.Combine(path, fn);
                        xpsfilenames.Add(xpsfilename);
                        ConvertToPdf(fdoc, xpsfilename);
                        i++;
                    }

                    ConcatanatePDF(xpsfilenames, filename);

                    // Deletes both the summary and the record temporary files once the merged PDF
                    // has been written.
                    foreach (var fi in xpsfilenames)
                    {
                        System.IO.File.Delete(fi);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the document to "temp.xps" in the working directory, closes it so the package is
        /// complete, then converts that file to PDF at the given name. Every call reuses the same
        /// temporary name, so conversions must not overlap. File.Delete does not throw when the
        /// file is absent, so the first run proceeds.
        /// </summary>
        public static void ConvertToPdf(FixedDocument fixedDoc, string name)
        {
            string temp = "temp.xps";
            System.IO.File.Delete(temp);
            XpsDocument document = new XpsDocument(temp, System.IO.FileAccess.Write);
            var writer = XpsDocument.CreateXpsDocumentWriter(document);
            writer.Write(fixedDoc.DocumentPaginator);
            document.Close();

            XpsConverter.Convert(temp, name, 0);
        }


        /// <summary>
        /// Merges the PDFs into a new file at name, created or overwritten by FileMode.Create. The
        /// document must be opened before pages are added. Each source gives only its first page,
        /// which fits the one-page PDFs made by the export methods.
        /// </summary>
        private void ConcatanatePDF(List<string> lstFiles, string name)
        {
            PdfReader pdfTemplate = null;
            Document sourceDocument = null;
            PdfCopy pdfCopyProvider = null;
            PdfImportedPage importedPage;

            sourceDocument = new Document();
            pdfCopyProvider = new PdfCopy(sourceDocument, new System.IO.FileStream(name, System.IO.FileMode.Create));

            //open the destination document
            sourceDocument.Open();

            try
            {
                //Loop through the files list
                for (int f = 0; f < lstFiles.Count; f++)
                {

                    int pages = 1;

                    pdfTemplate = new iTextSharp.text.pdf.PdfReader(lstFiles[f]);
                    //add pages from source to destination
                    for (int i = 1; i <= pages; i++)
                    {
                        importedPage = pdfCopyProvider.GetImportedPage(pdfTemplate, i);
                        pdfCopyProvider.AddPage(importedPage);
                    }

                    pdfTemplate.Close();

                }


                // Closing the document finishes the PDF and closes the output stream; until then
                // the merged file is incomplete.
                sourceDocument.Close();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
