/*
 * Parses a plain-text test log into TeldeviaFile objects with their samples. The first line gives
 * a format version and the second the number of recordings. Each recording then has a header, read
 * by Headers_v48 for version 480000 and by Headers_v46 for every other version, followed by as
 * many whitespace-separated sample rows as the header's count line says. The header readers append
 * the new TeldeviaFile to the shared collection and pass the row count back by reference, so they
 * must run before that recording's rows are read.
 */
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Xml.Serialization;

namespace WpfReport.Model
{
    /// <summary>
    /// Reads test log files into TeldeviaFile objects.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// Returns every recording parsed before the first failure. Any exception, from a missing
        /// file or a bad number, is swallowed, so the caller gets an empty or partial collection
        /// and no error.
        /// </summary>
        internal ObservableCollection<TeldeviaFile> LoadDataFromFile(string fileName)
        {
            ObservableCollection<TeldeviaFile> Data = new ObservableCollection<TeldeviaFile>();
            try
            {
                int version = 0;
                int files = 0;

                using (StreamReader sr = new StreamReader(fileName))
                {
                    int i = 0;
                    int fl = 0;
                    int dl = 0;
                    string line = "";

                    for (i = 0; i < 2; i++)
                    {
                        if ((line = sr.ReadLine()) != null)
                        {
                            if (i == 0) { version = int.Parse(line); }
                            if (i == 1) { files = Convert.ToInt32(line, CultureInfo.InvariantCulture); }
                        }
                    }

                    for (fl = 0; fl < files; fl++)
                    {
                        if (version == 480000)      /* 48-format */
                        {
                            // Data[fl] below relies on the header reader having appended exactly
                            // one file at index fl, which happens when that header's first line is
                            // present.
                            Headers_v48(Data, version, sr, fl, ref dl, ref line);
                        }
                        else     /* 46-format */
                        {
                            Headers_v46(Data, version, sr, fl, ref dl, ref line);
                        }

                        for (int l = 0; l < dl; l++)
                        {
                            if ((line = sr.ReadLine()) != null)
                            {
                                // An empty separator array makes Split cut on whitespace
                                // characters. Each row needs at least four columns.
                                string[] data = line.Split
                                    (new char[] { });

                                // Column 0 is the sample number, rounded to an int for SampleNo.
                                // TimeBase multiplies it by SampleRate, the sample time in
                                // milliseconds, and divides by 1000 to get seconds: sample 20 at
                                // 250 ms gives 5 s.
                                Data[fl].Samples.Add(new TeldeviaSample()
                                {
                                    SampleNo = Convert.ToInt32(Convert.ToDouble(data[0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
                                    TimeBase = Convert.ToDouble(data[0], CultureInfo.InvariantCulture) * Data[fl].SampleRate / 1000,
                                    FlowRate = Convert.ToDouble(data[1], CultureInfo.InvariantCulture),
                                    Pressure = Convert.ToDouble(data[2], CultureInfo.InvariantCulture),
                                    Volume = Convert.ToDouble(data[3], CultureInfo.InvariantCulture),
                                    SelectedFlow = false,
                                    SelectedPres = false
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return Data;
        }

        /// <summary>
        /// Reads nine header lines, and entry 7 is read but discarded. For version 460000 the flow
        /// line holds two digits: the first character is FlowUnit and the third is FlowConversion,
        /// so "1,2" gives unit 1 and conversion 2. Below 460000 the whole line is the unit; above
        /// it the unit stays unset. DateTime.Parse uses the current culture. The method always
        /// returns 9.
        /// </summary>
        static int Headers_v46(ObservableCollection<TeldeviaFile> Data, int version, StreamReader sr, int fl, ref int dl, ref string line)
        {
            int i = 0;
            for (i = 0; i < 9; i++)
            {
                if ((line = sr.ReadLine()) != null)
                {
                    if (i == 0) { Data.Add(new TeldeviaFile()); Data[fl].Name = line; }
                    if (i == 1) { Data[fl].Date = DateTime.Parse(line); }
                    if (i == 2) { Data[fl].Info = line; }
                    if (i == 3) { Data[fl].Serial = line; }
                    if (i == 4) { Data[fl].SampleRate = Convert.ToDouble(line, CultureInfo.InvariantCulture); }
                    if (i == 5) { Data[fl].PressureUnit = Convert.ToInt32(line, CultureInfo.InvariantCulture); }
                    if (i == 6)
                    {
                        if (version < 460000)
                        { Data[fl].FlowUnit = Convert.ToInt32(line, CultureInfo.InvariantCulture); }
                        else if (version == 460000)
                        {
                            Data[fl].FlowUnit = Convert.ToInt32(line.Substring(0, 1), CultureInfo.InvariantCulture);
                            Data[fl].FlowConversion = Convert.ToInt32(line.Substring(2, 1), CultureInfo.InvariantCulture);
                        }
                    }
                    if (i == 8)
                    { dl = Convert.ToInt32(line, CultureInfo.InvariantCulture); Data[fl].Samples = new ObservableCollection<TeldeviaSample>(); }
                }
            }
            return i;
        }

        /// <summary>
        /// Reads entries 00 to 11 of the layout listed below. User, Dealership and GPS are read but
        /// not stored, and the sample loop in LoadDataFromFile reads whatever line follows
        /// DataCount. The method always returns 12.
        /// </summary>
        static int Headers_v48(ObservableCollection<TeldeviaFile> Data, int version, StreamReader sr, int fl, ref int dl, ref string line)
        {
            /* 
             [i][00]	= "File Name:" 
             [i][01]	= "Date:"
             [i][02]	= "Info:" 
             [i][03]	= "Serial:"
             [i][04]	= "User:"
             [i][05]	= "Dealership:"
             [i][06]	= "Target Value:" 
             [i][07]	= "Sample Time (msec):" 
             [i][08]	= "Pressure Unit:"
             [i][09]	= "Flow Unit:"
             [i][10]	= "GPS:"
             [i][11]	= "DataCount:"  
             [i][12]	= "Data:"  
            */

            int i = 0;
            for (i = 0; i < 12; i++)
            {
                if ((line = sr.ReadLine()) != null)
                {
                    if (i == 0) { Data.Add(new TeldeviaFile()); Data[fl].Name = line; }
                    if (i == 1) { Data[fl].Date = DateTime.Parse(line); }
                    if (i == 2) { Data[fl].Info = line; }
                    if (i == 3) { Data[fl].Serial = line; }
                    if (i == 6) { Data[fl].TargetValue = Convert.ToDouble(line, CultureInfo.InvariantCulture); }
                    if (i == 7) { Data[fl].SampleRate = Convert.ToDouble(line, CultureInfo.InvariantCulture); }
                    if (i == 8)
                    { Data[fl].PressureUnit = Convert.ToInt32(line, CultureInfo.InvariantCulture); }   /* 98='b';112='p'; */
                    if (i == 9)
                    { Data[fl].FlowUnit = Convert.ToInt32(line.Substring(0, 1), CultureInfo.InvariantCulture); Data[fl].FlowConversion = Convert.ToInt32(line.Substring(2, 1), CultureInfo.InvariantCulture); }
                    if (i == 11)
                    { dl = Convert.ToInt32(line, CultureInfo.InvariantCulture); Data[fl].Samples = new ObservableCollection<TeldeviaSample>(); }
                }
            }

            return i;
        }
    }
}
