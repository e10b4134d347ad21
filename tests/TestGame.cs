using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AiDesigner;
using Xunit;

// The tests share the settings and %APPDATA%, and drive forms on their own thread: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AiDesigner.Tests
{
    /// <summary>
    /// A small game folder for the tests, written through the program's own archive calls, and ways
    /// to drive its windows.
    /// </summary>
    internal static class TestGame
    {
        internal static string AppData
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SAID2"); }
        }

        /// <summary>
        /// A fresh game folder holding totala1.hpi (an Arm Kbot with its picture, an Arm tank, a
        /// Core Kbot and a map), stored as the game folder; what earlier tests extracted is removed.
        /// </summary>
        internal static string Make()
        {
            if (Directory.Exists(AppData))
            {
                Directory.Delete(AppData, true);
            }
            string game = Path.Combine(Path.GetTempPath(), "aidesigner-game-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(game);
            Pack(Path.Combine(game, "totala1.hpi"),
                "units\\armpw.fbi", Fbi("ARMPW", "ARM", "KBOT", "Peewee"),
                "unitpics\\armpw.pcx", Pcx,
                "units\\armflash.fbi", Fbi("ARMFLASH", "ARM", "TANK", "Flash"),
                "units\\corak.fbi", Fbi("CORAK", "CORE", "KBOT", "AK"),
                "maps\\Metal Heck.ota", "[GlobalHeader]\r\n{\r\nmissionname=Metal Heck;\r\nuseonlyunits=armpw;\r\nSCHEMACOUNT=3;\r\n[Schema 0]\r\n{\r\naiprofile=DEFAULT;\r\n}\r\n}\r\n",
                "maps\\Metal Heck.tnt", "TNT map data");
            SettingsStore settings = new SettingsStore();
            settings.LoadDefaults();
            settings.LoadSettings();
            settings.SetSetting("TADir", game);
            settings.SaveSettings();
            return game;
        }

        /// <summary>
        /// The game folder's units and maps extracted and loaded, as startup does for each archive.
        /// </summary>
        internal static AiDesign Load(string game)
        {
            AiDesign design = new AiDesign();
            new HpiArchive(design).ExtractUnitsAndMaps(Path.Combine(game, "totala1.hpi"));
            design.LoadAll();
            return design;
        }

        /// <summary>
        /// Writes an archive of the given entry names and contents (text or bytes).
        /// </summary>
        internal static void Pack(string archive, params object[] entries)
        {
            IntPtr pack = HpiArchive.CreateArchive(new StringBuilder(archive), IntPtr.Zero);
            for (int i = 0; i < entries.Length; i += 2)
            {
                string source = Path.GetTempFileName();
                byte[] content = entries[i + 1] as byte[] ?? Encoding.ASCII.GetBytes((string)entries[i + 1]);
                File.WriteAllBytes(source, content);
                HpiArchive.AddFile(pack, new StringBuilder((string)entries[i]), new StringBuilder(source));
            }
            HpiArchive.PackArchive(pack, IntPtr.Zero);
        }

        static string Fbi(string unitName, string side, string tedClass, string name)
        {
            return string.Format("[UNITINFO]\r\n{{\r\nUnitName={0};\r\nSide={1};\r\nName={2};\r\nDescription=A unit;\r\nTEDClass={3};\r\n}}\r\n", unitName, side, name, tedClass);
        }

        /// <summary>
        /// A 2×2 PCX picture: red, red over blue, red. The first line is one run of two, the second
        /// two single bytes.
        /// </summary>
        internal static byte[] Pcx
        {
            get
            {
                byte[] data = new byte[128 + 4 + 769];
                data[0] = 10; data[1] = 5; data[2] = 1; data[3] = 8;
                data[8] = 1; data[10] = 1; data[65] = 1; data[66] = 2;
                data[128] = 0xC2; data[129] = 1; data[130] = 2; data[131] = 1;
                data[132] = 12;
                data[133 + 3] = 255;
                data[133 + 8] = 255;
                return data;
            }
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Once a window whose title starts with the given text shows, hands it to answer: for the
        /// modal dialogs that the program's commands open.
        /// </summary>
        internal static void WhenShown(string title, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && form.Text.StartsWith(title))
                    {
                        timer.Dispose();
                        answer(form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Clicks the button with the given text (without its access key) inside root.
        /// </summary>
        internal static bool Click(Control root, string text)
        {
            foreach (Control control in root.Controls)
            {
                Button button = control as Button;
                if (button != null && button.Text.Replace("&", "") == text)
                {
                    button.PerformClick();
                    return true;
                }
                if (Click(control, text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the message loop of this thread until done holds, or 30 seconds have passed.
        /// </summary>
        internal static void Pump(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
