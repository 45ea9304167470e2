/*
 * Pulls selected vessel properties out of a text report whose lines carry a bracketed key followed
 * by a value. Read loads the whole file, trims spaces from each line, cuts out the key between the
 * first "[" and the first "]", and sends recognised keys with their value text to AddProperty.
 * AddProperty stores the trimmed value under that key. The dictionary is created once in the
 * constructor and shared by every Read call, so reading several files adds up their entries and
 * keeps the first value found for each key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace GalveVio
{
    public class VesselSummary
    {
        /// <summary>
        /// Maps a key to its value text; empty values are never stored.
        /// </summary>
        Dictionary<string, string> propertyDictionary;
        /// <summary>
        /// Only spaces are trimmed, so tabs around keys or values stay in place.
        /// </summary>
        char[] charsToTrim = { ' ' };

        public VesselSummary()
        {
            propertyDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns the same dictionary instance on every call, even when the file does not exist;
        /// any exception ends parsing silently.
        /// </summary>
        public Dictionary<string, string> Read(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    //hole ich erst einmal die Datei ab.
                    string sReadLine;
                    StreamReader sr = new StreamReader(filePath, Encoding.Default);

                    List<string> LinesOfFile = new List<string>();

                    while ((sReadLine = sr.ReadLine()) != null)
                    {
                        LinesOfFile.Add(sReadLine);
                    }

                    sr.Close();

                    for (int i = 0; i < LinesOfFile.Count; i++)
                    {
                        string line = LinesOfFile.ElementAt(i);
                        line = line.Trim(charsToTrim);
                        if (line.Contains("["))
                        {
                            // Element 1 is the text after the first "]", up to any second "]"; for
                            // "[Test Type] Hydrostatic" it is " Hydrostatic".
                            string[] KeyValuePair = line.Split(']');
                            // For "[Test Pressure] 150", keyStart is 1 and keyEnd is 14, so Key is
                            // the 13 characters "Test Pressure". A line with "[" but no "]" makes
                            // Substring throw, and the outer catch then stops reading the
                            // remaining lines.
                            int keyStart = line.IndexOf("[") + "[".Length;
                            int keyEnd = line.IndexOf("]");
                            string Key = line.Substring(keyStart, keyEnd - keyStart);

                            // Keys are matched exactly and case-sensitively, and unlisted keys are
                            // ignored.
                            switch (Key)
                            {
                                case "Vessel Design Code":
                                case "Wind Code":
                                case "Seismic Code":
                                case "Tangent to Tangent":
                                case "Test Pressure":
                                case "Internal MAWP":
                                case "External MAWP":
                                case "Internal Design Temperature":
                                case "Internal Design Pressure":
                                case "External Design Temperature":
                                case "External Design Pressure":
                                case "Design MDMT":
                                case "Computed MDMT":
                                case "Volume New":
                                case "Volume Corroded":
                                case "Shell Side MDMT":
                                case "Channel Side MDMT":
                                case "Shell Side Design Temp":
                                case "Tube Side Design Temp":
                                case "Shell Side Design Ext Temp":
                                case "Tube Side Design Ext Temp":
                                case "Internal Shell Side MAWP":
                                case "Internal Channel Side MAWP":
                                case "Shell Hydro Pressure":
                                case "Channel Hydro Pressure":
                                case "Test Type":
                                    AddProperty(Key, KeyValuePair[1]);
                                    break;
                                // These load-case names get a " Weight" suffix, so "[Empty]" is
                                // stored as "Empty Weight".
                                case "Fabricated":
                                case "Shop Test":
                                case "Shipping":
                                case "Erected":
                                case "Empty":
                                case "Operating":
                                case "Field Test":
                                    AddProperty(Key + " Weight", KeyValuePair[1]);
                                    break;

                            }
                        }
                    }
                }
                catch
                {

                }
            }
            return propertyDictionary;
        }

        // in property Dictionary hinzufügen
        private void AddProperty(string FinalKey, string value)
        {
            try
            {
                string key = FinalKey;
                value = value.Trim(charsToTrim);
                // A repeated key keeps its first value, and a value that is empty after trimming
                // is dropped.
                if (!propertyDictionary.ContainsKey(key) && value.CompareTo("") != 0)
                    propertyDictionary.Add(key, value);
            }
            catch
            {

            }
        }

    }
}
