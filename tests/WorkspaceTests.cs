/*
 * Saves the loaded log records, with user edits, as a WrapTeldeviaFile through XmlSerializer and
 * checks that the edited and loaded values read back. RoundTrip is shared with SettingsTests. It
 * disposes the writer before reading so the file is complete, and deletes the temporary file in
 * its finally block.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using WpfReport.Model;
using Xunit;

namespace WpfReport.Tests
{
    public class WorkspaceTests
    {
        /// <summary>
        /// Writes the value to a file with XmlSerializer and StreamWriter, as the program saves its
        /// workspace and settings, and reads it back as it opens them.
        /// </summary>
        internal static T RoundTrip<T>(T value)
        {
            string file = Path.GetTempFileName();
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(T));
                using (TextWriter wr = new StreamWriter(file))
                {
                    xs.Serialize(wr, value);
                }
                using (StreamReader reader = new StreamReader(file))
                {
                    return (T)xs.Deserialize(reader);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ASavedWorkspaceReadsBackWithItsRecordsAndValues()
        {
            var records = ServiceTests.Load(ServiceTests.Log48);
            TeldeviaFile edited = records[0];
            edited.Export = true;
            edited.Number = 4;
            // Header and Client are set here by hand; the second record keeps a null Client, which
            // must still read back as null.
            edited.Header = new Head { YAxisLeftLabel = "Flow", LabelResult = new TeldeviaFileLabel { Result = "Result" } };
            edited.Client = new Client { Customer = "Water Works", Address = "1 Main Road", OrderID = "123456789", TestDate = new DateTime(2024, 5, 3) };
            edited.MeasureFlow = "120";
            edited.MeasurePres = "3.50";
            edited.TestResult = "Pass";
            // The maximum is set first, so the minimum of 10 is checked against 90 and accepted.
            edited.RangeMax = "90";
            edited.RangeMin = "10";
            edited.Samples[1].SelectedFlow = true;

            WrapTeldeviaFile read = RoundTrip(new WrapTeldeviaFile { Data = records });

            Assert.Equal(2, read.Data.Count);
            TeldeviaFile back = read.Data[0];
            Assert.True(back.Export);
            Assert.Equal(4, back.Number);
            Assert.Equal("Hydrant 7", back.Name);
            Assert.Equal(edited.Date, back.Date);
            Assert.Equal("SN-123", back.Serial);
            Assert.Equal(500, back.SampleRate);
            Assert.Equal(2, back.FlowConversion);
            // FlowAxisString comes from the FlowConversion of 2 that was read back and the
            // restored header label.
            Assert.Equal("Flow (M3/hr)", back.FlowAxisString);
            Assert.Equal("Result", back.Header.LabelResult.Result);
            Assert.Equal("Water Works", back.Client.Customer);
            Assert.Equal("1 Main Road", back.Client.Address);
            Assert.Equal("123456789", back.Client.OrderID);
            // The test date reads back day-first, as TestdateString shows it.
            Assert.Equal("03/05/2024", back.Client.TestdateString);
            Assert.Equal("120", back.MeasureFlow);
            // Measured values stay text, so 3.50 keeps its trailing zero.
            Assert.Equal("3.50", back.MeasurePres);
            Assert.Equal("Pass", back.TestResult);
            Assert.Equal("10", back.RangeMin);
            Assert.Equal("90", back.RangeMax);
            Assert.Equal(3, back.Samples.Count);
            // TimeBase is compared with the loaded value instead of a constant, checking only that
            // it survives the save.
            Assert.Equal(edited.Samples[2].TimeBase, back.Samples[2].TimeBase);
            Assert.Equal(118.25, back.Samples[2].FlowRate);
            Assert.True(back.Samples[1].SelectedFlow);
            Assert.Equal("Hydrant 8", read.Data[1].Name);
            Assert.Null(read.Data[1].Client);
            Assert.Single(read.Data[1].Samples);
        }
    }
}
