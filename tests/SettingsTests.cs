/*
 * Loads each shipped default settings file with XmlSerializer and checks three things: every
 * user-facing text is filled, no licence is set, and the texts survive a save and reload. Texts
 * turns an object's writable, serialized string properties into Name=value lines, so an empty or
 * null text ends in '='. AllTexts gathers these lines from the header, its label groups, the main
 * window label and the licence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using WpfReport.Model;
using Xunit;

namespace WpfReport.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Finds a shipped settings file by name below the test's folder, as MainViewModel searches.
        /// </summary>
        private static AppData LoadShipped(string name)
        {
            // The first match anywhere below the output folder is used; NotEmpty fails the test
            // when no such file was copied there.
            string[] files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, name, SearchOption.AllDirectories);
            Assert.NotEmpty(files);
            using (StreamReader reader = new StreamReader(files[0]))
            {
                return (AppData)new XmlSerializer(typeof(AppData)).Deserialize(reader);
            }
        }

        /// <summary>
        /// The written string texts of an object, by name.
        /// </summary>
        private static IEnumerable<string> Texts(object o)
        {
            return o.GetType().GetProperties()
                .Where(p => p.PropertyType == typeof(string) && p.CanWrite && !p.IsDefined(typeof(XmlIgnoreAttribute), true) && p.Name != "TeldeviaFilePath")
                .Select(p => p.Name + "=" + p.GetValue(o));
        }

        private static IEnumerable<string> AllTexts(AppData doc)
        {
            Head h = doc.Header;
            return new object[] { h, h.LabelCompany, h.LabelReport, h.LabelClient, h.LabelResult, h.LabelSR, doc.MainWinLabel, doc.License }
                .SelectMany(Texts);
        }

        [Theory]
        [InlineData("teldevia3_Default_en.xml")]
        [InlineData("teldevia3_Default_de.xml")]
        public void ShippedSettingsHoldEveryTextAndNoLicence(string name)
        {
            AppData doc = LoadShipped(name);

            Assert.NotNull(doc.Company);
            Assert.NotNull(doc.LastClient);
            Assert.NotNull(doc.TestReport);
            List<string> texts = AllTexts(doc).ToList();
            Assert.Contains(texts, t => t.StartsWith("L_CMenuDelete="));
            Assert.Contains(texts, t => t.StartsWith("E_GuidInvalid="));
            Assert.All(texts, t => Assert.False(t.EndsWith("="), t + " is empty"));
            Assert.False(doc.License.isLicensed);
            Assert.Equal(Guid.Empty, doc.License.Code);
            Assert.Equal("Visible", doc.License.Licensed);
        }

        [Fact]
        public void SettingsWrittenOnCloseReadBackWithTheSameTexts()
        {
            AppData doc = LoadShipped("teldevia3_Default_de.xml");
            // A company name with a non-ASCII letter checks that the written file keeps such
            // characters on reload.
            doc.Company.Name = "Prüfdienst GmbH";
            doc.Header.TeldeviaFilePath = "C:\\Logs";

            AppData back = WorkspaceTests.RoundTrip(doc);

            Assert.Equal(AllTexts(doc), AllTexts(back));
            Assert.Equal("Prüfdienst GmbH", back.Company.Name);
            Assert.Equal("C:\\Logs", back.Header.TeldeviaFilePath);
            Assert.False(back.License.isLicensed);
        }
    }
}
