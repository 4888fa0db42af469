/*
 * Holds one sample row with its time, flow, pressure and volume. Only the two selection flags
 * raise change notifications.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WpfReport.Model
{
    [XmlRoot("TeldeviaSample")]
    public class TeldeviaSample : GalaSoft.MvvmLight.ViewModelBase
    {
        private bool selectedFlow;
        private bool selectedPres;
        public int SampleNo { get; set; }
        /// <summary>
        /// Seconds from the start, which the reader derives from the sample number and sample time.
        /// </summary>
        public double TimeBase { get; set; }
        public double FlowRate { get; set; }
        public double Pressure { get; set; }
        public double Volume { get; set; }
        public bool SelectedFlow { get {return selectedFlow; } set {selectedFlow = value; RaisePropertyChanged(() => SelectedFlow);}} 
        public bool SelectedPres { get {return selectedPres; } set {selectedPres = value; RaisePropertyChanged(() => SelectedPres);}} 
    }
}
