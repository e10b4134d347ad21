/*
 * Lets the user pick a source map and play-test the current design: the list shows each map's
 * in-game name, OK stays disabled until one is selected, and OK asks the controller to build the
 * play-test file, then exports the chosen map and starts the game. Model and Controller must be
 * assigned before PopulateMaps or OK is used.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace AiDesigner
{
    public partial class AiPlayTestPanel : BasePanel
    {
        /// <summary>
        /// Reference to the Model
        /// </summary>
        internal AiDesign Model { get; set; }

        /// <summary>
        /// Reference to the Controller
        /// </summary>
        internal DesignerController Controller { get; set; }

        public AiPlayTestPanel(): base()
        {
            InitializeComponent();
        }

        public void PopulateMaps()
        {
            foreach (UnitRecord map in Model.Maps.Values)
            {
                mapListBox.Items.Add(map.InGameName);
            }
        }

        private void HandleMapSelectionChanged(object sender, EventArgs e)
        {
            okButton.Enabled = (mapListBox.SelectedItem != null);
        }

        private void HandleOkButtonClicked(object o, EventArgs e)
        {
            bool isGood = Controller.CreatePlayTestFile();

            if(isGood)
            {
                string gameDir = Model.GetGameDirectory();
                // The list text is the map's in-game name, which is also the key AddMap stores it
                // under in Model.Maps, so the selected entry always finds its record.
                UnitRecord map = Model.Maps[mapListBox.Text];
                    map.GameDirectory = gameDir;
                    map.Export();

                string totalaExe = string.Format("{0}\\totala.exe", gameDir.Trim());

                // When totala.exe is absent from the game folder the map is still exported but
                // nothing is launched.
                if(File.Exists(totalaExe))
                {
                    string switches = "";

                    if(windowedCheckBox.Checked)
                    {
                        // Going by the checkbox text, the -d switch starts the game windowed.
                        switches = "-d";                    
                    }

                    Process p = new Process();            
                    p.StartInfo.FileName = totalaExe;
                    p.StartInfo.Arguments = switches;
                    p.StartInfo.CreateNoWindow = true;
                    // The game is not waited on; the designer stays usable while it runs.
                    // Disposing releases the handle to the game, not the game itself.
                    p.Start();
                    p.Dispose();
                }
            }
        }

        private void PlayTestAiWindowPanel_Load(object o, EventArgs e)
        {

        }
    }
}
