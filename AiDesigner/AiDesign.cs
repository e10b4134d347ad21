using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Threading;

namespace AiDesigner
{
    /// <summary>
    /// Holds the loaded units, maps and the current filter, and raises events that views observe.
    /// Events are raised on whichever thread does the loading.
    /// </summary>
    public class AiDesign
    {
        #region Events to manage for Observers

        /// <summary>
        /// Occurs when a unit has been loaded.
        /// </summary>
        private EventHandler onUnitLoaded = null;

        /// <summary>
        /// The four Add/Remove pairs wrap private delegates. Only this class can raise them, and
        /// each raise checks for null in case no observer is attached.
        /// </summary>
        internal void AddUnitLoaded(EventHandler value)
        {
            onUnitLoaded += value;
        }

        internal void RemoveUnitLoaded(EventHandler value)
        {
            onUnitLoaded -= value;
        }

        /// <summary>
        /// Occurs when all data has been loaded.
        /// </summary>
        private EventHandler onDataLoaded = null;

        internal void AddDataLoaded(EventHandler value)
        {
            onDataLoaded += value;
        }

        internal void RemoveDataLoaded(EventHandler value)
        {
            onDataLoaded -= value;
        }

        /// <summary>
        /// Occurs when an archive file has been found.
        /// </summary>
        private EventHandler onFileFound = null;

        internal void AddFileFound(EventHandler value)
        {
            onFileFound += value;
        }

        internal void RemoveFileFound(EventHandler value)
        {
            onFileFound -= value;
        }

        /// <summary>
        /// Occurs when a property has been changed.
        /// </summary>
        private EventHandler onPropertyChanged = null;

        internal void AddPropertyChanged(EventHandler value)
        {
            onPropertyChanged += value;
        }

        internal void RemovePropertyChanged(EventHandler value)
        {
            onPropertyChanged -= value;
        }

        #endregion

        /// <summary>
        /// Local instance of the archive reader
        /// </summary>
        HpiArchive m_archive = new HpiArchive();

        /// <summary>
        /// Local instance of the progress window
        /// </summary>
        internal ProgressWindow waitForm = new ProgressWindow();


        /// <summary>
        /// Returns an applicable Ai object
        /// </summary>
        AiProfile m_currentAi = new AiProfile();

        /// <summary>
        /// Returns an applicable Ai object
        /// </summary>
        AiProfile m_mergeAi = new AiProfile();

        /// <summary>
        /// Dictionary of available maps, keyed by in-game name
        /// </summary>
        SortedDictionary<string, UnitRecord> maps = new SortedDictionary<string, UnitRecord>();

        /// <summary>
        /// Primary accessor for the available maps
        /// </summary>
        internal SortedDictionary<string, UnitRecord> Maps
        {
            get
            {
                return maps;
            }
        }

        /// <summary>
        /// Returns the current AI design.
        /// </summary>
        public AiProfile CurrentAi
        {

            get
            {
                return m_currentAi;
            }
        }

        /// <summary>
        /// Returns a merge version of the AI that is suitable for working.
        /// </summary>
        internal AiProfile MergeAi
        {

            get
            {
                return m_mergeAi;
            }
        }

        /// <summary>
        /// The AI Class Unit of choice
        /// </summary>
        private string unitClass = "Kbot";

        /// <summary>
        /// Sets the working unit class
        /// </summary>
        internal string UnitClass
        {

            set
            {
                var cultInfo = new CultureInfo("en-US", false);
                var text = cultInfo.TextInfo;

                // Lower-casing first matters because ToTitleCase leaves all-caps words alone.
                // Example: "KBOT" becomes "kbot", then "Kbot". A fixed en-US culture keeps the
                // result the same on every machine. A null value throws.
                unitClass = text.ToTitleCase(value.ToLower());

                // Unlike Faction, this raises the event even when the value is unchanged.
                if (onPropertyChanged != null)
                {
                    onPropertyChanged(this,new EventArgs());
                }
            }
            get
            {
                return unitClass;
            }

        }

        /// <summary>
        /// The AI faction we want to look at
        /// </summary>
        private string faction = "Arm";

        /// <summary>
        /// Sets the working faction
        /// </summary>
        internal string Faction
        {
            set
            {

                // Ordinal, case-sensitive comparison: "arm" after "Arm" counts as a change and
                // notifies.
                if (faction != value)
                {
                    faction = value;

                    if (onPropertyChanged != null)
                    {
                        onPropertyChanged(this, new EventArgs());
                    }
                }
            }
            get
            {
                return faction;
            }

        }

        /// <summary>
        /// ctor
        /// </summary>
        internal AiDesign()
        {
            m_archive = new HpiArchive(this);
        }

        /// <summary>
        /// Loads the stored units and notifies observers.
        /// </summary>
        internal void LoadAll()
        {
            // Order matters: units are loaded before FinishLoading, and observers hear
            // onDataLoaded only after both.
            LoadUnits();
            FinishLoading();

            if (onDataLoaded != null)
            {
                onDataLoaded(this, new EventArgs());
            }
        }

        /// <summary>
        /// Enumerates and loads FBI Files
        /// </summary>
        internal void LoadUnits()
        {

            UnitEntry fbiFile = null;

            //We want to get the application directory folder
            string path = string.Format("{0}\\SAID2\\Units", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

            if (Directory.Exists(path))
            {
                DirectoryInfo dir = new DirectoryInfo(path);

                foreach (FileInfo f in dir.EnumerateFiles("*.fbi"))
                {

                    fbiFile = new UnitEntry(f.FullName, true) { Model = this };

                    // The first file with a given "Name - UnitName" key wins; later duplicates are
                    // not stored.
                    if (!m_currentAi.Units.ContainsKey(fbiFile.Key))
                    {
                        m_currentAi.Units.Add(fbiFile.Key, fbiFile);
                        // The merge copy is read separately from the same file, with orig false
                        // and no Model set.
                        m_mergeAi.Units.Add(fbiFile.Key, new UnitEntry(f.FullName, false));

                    }

                    // Fires for every file, duplicates included, so the count matches
                    // CountUnitFiles and can drive the progress bar. The sender is the UnitEntry,
                    // not the model.
                    if (onUnitLoaded != null)
                    {
                        onUnitLoaded(fbiFile, new EventArgs());
                    }

                    // Gives up the rest of the time slice so other threads, such as the progress
                    // UI, get to run between files.
                    Thread.Sleep(0);
                }
            }

            Thread.Sleep(0);
        }

        /// <summary>
        /// Completes the loading step
        /// </summary>
        internal void FinishLoading()
        {
        }

        /// <summary>
        /// Walks the maps, hpi, and the ccx to create our dataset
        /// </summary>
        internal void ReloadArchives()
        {
            // Only the current design's units are cleared; maps and the merge design keep their
            // entries.
            m_currentAi.Units.Clear();

            //using the currently checked archives, load each archive into memory
            LoadArchiveFiles("*.ufo");
            // Each pattern is a separate pass over the game folder. "*.gp?" matches any single
            // final character.
            LoadArchiveFiles("*.hpi");
            LoadArchiveFiles("*.ccx");
            LoadArchiveFiles("*.gp?");

        }

        /// <summary>
        /// Calculates the number of AIs that exist in storage.
        /// </summary>
        /// <returns>Count of AIs found</returns>
        internal int CountUnitFiles()
        {
            //We want to get the application directory folder
            string path = string.Format("{0}\\SAID2\\Units", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

            if (Directory.Exists(path))
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                // Counts the same "*.fbi" files that LoadUnits enumerates. Returns 0 when the
                // folder is missing.
                return dir.GetFiles("*.fbi").Count();
            }
            return 0;
        }

        /// <summary>
        /// Calculates the number of maps that exist in storage.
        /// </summary>
        /// <returns>Count of maps found</returns>
        internal int CountMapFiles()
        {
            //We want to get the application directory folder
            string path = string.Format("{0}\\SAID2\\Maps", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

            if (Directory.Exists(path))
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                // Reads %APPDATA%\SAID2\Maps and counts "*.ota" files. Returns 0 when the folder
                // is missing.
                return dir.GetFiles("*.ota").Count();
            }
            return 0;
        }

        /// <summary>
        /// Loads the given file into our existing Ai.
        /// </summary>
        /// <param name="path"></param>
        internal void LoadDesign(string path)
        {
            m_currentAi.LoadFromFile(path);
        }
     
        /// <summary>
        /// Stores a new map in memory
        /// </summary>
        /// <param name="mapName">Map File</param>
        /// <param name="archiveName">Archive File</param>
        public void AddMap(string mapName, string archiveName)
        {
            //store a map in memory
            var map = new UnitRecord
            {
                MapFileName = mapName,
                ArchiveFileName = archiveName
            };

            // Keyed by in-game name; the first map with a name wins. The sorted dictionary makes
            // the map list come out in key order.
            if (!maps.Keys.Contains(map.InGameName))
            {
                maps.Add(map.InGameName, map);
            }
        }

        /// <summary>
        /// Returns the game's root folder from the stored settings
        /// </summary>
        /// <returns>Empty or The path the Total Annihilation Directory</returns>
        public string GetGameDirectory()
        { 

            string gameDir = string.Empty;

            var regSettings = new SettingsStore();
                regSettings.LoadDefaults();
                regSettings.LoadSettings();
                // Defaults are loaded before stored settings, so a stored value takes precedence.
                gameDir = regSettings.GetSetting("TADir");

            //value wasn't found in registry, so we'll give them an opportuntiy to fix it.
            if (gameDir.Trim().Length == 0)
            {
                // PromptGameDirectory saves through its own settings instance, so this instance
                // must reload to see the new value. If the user cancels, the blank value is
                // returned.
                this.PromptGameDirectory();

                regSettings.LoadSettings();
                gameDir = regSettings.GetSetting("TADir");
            }

            return gameDir;
        }

        /// <summary>
        /// Prompts the user to select the game root folder
        /// </summary>
        /// <returns>If the setting TADir was written or not.</returns>
        public bool PromptGameDirectory()
        {
            var regSettings = new SettingsStore();
                regSettings.LoadDefaults();
                regSettings.LoadSettings();

            bool isFound = false;

            var folderBrowser = new FolderBrowserDialog();
            folderBrowser.Description = "Total Annihilation directory";

            // The setting is written only when the user confirms a folder; cancel leaves the
            // stored value untouched and returns false.
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                string gameDir = folderBrowser.SelectedPath;
                regSettings.SetSetting("TADir", gameDir);
                regSettings.SaveSettings();
                isFound = true;
            }
            folderBrowser.Dispose();

            return isFound;
        }

        /// <summary>
        /// Walks our gameDir and reads the archive files
        /// </summary>
        /// <param name="filePattern">File extension search pattern</param>
        internal void LoadArchiveFiles(string filePattern)
        {

            var regSettings = new SettingsStore();
                regSettings.LoadDefaults();
                regSettings.LoadSettings();

            // Requires at least one open form; index 0 is the first form opened.
            Form mainForm = Application.OpenForms[0];
            Form waitform;

            string gameDir = regSettings.GetSetting("TADir");

            //Only traverse our archives if we can be confident there is something to read
            if (mainForm.OwnedForms.Count() > 0 && Directory.Exists(gameDir))
            {

                waitform = mainForm.OwnedForms[0];
                DirectoryInfo d = new DirectoryInfo(gameDir);

                foreach (var file in d.EnumerateFiles(filePattern))
                {
                    //stop once the wait window has been closed
                    if (waitform.Visible == false)
                    {
                        break;
                    }

                    //don't forget to update the progress!
                    if (onFileFound != null)
                    {
                        // The sender is the archive file name, not the model.
                        onFileFound(file.Name, new EventArgs());
                    }

                    m_archive.ExtractUnitsAndMaps(file.FullName);
                }

            }

            Thread.Sleep(0);

        }

      
    }
}
