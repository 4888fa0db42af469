/*
 * Checks that Service.LoadDataFromFile turns a text log into TeldeviaFile records, for the current
 * layout, two older ones and logs that are cut short. Load writes the lines to a temporary file,
 * which the finally block deletes even when reading throws. WorkspaceTests reuses Load and Log48.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using WpfReport.Model;
using Xunit;

namespace WpfReport.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Writes the lines as a log file and reads it back with the project's Service.
        /// </summary>
        internal static ObservableCollection<TeldeviaFile> Load(params string[] lines)
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(file, lines);
                return new Service().LoadDataFromFile(file);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// As read, the log holds a version and the test count. Each test then has name, date,
        /// info, serial, user, dealer, target value, sample rate, pressure unit, flow unit and
        /// conversion split at '?', a line no test checks, and the sample count. After that comes
        /// one line per sample with number, flow, pressure and volume.
        /// </summary>
        internal static readonly string[] Log48 =
        {
            "480000", "2",
            "Hydrant 7", "2024-05-03 10:15:30", "Main street", "SN-123", "User", "Dealer", "25.5", "500", "98", "1?2", "GPS", "3",
            "0 100.5 3.25 0.5",
            "1 120 3.5 1.5",
            "2 118.25 3.4 2.5",
            "Hydrant 8", "2024-05-04 11:00:00", "Side street", "SN-124", "User", "Dealer", "30", "1000", "112", "2?0", "GPS", "1",
            "4 50 40.5 7",
        };

        [Fact]
        public void OpeningALogReadsEveryTestWithItsHeaderAndSamples()
        {
            var records = Load(Log48);

            Assert.Equal(2, records.Count);
            TeldeviaFile first = records[0];
            Assert.Equal("Hydrant 7", first.Name);
            Assert.Equal(new DateTime(2024, 5, 3, 10, 15, 30), first.Date);
            Assert.Equal("Main street", first.Info);
            Assert.Equal("SN-123", first.Serial);
            Assert.Equal(25.5, first.TargetValue);
            Assert.Equal(500, first.SampleRate);
            Assert.Equal(98, first.PressureUnit);
            Assert.Equal(1, first.FlowUnit);
            Assert.Equal(2, first.FlowConversion);
            Assert.Equal(3, first.Samples.Count);
            // TimeBase is SampleNo times the rate over 1000: 2 × 500 / 1000 = 1.0 here, and 4 ×
            // 1000 / 1000 = 4.0 for the second test.
            TeldeviaSample sample = first.Samples[2];
            Assert.Equal(2, sample.SampleNo);
            Assert.Equal(1.0, sample.TimeBase);
            Assert.Equal(118.25, sample.FlowRate);
            Assert.Equal(3.4, sample.Pressure);
            Assert.Equal(2.5, sample.Volume);
            Assert.False(sample.SelectedFlow || sample.SelectedPres);

            TeldeviaFile second = records[1];
            Assert.Equal("Hydrant 8", second.Name);
            Assert.Equal(112, second.PressureUnit);
            Assert.Equal(2, second.FlowUnit);
            Assert.Equal(0, second.FlowConversion);
            Assert.Single(second.Samples);
            Assert.Equal(4, second.Samples[0].SampleNo);
            Assert.Equal(4.0, second.Samples[0].TimeBase);
            Assert.Equal(40.5, second.Samples[0].Pressure);
        }

        [Fact]
        public void OlderLayoutsReadTheFlowLineByVersion()
        {
            // The 460000 layout has no user, dealer or target lines, so the rate follows the
            // serial directly; at 250, sample 1 gets TimeBase 0.25.
            var v46 = Load("460000", "1",
                "Hydrant 1", "2023-01-02 08:00:00", "Info", "SN-1", "250", "98", "1?1", "skipped", "2",
                "0 10 1 0",
                "1 11 1.1 1");
            Assert.Single(v46);
            Assert.Equal("Hydrant 1", v46[0].Name);
            Assert.Equal("SN-1", v46[0].Serial);
            Assert.Equal(250, v46[0].SampleRate);
            Assert.Equal(98, v46[0].PressureUnit);
            Assert.Equal(1, v46[0].FlowUnit);
            Assert.Equal(1, v46[0].FlowConversion);
            Assert.Equal(2, v46[0].Samples.Count);
            Assert.Equal(0.25, v46[0].Samples[1].TimeBase);

            // The 450000 layout writes the flow unit without '?', and the conversion is then 0.
            var v45 = Load("450000", "1",
                "Hydrant 2", "2023-01-02 08:00:00", "Info", "SN-2", "1000", "112", "2", "skipped", "1",
                "3 10 1 0");
            Assert.Equal(2, v45[0].FlowUnit);
            Assert.Equal(0, v45[0].FlowConversion);
            Assert.Equal(3.0, v45[0].Samples[0].TimeBase);
        }

        [Fact]
        public void ALogThatBreaksOffGivesBackTheTestsReadSoFar()
        {
            // Index 15 is the second sample line of the first test. Cut to two fields, it ends the
            // read: the first test keeps its one earlier sample and the second test is dropped.
            string[] shortLine = (string[])Log48.Clone();
            shortLine[15] = "1 120";
            var broken = Load(shortLine);
            Assert.Single(broken);
            Assert.Single(broken[0].Samples);

            // The first 17 lines hold the whole first test. So although the count says 2, the
            // missing second test still leaves that one record with its three samples.
            string[] missingTest = new string[17];
            Array.Copy(Log48, missingTest, 17);
            var cut = Load(missingTest);
            Assert.Single(cut);
            Assert.Equal(3, cut[0].Samples.Count);
        }
    }
}
