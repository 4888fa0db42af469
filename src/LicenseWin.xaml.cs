using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using RestSharp;
using Newtonsoft.Json;
using System.Management;   // Os version

namespace WpfReport
{
    #region Class
    /// <summary>
    /// This class gets the key
    /// </summary>
    public class RegisterData
    {
        /// <summary>
        /// Key guid string value
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// extra information on request string
        /// </summary>
        public string info { get; set; }
    }
    /// <summary>
    /// This class handles the response from the request for the key
    /// </summary>
    public class RegResponse
    {
        /// <summary>
        /// Backer field of Value
        /// </summary>
        private int _value;
        /// <summary>
        /// This property hold the class type as the network responses uses the library and strict class names.
        /// </summary>
        public string __type { get; set; }
        /// <summary>
        /// Is this key valid 1 or 0 with description stored in stringValue, if -1 then blacklisted but maybe for geographic location.
        /// </summary>
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
        /// <summary>
        /// Description returned from the server relating to key and user or licensee
        /// </summary>
        public string StringValue
        {
            get
            {
                return stringValue;
            }
            set
            {
                stringValue = value;
            }
        }
        /// <summary>
        /// Starts as an empty string, so StringValue is not null when the response leaves it out.
        /// </summary>
        private string stringValue = "";
        /// <summary>
        /// RegResponse constructor, ensuring the class has an "__type" element.
        /// </summary>
        public RegResponse()
        {
            // Default type tag for a freshly built instance. Deserialization overwrites it when
            // the response carries its own __type.
            __type = "CompositeType:#KeyService";
        }

    }

    /// <summary>
    /// This class wraps the nameless class from within the string response from the server
    /// </summary>
    public class wrapRegResp
    {
        /// <summary>
        /// the response from key check from server
        /// </summary>
        public RegResponse d { get; set; }

    }

    #endregion

    /// <summary>
    /// Interaction logic for the window
    /// </summary>
    public partial class LicenseWin : Window
    {
        /// <summary>
        /// Local License view model holding variable accesssing the license data.
        /// </summary>
        private Model.License lic;
        /// <summary>
        /// Get and set for the local license object, so when the window is closed we can clean up if appropriate. 
        /// </summary>
        public Model.License LocalLicense { get { return lic; } set { lic = value; } }

        /// <summary>
        /// Constructor object needs a license so will be passed from main window application V2. 
        /// </summary>
        /// <param name="_lic">the license object</param>
        public LicenseWin(Model.License _lic)
        {
            // The window keeps the caller's license object, so edits and the check result land on
            // that same instance. A null license throws on the next line.
            lic = _lic;
            // The text form of the key is filled before the bindings are set up, so the box opens
            // showing the current code.
            lic.GuidCodeString = lic.Code.ToString();
            InitializeComponent();
            // Set after InitializeComponent so the bindings declared in XAML resolve against the
            // license.
            this.DataContext = LocalLicense;
            button_License.Click += new RoutedEventHandler(buttonClick);
        }
        /// <summary>
        /// return the license object
        /// </summary>
        /// <returns></returns>
        public Model.License GetLicense()
        {
            return lic;
        }
        #region Buttons
        /// <summary>
        /// When the button is clicked. This is the license check for the key
        /// </summary>
        /// <param name="sender">WPF parameters</param>
        /// <param name="e">WPF parameters</param>
        private void buttonClick(object sender, EventArgs e)
        {
            try
            {
                Guid gu;
                //make sure that the key is valid. 
                if (!Guid.TryParse(LocalLicense.GuidCodeString, out gu))
                {
                    // Stops before any network call, and Code keeps its previous value.
                    tb_valres.Text = LocalLicense.E_GuidInvalid;
                    return;
                }
                //move the valid Guid into the License
                LocalLicense.Code = gu;
                //Build a description for our logs
                string info = getOperatingSystemInfo();
                // Parts are joined without separators, e.g. "MN: PC1OS: Windows 10Arch: 64-bitMAC
                // 001122334455".
                info += "MAC " + GetMacAddress();

                //make the request to web page. Server has a service to validate keys
                RestClient client = new RestClient("http://key.licensing.example/Service1.svc");

                RestRequest request = new RestRequest("/RegisterCheck", Method.POST);


                // Json.NET writes the property names as declared, giving {"Key":...,"info":...}.
                // The key goes out in the hyphenated 8-4-4-4-12 form.
                string foobarJson = JsonConvert.SerializeObject(new RegisterData() { Key = LocalLicense.Code.ToString(), info = info });
                // Passing the content type as the parameter name with RequestBody sends the JSON
                // string unchanged as the POST body.
                request.AddParameter("application/json; charset=utf-8", foobarJson, ParameterType.RequestBody);
                request.RequestFormat = RestSharp.DataFormat.Json;
                try
                {
                    IRestResponse response = client.Execute(request);
                    // Only status 200 is parsed, and its result must sit under "d". Any other
                    // status appends a message rather than replacing the text, so repeated
                    // failures accumulate in tb_valres.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        //Translate response from the server to a string, 
                        wrapRegResp res = JsonConvert.DeserializeObject<wrapRegResp>(response.Content);
                        //The C# translator desn't like the OTB class type definitions

                        tb_valres.Text = res.d.StringValue;
                        // Only a Value above zero licenses. Both 0 and -1 clear isLicensed, so a
                        // rejected key withdraws an earlier success.
                        if (res.d.Value > 0)
                            LocalLicense.isLicensed = true;
                        else
                            LocalLicense.isLicensed = false;

                    }
                    else
                    { //server unreachable 
                      //indicate in the text box on the license window
                        tb_valres.Text += "Cannot access server to validate key - Internet required. Ich kann nicht auf den Schlüssel zugreifen - Internet erforderlich." + response.StatusCode.ToString() + " " + response.Content;
                    }
                }
                catch (Exception)//timedout
                {
                }
            }
            catch (Exception ex)//timedout
            {
                // Reached by failures outside the inner try, such as reading the network
                // interfaces. It replaces any earlier text.
                tb_valres.Text = "Error: " + ex.Message;
            }
        }
        /// <summary>
        /// Find first IPv4 address
        /// </summary>
        /// <returns>string representation of the IP Address</returns>
        public static string GetLocalIPAddress()
        {
            // Returns the first IPv4 address in DNS order and skips IPv6 entries. Failure and no
            // match both return text rather than null.
            try
            {
                IPHostEntry host;
                host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (IPAddress ip in host.AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return (ip.ToString());
                    }
                }
            }
            catch
            {
                // Any exception from the lookup gives this same message, whatever its cause.
                return "No network adapters with an IPv4 address in the system!";
            }
            return "No Ip Found";
        }

        /// <summary>
        /// This function gets the operating system version and returns a string for the note posted to the key server
        /// MN: Machine Name
        /// OS: Caption
        /// Arch: OSArchitecture
        /// SP: CSDVersion
        /// </summary>
        /// <returns>concatenated string of the various operating system details - length unknown</returns>
        public string getOperatingSystemInfo()
        {
            // Fields are appended with no separators, and the machine name is added once per WMI
            // result row.
            string os_var = "";
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_OperatingSystem");

                foreach (ManagementObject wmi in searcher.Get())
                {
                    os_var += "MN: " + Environment.MachineName;
                    // Properties WMI reports as null, such as CSDVersion on a system without a
                    // service pack, are left out.
                    if (wmi["Caption"] != null)
                    {
                        os_var += "OS: " + wmi["Caption"].ToString();
                    }
                    if (wmi["OSArchitecture"] != null)
                    {
                        os_var += "Arch: " + wmi["OSArchitecture"].ToString();
                    }
                    if (wmi["CSDVersion"] != null)
                    {
                        os_var += "SP: " + wmi["CSDVersion"].ToString();
                    }
                }


            }
            catch
            {
                // Any failure discards what was gathered so far and returns this fixed text.
                os_var = "Could not get OS details";
            }
            return os_var;
        }
        /// <summary>
        /// This returns the MAC address of the adapter or network interface that has the leading speed. 
        /// Reference http://www.codeproject.com/Tips/130716/Get-Network-Adapter-with-Maximum-Speed-or-Bandwidth
        /// </summary>
        /// <returns>MAC address of the network adapter with the fastest speed</returns>
        private string GetMacAddress()
        {
            string macAddresses = string.Empty;
            // Starting at -1 lets an adapter reporting speed 0 still be chosen.
            long maxSpeed = -1;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string tempMac = nic.GetPhysicalAddress().ToString();
                // PhysicalAddress.ToString gives hex without separators, so 12 characters is a
                // 6-byte MAC such as "001122334455". Shorter or empty addresses are skipped.
                // Strict greater-than keeps the first adapter among equal speeds.
                if (nic.Speed > maxSpeed && !string.IsNullOrEmpty(tempMac) && tempMac.Length >= 12)
                {
                    maxSpeed = nic.Speed;
                    macAddresses = tempMac;
                }
            }
            // Empty string when no adapter qualifies.
            return macAddresses;
        }
        #endregion
    }
}
