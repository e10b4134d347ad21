/*
 * Runs each job end to end against a game folder built by TestGame.Make, using the real windows,
 * controller commands and archive reader. Dialogs shown modally are answered by handlers given to
 * TestGame.WhenShown with the dialog's title, registered before the command that opens them.
 * TestGame.Pump waits until a condition holds. Entries reads an archive's names back, and Shown
 * names the cards a unit panel displays. Several tests read and write files under the user's
 * ApplicationData folder and values in the current user's registry, so they touch state outside
 * the game folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AiDesigner;
using Microsoft.Win32;
using Xunit;

namespace AiDesigner.Tests
{
    /// <summary>
    /// One test for each of the program's jobs, through its own windows and commands.
    /// </summary>
    public class DesignerJobTests
    {
        /// <summary>
        /// Subscribing before the read matters, because the reader reports each name only through
        /// ArchiveEntryFound, with the name as sender. A file that is no archive gives an empty
        /// list.
        /// </summary>
        static List<string> Entries(string archive)
        {
            List<string> names = new List<string>();
            HpiArchive reader = new HpiArchive();
            reader.ArchiveEntryFound += delegate(object name, EventArgs e) { names.Add((string)name); };
            reader.ReadArchiveEntries(archive);
            return names;
        }

        /// <summary>
        /// The names are sorted before joining, so card order does not matter. For example, cards
        /// for CORAK and ARMPW give "ARMPW,CORAK", and an empty panel gives an empty string.
        /// </summary>
        static string Shown(UnitPanel panel)
        {
            Control.ControlCollection cards = TestGame.Find<FlowLayoutPanel>(panel, "unitFlowLayout").Controls;
            return string.Join(",", cards.Cast<UnitControl>().Select(card => card.Unit.UnitName).OrderBy(name => name));
        }

        [Fact]
        public void StartupLoadsTheGameArchivesAndShowsTheArmKbots()
        {
            string game = TestGame.Make();
            // This archive's unit and map names climb out of their folders. The asserts below
            // still expect three units and the single map "Metal Heck", so neither climbing entry
            // counts.
            TestGame.Pack(Path.Combine(game, "climbing.ufo"), "units\\..\\..\\climbed.fbi", "unit", "maps\\..\\..\\climbed.ota", "map");
            AiDesign design = new AiDesign();
            using (MainForm main = new MainForm(design))
            {
                main.Show();
                // Loading runs on the loader thread, so the test waits until units exist and the
                // window has been enabled again.
                TestGame.Pump(() => design.CurrentAi.Units.Count > 0 && main.Enabled);

                Assert.Equal(3, design.CurrentAi.Units.Count);
                Assert.Equal(new[] { "Metal Heck" }, design.Maps.Keys);
                // With the starting filter, the panel shows only the Arm kbot ARMPW.
                Assert.Equal("ARMPW", Shown(TestGame.Find<UnitPanel>(main, "unitPanel")));
                Assert.True(main.Enabled);
                main.Close();
            }
            // Entries whose names climb out of their folder are left in the archive.
            Assert.Empty(Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "climbed.*"));

            // Run on the form's own thread, startup loads as well and returns.
            AiDesign own = new AiDesign();
            // RunStartup is called directly on the thread that owns the form, not on a loader
            // thread as OnShown does.
            Thread thread = new Thread(delegate()
            {
                using (Form owner = new Form())
                {
                    owner.Show();
                    DesignerController controller = new DesignerController(own);
                    controller.SetOwnerForm(owner);
                    controller.RunStartup();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            // The 30000 ms limit fails the test instead of hanging if startup never returns on its
            // own thread.
            Assert.True(thread.Join(30000));
            Assert.Equal(3, own.CurrentAi.Units.Count);
        }

        [Fact]
        public void FilterCommandsShowJustTheirUnits()
        {
            AiDesign design = TestGame.Load(TestGame.Make());
            DesignerController controller = new DesignerController(design);
            using (UnitPanel panel = new UnitPanel())
            {
                // Setting Model subscribes the panel, so each Select call below rebuilds the cards
                // without an explicit refresh.
                panel.Model = design;
                // Traced through the asserts: with the side at Arm, Kbots shows ARMPW. All Sides
                // adds CORAK, All classes adds ARMFLASH, Core narrows to CORAK, and Arm with
                // Vehicles gives ARMFLASH.
                controller.SelectKbots();
                Assert.Equal("ARMPW", Shown(panel));
                controller.SelectAllFactions();
                Assert.Equal("ARMPW,CORAK", Shown(panel));
                controller.SelectAllClasses();
                Assert.Equal("ARMFLASH,ARMPW,CORAK", Shown(panel));
                controller.SelectCore();
                Assert.Equal("CORAK", Shown(panel));
                controller.SelectArm();
                controller.SelectTanks();
                Assert.Equal("ARMFLASH", Shown(panel));

                // After this change, CORAK is the only unit the Changed filter shows across both
                // sides.
                design.CurrentAi.Units["AK - CORAK"].Weight = 0.2M;
                controller.SelectAllFactions();
                controller.SelectChangedClass();
                Assert.Equal("CORAK", Shown(panel));
            }
        }

        [Fact]
        public void ClickedCardEditsItsUnit()
        {
            AiDesign design = TestGame.Load(TestGame.Make());
            // The panel sits on a shown form so its cards get handles and can take focus and edit
            // mode.
            using (Form form = new Form())
            {
                UnitPanel panel = new UnitPanel();
                form.Controls.Add(panel);
                panel.Model = design;
                form.Show();
                new DesignerController(design).SelectAllClasses();
                // The second card is the one for ARMPW, as the later asserts on "Peewee - ARMPW"
                // expect.
                UnitControl card = (UnitControl)TestGame.Find<FlowLayoutPanel>(panel, "unitFlowLayout").Controls[1];
                object changed = null;
                // This records the sender of the card's change event. After the build value is
                // set, the sender must be the card itself.
                card.AddChangedHandler(delegate(object sender, EventArgs e) { changed = sender; });
                card.Select();
                card.EnterEditMode();
                // The asserts after the form closes show that buildUpDown feeds the unit's Limit
                // and priorityUpDown its Weight.
                TestGame.Find<NumericUpDown>(card, "buildUpDown").Value = 5;
                Assert.Same(card, changed);
                TestGame.Find<NumericUpDown>(card, "priorityUpDown").Value = 1.5M;

                // Edited again after view mode, the card takes edit mode's colour and keeps its name.
                card.Disable();
                card.EnterEditMode();
                Assert.Equal(SystemColors.ButtonHighlight, card.BackColor);
                Assert.Equal("Peewee", card.Name);
                form.Close();
            }
            // The edits are read back from the design's unit entry, so they must outlive the form
            // and its cards.
            Assert.Equal(5M, design.CurrentAi.Units["Peewee - ARMPW"].Limit);
            Assert.Equal(1.5M, design.CurrentAi.Units["Peewee - ARMPW"].Weight);
        }

        [Fact]
        public void NewDesignZeroesEveryUnitAndTakesTheName()
        {
            AiDesign design = TestGame.Load(TestGame.Make());
            foreach (UnitEntry unit in design.CurrentAi.Units.Values)
            {
                // Every unit gets nonzero values first, so the zero check below shows that
                // NewAiDesign cleared them.
                unit.Weight = 3;
                unit.Limit = 4;
            }
            // Registered first, because NewAiDesign shows its dialog and returns only after the
            // handler clicks OK.
            TestGame.WhenShown("New AI Design", dialog =>
            {
                TestGame.Find<TextBox>(dialog, "aiNameTextBox").Text = "Tank Rush";
                TestGame.Find<TextBox>(dialog, "authorTextBox").Text = "Zora";
                TestGame.Click(dialog, "OK");
            });
            DesignerController controller = new DesignerController(design);
            controller.NewAiDesign();

            // The name "Tank Rush" is stored with " AI" appended.
            Assert.Equal("Tank Rush AI", design.CurrentAi.Name);
            Assert.All(design.CurrentAi.Units.Values, unit => Assert.Equal(0M, unit.Weight + unit.Limit));
            // The author reaches the written text as the "-Auth: Zora" line in AI\aidesigner2.txt
            // under ApplicationData.
            Assert.True(controller.CreatePlayTestFile());
            string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AI", "aidesigner2.txt");
            Assert.Contains("-Auth: Zora", File.ReadAllText(text));
        }

        [Fact]
        public void SavedDesignOpensFromItsArchive()
        {
            string game = TestGame.Make();
            AiDesign design = TestGame.Load(game);
            DesignerController controller = new DesignerController(design);
            // ARMPW gets weight 2.5 and limit 7, and ARMFLASH gets limit 1. The text checks below
            // expect the weight written with two decimals, as "2.50".
            design.CurrentAi.Units["Peewee - ARMPW"].Weight = 2.5M;
            design.CurrentAi.Units["Peewee - ARMPW"].Limit = 7;
            design.CurrentAi.Units["Flash - ARMFLASH"].Limit = 1;

            // Save writes the design as text and packs it as ai\NAME.txt.
            Assert.True(controller.CreatePlayTestFile());
            string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AI", "aidesigner2.txt");
            string saved = File.ReadAllText(text);
            string ufo = Path.Combine(game, "Rush.ufo");
            new HpiArchive().PackAiText(ufo, text, "Rush");
            // PackAiText names the single entry after its third argument, so "Rush" becomes
            // ai\Rush.txt.
            Assert.Equal(new[] { "ai\\Rush.txt" }, Entries(ufo));
            Assert.Contains("Weight ARMPW 2.50", saved);
            // Line endings are normalised to \r\n so the expected Plan Easy block matches whatever
            // NewLine the platform uses.
            Assert.Contains("Plan Easy\r\nLimit ARMFLASH 0\r\nLimit ARMPW 3\r\n", saved.Replace(Environment.NewLine, "\r\n"));

            // The design is reset before loading, so the values checked below come from the
            // extracted script.
            design.CurrentAi.ResetUnits();
            Assert.True(new HpiArchive().ExtractAiScripts(ufo));
            using (ArchiveSelectDialog select = new ArchiveSelectDialog())
            {
                select.Show();
                ListBox scripts = TestGame.Find<ListBox>(select, "scriptListBox");
                Assert.Equal("Rush.txt", ((FileInfo)scripts.Items[0]).Name);
                scripts.SelectedIndex = 0;
                TestGame.Click(select, "OK");
                // After OK, the dialog's FileName holds the full path of Rush.txt, which
                // LoadFromFile reads.
                design.CurrentAi.LoadFromFile(select.FileName);
                select.Close();
            }

            // The Plan Hard limit wins over the Easy one met first.
            Assert.Equal(2.5M, design.CurrentAi.Units["Peewee - ARMPW"].Weight);
            Assert.Equal(7M, design.CurrentAi.Units["Peewee - ARMPW"].Limit);
            Assert.Equal(0M, design.CurrentAi.Units["AK - CORAK"].Limit);

            // Open takes an archive named in upper case for an archive too, and offers its scripts.
            string upper = Path.Combine(game, "RUSH.UFO");
            File.Move(ufo, upper);
            bool offered = false;
            TestGame.WhenShown("Open AI Design", dialog =>
            {
                // The first combo box with empty text is taken as the open dialog's file-name
                // field.
                dialog.Controls.OfType<ComboBox>().First(box => box.Text == "").Text = upper;
                TestGame.Click(dialog, "Open");
            });
            // offered records that the archive's script list was shown. OpenDesign must still end
            // with OK after a script is chosen there.
            TestGame.WhenShown("Total Annihilaton Archive", dialog =>
            {
                offered = true;
                TestGame.Find<ListBox>(dialog, "scriptListBox").SelectedIndex = 0;
                TestGame.Click(dialog, "OK");
            });
            Assert.Equal(DialogResult.OK, controller.OpenDesign());
            Assert.True(offered);
        }

        [Fact]
        public void OpenArchiveListsItsFilesAndExtractsOneWhole()
        {
            string game = TestGame.Make();
            string target = Path.Combine(game, "extracted.pcx");
            using (HpiManagerPanel panel = new HpiManagerPanel())
            {
                panel.ArchiveFileName = Path.Combine(game, "totala1.hpi");
                panel.LoadArchive();
                // The archive built by TestGame.Make holds six entries.
                Assert.Equal(6, TestGame.Find<ListBox>(panel, "entryListBox").Items.Count);
                // The entry is asked for in upper case with a forward slash. A return of 1 is
                // expected, meaning the entry was found and written.
                Assert.Equal(1, new HpiArchive().ExtractArchiveFile(panel.ArchiveFileName, new StringBuilder("UNITPICS/ARMPW.PCX"), new StringBuilder(target)));
            }
            // The whole entry was extracted: the file's bytes equal TestGame.Pcx exactly.
            Assert.Equal(TestGame.Pcx, File.ReadAllBytes(target));
        }

        [Fact]
        public void FilesThatAreNoArchivesYieldNothing()
        {
            string game = TestGame.Make();
            string text = Path.Combine(game, "notes.ufo");
            File.WriteAllText(text, "no archive");

            // A text file with a .ufo name is no archive. Extracting scripts returns false, no
            // entries are listed, and extracting a file returns 0.
            Assert.False(new HpiArchive().ExtractAiScripts(text));
            Assert.Empty(Entries(text));
            Assert.Equal(0, new HpiArchive().ExtractArchiveFile(text, new StringBuilder("ai\\notes.txt"), new StringBuilder(text + ".txt")));
            // A real archive asked for a missing entry also returns 0 and leaves no output file
            // behind.
            Assert.Equal(0, new HpiArchive().ExtractArchiveFile(Path.Combine(game, "totala1.hpi"), new StringBuilder("units\\none.fbi"), new StringBuilder(text + ".fbi")));
            Assert.False(File.Exists(text + ".fbi"));

            // A script whose name climbs out of the AI folder is left in the archive.
            string climbing = Path.Combine(game, "climbing.ufo");
            TestGame.Pack(climbing, "ai\\..\\..\\escaped.txt", "Weight ARMPW 1.00");
            Assert.False(new HpiArchive().ExtractAiScripts(climbing));
            Assert.False(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "escaped.txt")));
        }

        [Fact]
        public void MergeCopiesOnlyTheCheckedGroup()
        {
            string game = TestGame.Make();
            AiDesign design = TestGame.Load(game);
            string other = Path.Combine(game, "other.txt");
            // The other design sets weights 4, 5 and 6 and, under Plan Hard, limits 9, 8 and 7 for
            // ARMPW, ARMFLASH and CORAK.
            File.WriteAllText(other, "Weight ARMPW 4.00\nWeight ARMFLASH 5.00\nWeight CORAK 6.00\nPlan Hard\nLimit ARMPW 9\nLimit ARMFLASH 8\nLimit CORAK 7\n");
            design.MergeAi.LoadFromFile(other);

            using (MergeAiForm merge = new MergeAiForm(design))
            {
                merge.Show();
                ListView groups = TestGame.Find<ListView>(merge, "mainListView");
                // The merge list offers 20 groups. Checking Arm Kbots alone leaves one control in
                // the flow layout.
                Assert.Equal(20, groups.Items.Count);
                groups.Items.Cast<ListViewItem>().Single(item => item.Text == "Arm Kbots").Checked = true;
                Assert.Single(TestGame.Find<FlowLayoutPanel>(merge, "mainFlowLayout").Controls);
                TestGame.Click(merge, "OK");
                Assert.Equal(DialogResult.OK, merge.DialogResult);
            }

            // Only ARMPW, in the checked group, takes the other design's values, 4 and 9.
            // ARMFLASH's weight and CORAK's limit stay 0, although the other design gives them 5
            // and 7.
            Assert.Equal(4M, design.CurrentAi.Units["Peewee - ARMPW"].Weight);
            Assert.Equal(9M, design.CurrentAi.Units["Peewee - ARMPW"].Limit);
            Assert.Equal(0M, design.CurrentAi.Units["Flash - ARMFLASH"].Weight);
            Assert.Equal(0M, design.CurrentAi.Units["AK - CORAK"].Limit);
        }

        [Fact]
        public void PlayTestPacksTheMapWithTheDesignAndStartsTheGame()
        {
            string game = TestGame.Make();
            AiDesign design = TestGame.Load(game);
            string log = Path.Combine(game, "started.txt");
            // totala.exe is written as a shell script that prints its arguments to started.txt.
            // chmod makes it runnable, so the test can read how the game was started.
            File.WriteAllText(Path.Combine(game, "totala.exe"), "#!/bin/sh\necho \"$@\" > \"" + log + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(game, "totala.exe") + "\"").WaitForExit();

            TestGame.WhenShown("Play Test", dialog =>
            {
                TestGame.Find<ListBox>(dialog, "mapListBox").SelectedItem = "Metal Heck";
                TestGame.Find<CheckBox>(dialog, "windowedCheckBox").Checked = true;
                TestGame.Click(dialog, "OK");
            });
            new DesignerController(design).ShowPlayTest();
            // The game's start is awaited by waiting until the script has written its log.
            TestGame.Pump(() => File.Exists(log));

            string ufo = Path.Combine(game, "AiDesigner2.ufo");
            // The play-test archive holds the design text and the chosen map's .tnt and .ota
            // files. Both map files are named with "AI Designer - " before the map name.
            Assert.Equal(new[] { "AI\\aidesigner2.txt", "Maps\\AI Designer - Metal Heck.tnt", "Maps\\AI Designer - Metal Heck.ota" }, Entries(ufo));
            string ota = Path.Combine(game, "map.ota");
            new HpiArchive().ExtractArchiveFile(ufo, new StringBuilder("Maps\\AI Designer - Metal Heck.ota"), new StringBuilder(ota));
            string map = File.ReadAllText(ota);
            // The packed .ota must name aidesigner2 as its AI profile, leave useonlyunits empty
            // and hold one schema.
            Assert.Contains("aiprofile=aidesigner2;", map);
            Assert.Contains("useonlyunits=;", map);
            Assert.Contains("SCHEMACOUNT=1;", map);
            // With Windowed checked, the whole argument line is -d.
            Assert.Equal("-d", File.ReadAllText(log).Trim());
        }

        [Fact]
        public void RandomizeStaysWithinThePreferences()
        {
            // Preferences that only the older key holds are used, also once the settings were saved.
            RegistryKey own = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\SmallAiDesigner\");
            // Passing false makes DeleteValue skip a value that is already absent instead of
            // throwing.
            own.DeleteValue("WeightMax", false);
            own.DeleteValue("LimitMax", false);
            RegistryKey older = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VB and VBA Program Settings\Designer\Options");
            // The older key holds 0.7 as the weight bound and 3 as the limit bound, both stored as
            // strings.
            older.SetValue("WeightMax", "0.7");
            older.SetValue("LimitMax", "3");
            AiDesign design = TestGame.Load(TestGame.Make());
            DesignerController controller = new DesignerController(design);
            TestGame.WhenShown("Random", box => TestGame.Click(box, "OK"));
            controller.RandomizeWeights();
            // Both bounds are strict: every limit stays below 3 and every weight below 0.7.
            Assert.All(design.CurrentAi.Units.Values, unit => Assert.True(unit.Limit < 3 && unit.Weight < 0.7M));

            TestGame.WhenShown("Preferences", dialog =>
            {
                TestGame.Find<TextBox>(dialog, "weightMaxTextBox").Text = "0.5";
                TestGame.Find<TextBox>(dialog, "limitMaxTextBox").Text = "2";
                TestGame.Click(dialog, "OK");
            });
            controller.OpenAiProperties();
            // The second Preferences dialog is cancelled after typing 99, so the saved limit stays
            // 2.
            TestGame.WhenShown("Preferences", dialog =>
            {
                TestGame.Find<TextBox>(dialog, "limitMaxTextBox").Text = "99";
                TestGame.Click(dialog, "Cancel");
            });
            controller.OpenAiProperties();

            TestGame.WhenShown("Random", box => TestGame.Click(box, "OK"));
            controller.RandomizeWeights();

            // Randomizing again stays under the values OK saved, 0.5 and 2, not under the
            // cancelled 99.
            Assert.All(design.CurrentAi.Units.Values, unit => Assert.True(unit.Limit < 2 && unit.Weight < 0.5M));
        }
    }
}
