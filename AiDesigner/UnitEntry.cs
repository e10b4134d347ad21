#region Using Directives

using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing;
using System.Linq;

#endregion

namespace AiDesigner
{
    #region Class Declaration

    /// <summary>
    /// This type handles our abstraction to the Total Annihilation FBI Files
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Faction} {Name}: Weight {Weight}, Limit: {Limit}")]


    public class UnitEntry
    {
        #region Events to manage for Observers

        /// <summary>
        /// Occurs when a property has been changed.
        /// </summary>
        private EventHandler onChanged = null;

        /// <summary>
        /// Observers are told when Weight or Limit changes.
        /// </summary>
        internal void AddChanged(EventHandler value)
        {
            onChanged += value;
        }

        internal void RemoveChanged(EventHandler value)
        {
            onChanged -= value;
        }

        #endregion

        /// <summary>
        /// internalized storage for the source file object.
        /// </summary>
        private string sourceFile;

        /// <summary>
        /// Returns the location of the source FBI file
        /// </summary>
        internal string SourceFile
        {
            get 
            {
                return this.sourceFile; 
            }
            set 
            {
                this.sourceFile = value;
            }
        }

        /// <summary>
        /// The design that owns this unit
        /// </summary>
        internal AiDesign Model { get; set; }

        /// <summary>
        /// Returns a Key representing the instance's in-game name.
        /// </summary>
        internal string Key
        {
            get
            {
                // Example: Name "Peewee" and UnitName "ARMPW" give "Peewee - ARMPW". A missing
                // field shows as "???" in the key.
                return (this.GetValue ("Name") + " - " + this.GetValue ("UnitName"));
            } 
        }

        /// <summary>
        /// Description for the unit
        /// </summary>
        internal string Description
        {
            get
            {
                return this.GetValue ("Description");
            } 
        }

        /// <summary>
        /// Decoded lazily on first access to Image. A null result is not cached, so later accesses
        /// try again.
        /// </summary>
        Image unitImage = null;

        /// <summary>
        /// Returns the AI's image.
        /// </summary>
        internal Image Image
        {
            get
            {
                if (unitImage == null)
                {
                    unitImage = this.LoadImage();
                }
                return unitImage;
            } 
        }

        /// <summary>
        /// Returns a label containing the Faction, Name combination from the FBI File.
        /// </summary>
        internal string Label
        {
            get
            {
                return (this.GetValue ("Side") + " " + this.GetValue ("Name"));
            } 
        }

        /// <summary>
        /// Returns the AI's In-Game Name.
        /// </summary>
        internal string Name
        {
            get
            {
                return this.GetValue ("Name");
            } 
        }

        /// <summary>
        /// Returns the Unit Name from the FBI File.
        /// </summary>
        internal string UnitName
        {
            get
            {
                return this.GetValue ("UnitName");
            } 
        }

        /// <summary>
        /// Returns the class of File.
        /// </summary>
        internal string UnitClass
        {
            get
            {
                return this.GetValue ("TEDClass");
            } 
        }

        /// <summary>
        /// Returns the Faction, e.g. Arm or Core.
        /// </summary>
        internal string Faction
        {
            get
            {
                return this.GetValue ("Side");
            } 
        }

        /// <summary>
        /// weight
        /// </summary>
        private decimal weight = 0;

        /// <summary>
        /// Accessor for weight amount
        /// </summary>
        public decimal Weight
        {
            get { return weight; }
            set 
            { 
                // Decimal equality ignores scale, so setting 1.00 over 1.0 raises no event.
                if (weight != value)
                {
                    weight = value;

                    if (onChanged != null)
                    {
                        onChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// limit
        /// </summary>
        private decimal limit = 0;

        /// <summary>
        /// Accessor for limit amount
        /// </summary>
        public decimal Limit
        {
            get { return limit; }
            set 
            { 
                if (limit != value)
                {
                    limit = value;

                    if (onChanged != null)
                    {
                        onChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Key:Value pairs of the FBI file's contents, filled during construction
        /// </summary>
        private Dictionary<string, string> fbiValues = new Dictionary<string, string>();

        /// <summary>
        /// Default ctor
        /// </summary>
        public UnitEntry()
        {

        }

        /// <summary>
        /// Initializes the `fbiValues` dictionary with the values read from the FBI file.
        /// </summary>
        public UnitEntry(string filePath, bool orig)
        {
            this.SourceFile = filePath;

            // Called by LoadUnits for each FBI file and again for the merge copy. A missing or
            // unreadable file throws from here.
            var sr = new StreamReader(filePath);
            // Matches "Key=Value" at a line start after optional whitespace, up to the first ';'.
            // Keys contain only letters and underscores, and '=' must follow the key directly.
            // [^;] also matches newlines, so a value lacking ';' runs on into the following lines.
            const string pattern = @"^\s*([A-Za-z_]+)=([^;]+)";

            string data = sr.ReadToEnd();
            MatchCollection matches = Regex.Matches(data, pattern, RegexOptions.Multiline);

            //load our HashList with some data
            foreach (Match m in matches)
            {
                try
                {
                    // Keys are stored upper-case so GetValue lookups ignore case. Values are kept
                    // untrimmed.
                    string key = m.Groups[1].Value.ToUpper();
                    string val = m.Groups[2].Value;

                    // The first occurrence of a key wins; later repeats are ignored.
                    if (!fbiValues.ContainsKey(key))
                    {
                        fbiValues.Add(key, val);
                    }

                }
                catch (ArgumentException)
                {
                    //Prevents duplicate keys from causing an error...
                }
            }

            sr.Close();
        }

        /// <summary>
        /// Creates a bitmap from the unit's PCX file.
        /// </summary>
        internal System.Drawing.Bitmap LoadImage()
        {
            string pcxFile = Path.ChangeExtension(this.SourceFile, "pcx");

            PcxDecoder pcxImage = new PcxDecoder();
            try
            {

                if (File.Exists(pcxFile))
                {
                    pcxImage.LoadPcx(File.ReadAllBytes(pcxFile));
                }
            }
            catch
            {
            }

            // Any read or decode error is swallowed, leaving whatever the decoder holds.
            return pcxImage.PcxImage;
        }

        /// <summary>
        /// Reads in a single value from the file.
        /// </summary>
        /// <param name="property">Property to query</param>
        /// <returns>Element value</returns>
        internal string GetValue(string property)
        {
            // Property names are upper-cased to match the stored keys, so "Side" and "SIDE" read
            // the same field.
            property = property.ToUpper();
            string ret;

            if (fbiValues.Keys.Contains(property))
            {
                ret = fbiValues[property];
            }
            else
            {
                // "???" is what callers see for any field the file lacks.
                ret = "???";
            }

            return ret;
        }

        /// <summary>
        /// Evaluates our file against the design's unit class and faction
        /// </summary>
        /// <returns></returns>
        internal bool MatchesFilter()
        {
            // Model must be set, or this throws. True when the design's class is ALL, is CHANGED and
            // the unit has a weight or limit above zero, or is a text that contains the unit's
            // TEDClass; and the design's Faction is ALL or equals the unit's Side. Case is ignored.
            string unitClass = this.Model.UnitClass.ToUpper();
            string faction = this.Model.Faction.ToUpper();
            bool classMatches = unitClass == "CHANGED" ? (this.Weight > 0 || this.Limit > 0) :
                                unitClass == "ALL" || unitClass.Contains(this.UnitClass.ToUpper());
            return classMatches && (faction == "ALL" || this.Faction.ToUpper() == faction);
        }
    }
    #endregion
}
