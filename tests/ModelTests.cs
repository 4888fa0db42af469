/*
 * Pins the model's derived display strings and its rules for turning text into values. These cover
 * unit names from unit codes, record length from sample count and rate, day-first dates on any
 * culture, guarded axis ranges, the test number and the licence notice. Each test builds a
 * TeldeviaFile, Client or License directly and reads its strings back.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using WpfReport.Model;
using Xunit;

namespace WpfReport.Tests
{
    public class ModelTests
    {
        [Fact]
        public void UnitStringsFollowTheUnitCodes()
        {
            // Pressure code 98 gives Bar and 112 gives Psi. Flow unit 1 takes its text from
            // FlowConversion (1 L/sec, 2 M3/hr, 7 L/min) in parentheses. Flow unit 2 gives G/min
            // bare, and the axis string adds the parentheses itself.
            var record = new TeldeviaFile { PressureUnit = 98, FlowUnit = 1, FlowConversion = 1, Header = new Head { YAxisLeftLabel = "Flow", YAxisRightLabel = "Pressure" } };
            Assert.Equal("Bar", record.PressureUnitString);
            Assert.Equal("(L/sec)", record.FlowUnitString);
            Assert.Equal("Flow (L/sec)", record.FlowAxisString);
            Assert.Equal("Pressure (Bar)", record.PressureAxisString);

            record.FlowConversion = 2;
            Assert.Equal("(M3/hr)", record.FlowUnitString);
            record.FlowConversion = 7;
            Assert.Equal("(L/min)", record.FlowUnitString);

            record.PressureUnit = 112;
            record.FlowUnit = 2;
            Assert.Equal("Psi", record.PressureUnitString);
            Assert.Equal("G/min", record.FlowUnitString);
            Assert.Equal("Flow (G/min)", record.FlowAxisString);
            Assert.Equal("Pressure (Psi)", record.PressureAxisString);

            // Code 0 for either unit gives an empty string.
            record.PressureUnit = 0;
            record.FlowUnit = 0;
            Assert.Equal("", record.PressureUnitString);
            Assert.Equal("", record.FlowUnitString);
        }

        [Fact]
        public void RecordDurationAndTimeShowInFull()
        {
            var record = new TeldeviaFile
            {
                SampleRate = 500,
                Samples = new ObservableCollection<TeldeviaSample>(Enumerable.Range(0, 600).Select(n => new TeldeviaSample())),
                Date = new DateTime(2024, 5, 3, 14, 30, 0)
            };
            // 600 samples at rate 500 give 300000, which matches 00:05:00 in milliseconds. At rate
            // 150000 they give 90000000, shown as 25:00:00, so hours run past 24 instead of
            // turning into days.
            Assert.Equal("00:05:00", record.RecordDuration);
            Assert.Contains("14:30", record.DateString);

            record.SampleRate = 150000;
            Assert.Equal("25:00:00", record.RecordDuration);
        }

        [Fact]
        public void DatesTypedAsShownKeepDayAndMonthOnAMonthFirstCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-US reads 03/05 as March 5, so this culture shows whether DateString and
            // TestdateString keep day-first text in both directions. The finally block restores
            // the thread's culture for the tests that follow.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var record = new TeldeviaFile { Date = new DateTime(2024, 5, 3, 14, 30, 0) };
                Assert.Equal("03/05/24 14:30", record.DateString);
                record.DateString = "04/05/24 14:30";
                Assert.Equal(new DateTime(2024, 5, 4, 14, 30, 0), record.Date);

                var client = new Client { TestDate = new DateTime(2024, 5, 3) };
                Assert.Equal("03/05/2024", client.TestdateString);
                client.TestdateString = "04/05/2024";
                Assert.Equal(new DateTime(2024, 5, 4), client.TestDate);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RangeMinimumMustStayBelowTheMaximum()
        {
            var record = new TeldeviaFile();
            // A minimum above the maximum is refused, so RangeMin stays empty. Likewise a maximum
            // of 5 under the minimum of 10 leaves 50 in place.
            record.RangeMax = "50";
            record.RangeMin = "60";
            Assert.Equal("", record.RangeMin);

            record.RangeMin = "10";
            record.RangeMax = "5";
            Assert.Equal("10", record.RangeMin);
            Assert.Equal("50", record.RangeMax);

            // Auto counts as no limit, so its value is null. Text that is not a number clears the
            // maximum instead of keeping the old one.
            record.RangeMin = "Auto";
            Assert.Null(record.RangeMinVal);
            record.RangeMax = "not a number";
            Assert.Equal("", record.RangeMax);

            record.RangeRMax = "2.5";
            Assert.Equal(2.5, record.RangeRMaxVal);
        }

        [Fact]
        public void NumberShowsEmptyForZeroAndKeepsItOnBadText()
        {
            var record = new TeldeviaFile();
            // A Number of 0 shows as empty text, and text that does not parse leaves the last
            // number in place.
            Assert.Equal("", record.NumberS);

            record.NumberS = "12";
            Assert.Equal(12, record.Number);
            Assert.Equal("12", record.NumberS);

            record.NumberS = "twelve";
            Assert.Equal(12, record.Number);
        }

        [Fact]
        public void LicenceNoticeShowsUntilLicensed()
        {
            var license = new License();
            // The notice shows Visibility names as text: Visible until isLicensed is set, then
            // Hidden.
            Assert.Equal("Visible", license.Licensed);

            license.isLicensed = true;
            Assert.Equal("Hidden", license.Licensed);
        }
    }
}
