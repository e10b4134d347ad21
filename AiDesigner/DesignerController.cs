/*
 * Connects the designer's window commands to the AI model: it opens, merges, saves and randomizes
 * AI designs, sets the unit filters, and runs the startup load behind a progress window. Settings
 * are read from a SettingsStore, and the current design is written as a text file with a header,
 * one weight line per unit and three plans whose limits are scaled by fixed factors. Opening and
 * merging accept a plain text design or an archive; archives are first extracted and the user
 * picks one script from them. During startup the model's loading events are routed to handlers
 * that update the progress window, and they are unsubscribed once loading ends. Dialogs are owned
 * by the form given to SetOwnerForm, and that form's thread decides whether the progress window is
 * shown and closed directly or through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

// Provides an interface to the AI model and updates view components when changes occur

namespace AiDesigner
{
  public class DesignerController
  {

  #region members
    SettingsStore m_Registry = new SettingsStore();
    AiDesign m_Model = new AiDesign();
    /// <summary>
    /// Shared by RunStartup, the three progress handlers, ShowSplash and CloseSplash, so all of
    /// them update and close the same window.
    /// </summary>
    ProgressWindow m_Splash = new ProgressWindow();

    /// <summary>
    /// Owner of the dialogs and of the progress window; RunStartup checks this form's
    /// InvokeRequired to choose how the progress window is shown and closed.
    /// </summary>
    Form m_MainForm = new Form();

    
    /// <summary>
    /// Multipliers applied to each unit's limit when the Easy, Medium and Hard plans are written;
    /// the Hard factor of 1.0 writes the limit unchanged.
    /// </summary>
    decimal m_EasyDefault = 0.5M;
    decimal m_MediumDefault = 0.75M;
    decimal m_HardDefault = 1.0M;
  #endregion

  #region properties
    public SettingsStore Registry
    {
      get { return m_Registry; }
    }

    public AiDesign Model
    {
      get { return m_Model; }
    }
  #endregion

  #region public methods
    /// <summary>
    /// LoadDefaults adds its keys with Add, so calling it a second time on the same store would
    /// throw a duplicate-key error; here it runs once, and the registry values are then loaded over
    /// those defaults.
    /// </summary>
    public DesignerController()
    {
      m_Registry.LoadDefaults();
      m_Registry.LoadSettings();
    }

    /// <summary>
    /// Runs the parameterless constructor first, so settings are loaded, and then replaces the
    /// AiDesign created by the field initializer with the given model.
    /// </summary>
    public DesignerController(AiDesign model) : this()
    {
      m_Model = model;
    }

    /// <summary>
    /// On OK the current design is renamed and its units are reset; on Cancel nothing changes.
    /// </summary>
    public void NewAiDesign()
    {
      // display the ai name dialog
      DesignNameDialog dialog = new DesignNameDialog();
      DialogResult d = dialog.ShowDialog(m_MainForm);
      if (d == DialogResult.OK)
      {
        Model.CurrentAi.Name = dialog.GetAiName();
        Model.CurrentAi.ResetUnits();
      } 
    }

    public void SetOwnerForm(Form value)
    {
      m_MainForm = value;
    }

    /// <summary>
    /// Saving takes two steps: the text design is written under the user's application data folder
    /// and is then packed into the archive.
    /// </summary>
    public void SaveDesign()
    {
      SaveFileDialog sfd = new SaveFileDialog();
      sfd.Filter = "Total Annihilation Archive|*.ufo";
      sfd.Title = "Save AI Design";

      if (sfd.ShowDialog() == DialogResult.OK)
      {
        if (sfd.FileName.Trim().Length > 0)
        {
          HpiArchive ar = new HpiArchive();
          string fd = string.Format("{0}\\SAID2\\Ai\\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
          if (!Directory.Exists(fd))
          {
            Directory.CreateDirectory(fd);
          }
          // The chosen extension is dropped, so "C:\ai\Mine.dat" writes the text file as
          // "...\SAID2\Ai\Mine.txt" and the archive as "C:\ai\Mine.ufo".
          string aiName = Path.GetFileNameWithoutExtension(sfd.FileName);
          string altPath = string.Format("{0}{1}.txt", fd, aiName);
          this.SaveAiFile(altPath);
        
          string destFilename = string.Format("{0}\\{1}.ufo", Path.GetDirectoryName(sfd.FileName), aiName);

          ar.PackAiText(destFilename, altPath, aiName);
        }
      }
    }

    /// <summary>
    /// Returns the open dialog's result, so a caller sees OK even when the size check, extraction
    /// or script selection then leaves the design unchanged.
    /// </summary>
    public DialogResult OpenDesign()
    {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Filter = "AI Designs and Archives|*.txt;*.ufo;*.hpi;*.ccx;*.gp?";

      ofd.Title = "Open AI Design";

      DialogResult dr = ofd.ShowDialog();
      if (dr == DialogResult.OK)
      {
        if (ValidateSize(ofd.FileName))
        {
          // Matches the extension in any case and anywhere in the path, not only at the end, and
          // "gp." accepts any third letter, as the *.gp? filter does.
          string pattern = @".+?\.(ccx|gp.|hpi|ufo)";
          bool isArchive = Regex.IsMatch(ofd.FileName, pattern, RegexOptions.IgnoreCase);
          HpiArchive ar = new HpiArchive();

          if (isArchive)
          {
            // When extraction succeeds, ArchiveSelectDialog lists the extracted scripts and the
            // chosen one replaces the current design.
            if (ar.ExtractAiScripts(ofd.FileName))
            {
              ArchiveSelectDialog si = new ArchiveSelectDialog();
              if (si.ShowDialog() == DialogResult.OK)
              {
                Model.CurrentAi.LoadFromFile(si.FileName);
              }
            }
            else
            {
              string message = string.Format("{0} is not a valid AI design or archive and could not be used.", ofd.FileName);
              MessageBox.Show(message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
          else
          {
            Model.CurrentAi.LoadFromFile(ofd.FileName);
          }
          // Runs whenever the size check passes, even after a failed extraction or a cancelled
          // selection; the filter is reassigned so the view reflects any newly loaded design.
          this.RefreshFilters();
        }
        else
        {
          string message = string.Format("{0} is not a valid AI design or archive and could not be used.", ofd.FileName);
          MessageBox.Show(message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      return dr;
    }

    /// <summary>
    /// Steps run in a fixed order: subscribe the handlers, show the progress window, reload
    /// archives, count the unit files, finish loading, size the bar, load all data, close the
    /// window, then unsubscribe.
    /// </summary>
    public void RunStartup()
    {
      m_Model.AddUnitLoaded(new EventHandler(Model_ProcessingFile));
      m_Model.AddFileFound(new EventHandler(Model_ProcessingArchive));
      m_Model.AddDataLoaded(new EventHandler(OnProgressLoaded));

      // On the form's own thread the splash is shown without blocking, so loading runs here and
      // pumps its messages; otherwise it is queued modal on the form's thread.
      if (!m_MainForm.InvokeRequired)
      {
        m_Splash.Show(this.m_MainForm);
      }
      else
      {
        m_MainForm.BeginInvoke(new MethodInvoker(this.ShowSplash));
      }

      // Spins without sleeping until the progress window reports visible, so loading does not
      // begin before there is a window to receive status updates.
      while (!m_Splash.Visible)
        ;

      m_Model.ReloadArchives();
      int unitCount = m_Model.CountUnitFiles();
      m_Model.FinishLoading();
      // The bar gets one step per unit plus one for the final load step raised by DataLoaded.
      m_Splash.SetMaximum(unitCount + 1);
      m_Model.LoadAll();

      // Closing is handled the same way as showing: directly on the form's thread, or queued to
      // that thread, where it ends the modal ShowDialog.
      if (!m_MainForm.InvokeRequired)
      {
        m_Splash.Close();
        m_MainForm.Focus();
        m_MainForm.Enabled = true;
      }
      else
      {
       m_MainForm.BeginInvoke(new MethodInvoker(this.CloseSplash));
      }
      m_Model.RemoveUnitLoaded(new EventHandler(Model_ProcessingFile));
      m_Model.RemoveFileFound(new EventHandler(Model_ProcessingArchive));
      m_Model.RemoveDataLoaded(new EventHandler(OnProgressLoaded));
    }

    /// <summary>
    /// GetSetting returns an empty string for a missing value, so the Trim call receives a string;
    /// a blank or whitespace-only path opens the game directory prompt.
    /// </summary>
    public void CheckTaDirectory()
    {
      string ta = m_Registry.GetSetting("TADir");
      if (ta.Trim().Length == 0)
      {
        SetTaDir();
      }
    }

    /// <summary>
    /// Assigns UnitClass its current value so that its setter runs again while the selected class
    /// stays the same.
    /// </summary>
    public void RefreshFilters()
    {
      Model.UnitClass = Model.UnitClass;
    }

    /// <summary>
    /// Each setter below passes its literal string unchanged to the model; some of these values
    /// join two names with a semicolon.
    /// </summary>
    public void SetFaction(string value)
    {
      Model.Faction = value;
    }
    public void SetUnitClass(string value)
    {
      Model.UnitClass = value;
    }

    public void SelectAllFactions()
    {
      Model.Faction = "ALL";
    }

    public void SelectAllClasses()
    {
      Model.UnitClass = "ALL";
    }

    public void SelectChangedClass()
    {
      Model.UnitClass = "CHANGED";
    }
    public void SelectVtol()
    {
      Model.UnitClass = "VTOL";
    }
    public void SelectCommanders()
    {
      Model.UnitClass = "COMMANDER";
    }
    public void SelectFortifications()
    {
      Model.UnitClass = "FORT";
    }
    public void SelectKbots()
    {
      Model.UnitClass = "KBOT";
    }
    public void SelectShipsWater()
    {
      Model.UnitClass = "SHIP;WATER";
    }
    public void SelectPlants()
    {
      Model.UnitClass = "PLANT";
    }
    public void SelectEnergyMetal()
    {
      Model.UnitClass = "ENERGY;METAL";
    }
    public void SelectSpecial()
    {
      Model.UnitClass = "SPECIAL";
    }
    public void SelectTanks()
    {
      Model.UnitClass = "TANK";
    }
    public void SelectConstructors()
    {
      Model.UnitClass = "CNSTR";
    }

    public void SelectArm()
    {
      Model.Faction = "Arm";
    }

    public void SelectCore()
    {
      Model.Faction = "Core";
    }
  #endregion

  #region event handlers
    /// <summary>
    /// Handles DataLoaded during RunStartup and advances the bar by one step, the extra step
    /// included in SetMaximum.
    /// </summary>
    public void OnProgressLoaded(object sender, EventArgs e)
    {
      m_Splash.SetStatus("Loading main form...");
      m_Splash.IncrementProgress();
      // Sleep(0) gives up the rest of the thread's time slice so other threads can run between
      // updates.
      Thread.Sleep(0);
    }

    private void Model_ProcessingArchive(object sender, EventArgs e)
    {
      // A sender that is not a string becomes null, which formats as an empty name inside the
      // quotes.
      string text = string.Format("Processing Archive '{0}' ...", sender as string);
      m_Splash.SetStatus(text);
    }

    /// <summary>
    /// Accepts either kind of unit object as the sender; for any other sender the status is
    /// cleared, but the bar still advances one step.
    /// </summary>
    private void Model_ProcessingFile(object sender, EventArgs e)
    {
      string text = "";
      if (sender is UnitEntry)
      {
        UnitEntry u = sender as UnitEntry;
        string unitSide = u.GetValue("Side");
        string unitName = u.GetValue("Name");
        text = string.Format("Processing... {0} {1}", unitSide, unitName);
      }
      else if (sender is UnitRecord)
      {
        UnitRecord t = sender as UnitRecord;
        text = string.Format("Processing... {0}", t.InGameName);
      }

      m_Splash.SetStatus(text);
      m_Splash.IncrementProgress();
    }

    public void OpenAiProperties()
    {
      AiPropertiesDialog dialog = new AiPropertiesDialog();
      dialog.Model = Model;
      dialog.ShowDialog(m_MainForm);
    }

    public void SetAiName()
    {
      DesignNameDialog dialog = new DesignNameDialog();
      dialog.Text = "AI Design";
      DialogResult d = dialog.ShowDialog(this.m_MainForm);
      if (d == DialogResult.OK)
      {
        Model.CurrentAi.Name = dialog.GetAiName();
      }
    }

    /// <summary>
    /// Writes the current design to aiTemp.txt and opens it with the desktop's program for text
    /// files; the file is overwritten on every call.
    /// </summary>
    public void OpenTempDesign()
    {
      string text = string.Format("{0}\\SAID2\\aiTemp.txt", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
      string dir = Path.GetDirectoryName(text);
      if (!Directory.Exists(dir))
      {
        Directory.CreateDirectory(dir);
      }
      this.SaveAiFile(text);
      // Any failure to start the viewer is ignored, and the file that was written is kept.
      try
      {
        OpenDocument(text);
      }
      catch { }
    }

    /// <summary>
    /// Writes the design to the fixed file AI\aidesigner2.txt under application data. The result
    /// reports only whether that file exists after the write, and a warning is shown when it does
    /// not.
    /// </summary>
    public bool CreatePlayTestFile()
    {
      string applicationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      string destFilename = applicationDirectory + "\\AI\\aidesigner2.txt";
      string dir = applicationDirectory + "\\AI";
      if (!Directory.Exists(dir))
      {
        Directory.CreateDirectory(dir);
      }
      this.SaveAiFile(destFilename);
      bool success = true;
      if (!File.Exists(destFilename))
      {
        string message = string.Format("The Play Test AI {0} could not be created.", destFilename);
        MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        success = false;
      }
      return success;
    }

    /// <summary>
    /// Creates or truncates the file at path, writes a header block between "/" lines, then adds
    /// the priorities through WritePriorityItems.
    /// </summary>
    private void SaveAiFile(string path)
    {
      System.IO.StreamWriter file;
      file = System.IO.File.CreateText(path);
      // Reloaded so an author saved by New AI Design or Open since startup is written.
      m_Registry.LoadSettings();
      string author = Registry.GetSetting("Author");
      if (author.Trim().Length == 0)
      {
        // An author that is missing or blank is written as "N/A".
        author = "N/A";
      }
      try
      {
        file.AutoFlush = true;
        file.WriteLine("/");
        // The date uses the current culture's short date format.
        file.WriteLine(string.Format("-Date: {0}", DateTime.Now.ToShortDateString()));
        file.WriteLine(string.Format("-Auth: {0}", author)); 
        file.WriteLine(string.Format("-Name: {0}", Model.CurrentAi.Name));
        file.WriteLine(string.Format("-Used: {0}", "Small AI Designer 2.0.0"));
        file.WriteLine("/");
        file.WriteLine();
        file.WriteLine("/ Build Priorities /");
        // The writer is already flushing on every line, so the header is on disk even if writing
        // the priorities throws; the file is closed either way.
        file = WritePriorityItems(file);
      }
      finally
      {
        file.Close();
      }
    }

    /// <summary>
    /// Writes a Weight line for each unit, with the weight given to two decimals, then the Easy,
    /// Medium and Hard plans. It returns the same writer it was given.
    /// </summary>
    System.IO.StreamWriter WritePriorityItems(System.IO.StreamWriter writer)
    {
      UnitEntry u;
      foreach (KeyValuePair<string, UnitEntry> unitentry in Model.CurrentAi.Units)
      {
        u = unitentry.Value;
        writer.WriteLine(string.Format("Weight {0} {1:F2}", u.GetValue("UnitName"), u.Weight));
      }

      writer.WriteLine();
      writer.WriteLine("Plan Easy");
      UnitEntry easyUnit;
      int easyLimit;
      foreach (KeyValuePair<string, UnitEntry> unitentry in Model.CurrentAi.Units)
      {
        easyUnit = unitentry.Value;
        // The cast truncates, so a limit of 7 gives 3 for Easy (3.5), 5 for Medium (5.25) and 7
        // for Hard. Units whose limit is zero or less are left out of every plan.
        easyLimit = (int)(m_EasyDefault * easyUnit.Limit);
        if (easyUnit.Limit > 0)
        {
          writer.WriteLine(string.Format("Limit {0} {1}", easyUnit.GetValue("UnitName"), easyLimit));
        }   
      }
      writer.WriteLine();
      writer.WriteLine("Plan Medium");
      UnitEntry mediumUnit;
      int mediumLimit;
      foreach (KeyValuePair<string, UnitEntry> unitentry in Model.CurrentAi.Units)
      {
        mediumUnit = unitentry.Value;
        mediumLimit = (int)(m_MediumDefault * mediumUnit.Limit);
        if (mediumUnit.Limit > 0)
        {
          writer.WriteLine(string.Format("Limit {0} {1}", mediumUnit.GetValue("UnitName"), mediumLimit));
        }
      }
      writer.WriteLine();
      writer.WriteLine("Plan Hard");
      UnitEntry hardUnit;
      int hardLimit;
      foreach (KeyValuePair<string, UnitEntry> unitentry in Model.CurrentAi.Units)
      {
        hardUnit = unitentry.Value;
        hardLimit = (int)(m_HardDefault * hardUnit.Limit);
        if (hardUnit.Limit > 0)
        {
          writer.WriteLine(string.Format("Limit {0} {1}", hardUnit.GetValue("UnitName"), hardLimit));
        }
      }
      return writer;
    }

    /// <summary>
    /// Only runs after the user confirms. Every unit gets new random values for both its limit and
    /// its weight.
    /// </summary>
    public void RandomizeWeights()
    {
      string message = "This will overwrite current weights and limits in your AI design.";
      if (MessageBox.Show(message, "Random", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
      {
        // Settings are reloaded first, so maximums changed since startup are used.
        m_Registry.LoadSettings();
        decimal weightMax = 0;
        int limitMax = 0;
        decimal.TryParse(Registry.GetSetting("WeightMax"), out weightMax);
        int.TryParse(Registry.GetSetting("LimitMax"), out limitMax);
        // A setting that fails to parse leaves the value at 0, and both 0 and a failed parse fall
        // back to the defaults of 100 and 50.
        if (weightMax == 0)
        {
          weightMax = 100;
        }
        if (limitMax == 0)
        {
          limitMax = 50;
        }
        // A single generator is used for all units, so each unit receives its own draw.
        Random random = new Random();
        foreach (UnitEntry u in Model.CurrentAi.Units.Values)
        {
          // Random.Next excludes its upper bound, so limits fall in 0 to limitMax-1; with the
          // default of 50 the largest limit is 49.
          int limit = random.Next(0, limitMax);
          // NextDouble is below 1, so weights fall in 0 up to but not reaching weightMax, e.g. 0
          // to just under 100.
          decimal weight = (decimal)random.NextDouble() * weightMax;
          if (limit > limitMax)
          {
            limit = limitMax;
          }
          if (weight > weightMax)
          {
            weight = weightMax;
          }
          u.Limit = limit;
          u.Weight = weight;
        }
      }
    }

    /// <summary>
    /// Follows the same size check, archive detection and script selection as OpenDesign, but hands
    /// the chosen file to MergeAiFile, which leaves the current design loaded.
    /// </summary>
    public void MergeAiDesign()
    {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Filter = "AI Designs and Archives|*.txt;*.ufo;*.hpi;*.ccx;*.gp?";

      ofd.Title = "Merge AI Design";

      DialogResult dr = ofd.ShowDialog();
      if (dr == DialogResult.OK)
      {
        if (ValidateSize(ofd.FileName))
        {
          string pattern = @".+?\.(ccx|gp.|hpi|ufo)";
          bool isArchive = Regex.IsMatch(ofd.FileName, pattern, RegexOptions.IgnoreCase);
          HpiArchive ar = new HpiArchive();

          if (isArchive)
          {
            if (ar.ExtractAiScripts(ofd.FileName))
            {
              ArchiveSelectDialog si = new ArchiveSelectDialog();
              if (si.ShowDialog() == DialogResult.OK)
              {
                this.MergeAiFile(si.FileName);
              }
            }
            else
            {
              string message = string.Format("{0} is not a valid AI design or archive and could not be used.", ofd.FileName);
              MessageBox.Show(message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
          else
          {
            this.MergeAiFile(ofd.FileName);
          }
        }
        else
        {
          string message = string.Format("{0} is not a valid AI design or archive and could not be used.", ofd.FileName);
          MessageBox.Show(message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }

    /// <summary>
    /// Files under 75 MB are accepted without asking; for larger files the user chooses whether to
    /// continue, and Cancel rejects the file.
    /// </summary>
    private bool ValidateSize(string fileName)
    {
      FileInfo fi = new FileInfo(fileName);
      // The integer division drops the partial kilobyte before scaling, so 80,000,000 bytes give
      // 78,125 KB, which becomes 78.125 and leads to the prompt.
      double sizeInMb = ((fi.Length / 1024) * 0.001);

      bool isAccepted = sizeInMb < 75;
      if (!isAccepted)
      {
        string message = string.Format("{0} is potentially a large archive at {1} MB in size.  This could take a few moments to process.  Continue?", fileName, sizeInMb);
        DialogResult response = MessageBox.Show(message, "Large File", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        isAccepted = response == DialogResult.OK;
      }
      return isAccepted;
    }

    /// <summary>
    /// The file is size-checked again, which also covers a script extracted from an archive. It is
    /// loaded into MergeAi, and MergeAiForm is then shown for the merge.
    /// </summary>
    private void MergeAiFile(string fileName)
    {
      if (ValidateSize(fileName))
      {
        bool hasConflicts = true;
        Model.MergeAi.LoadFromFile(fileName);
        if (hasConflicts)
        {
          MergeAiForm maf = new MergeAiForm(Model);
          DialogResult d = maf.ShowDialog(m_MainForm);
          if (d == DialogResult.OK)
          {
            // After an OK from the merge form the filters are refreshed so merged units appear.
            this.RefreshFilters();
          }
        }
        else
        {
          MessageBox.Show("Merged with no conflicts", "Merge Ai", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      else
      {
        string message = string.Format("{0} is not a valid AI design or archive and could not be used.", fileName);
        MessageBox.Show(message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    
    public int GetUnitCount()
    {
      return Model.CountUnitFiles();
    }

    public bool SetTaDir()
    {
      return Model.PromptGameDirectory();
    }

    /// <summary>
    /// The play test dialog opens only when the model holds at least one map; otherwise the user is
    /// pointed to the game directory setting.
    /// </summary>
    public void ShowPlayTest()
    {
      if (Model.Maps.Count > 0)
      {
        PlayTestDialog ptf = new PlayTestDialog(this);
        ptf.ShowDialog(m_MainForm);
      }
      else
      {
        System.Windows.Forms.MessageBox.Show("Map data could not be read.  Please check your Total Annihilation directory under Preferences.", "Play Test", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// The address is passed to OpenDocument, which opens it in the desktop's default program for
    /// it.
    /// </summary>
    public void OpenDonatePage()
    {
      string s =  "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_BUTTON_ID";
      OpenDocument(s);
    }

    public void OpenHelp()
    {
      OpenDocument("Said2help.chm");
    }

    /// <summary>
    /// Any exception while reading the archive or showing the browser is reduced to one warning
    /// message.
    /// </summary>
    public void OpenArchive()
    {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Filter = "Total Annihilation Archives|*.ufo;*.hpi;*.ccx;*.gp?";
      ofd.Title = "Open Archive";
      DialogResult dr = ofd.ShowDialog();

      if (dr == DialogResult.OK)
      {
        try
        {
          ArchiveBrowserDialog hr = new ArchiveBrowserDialog();
          hr.OpenArchive(ofd.FileName);
          hr.ShowDialog(m_MainForm);
       }
        catch
        {
          MessageBox.Show("The file could not be read.", "HPI Reader", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }
  #endregion

  #region private methods
    /// <summary>
    /// Runs on the form's thread through BeginInvoke. ShowDialog blocks there while still pumping
    /// messages, so a queued CloseSplash can run and close the window.
    /// </summary>
    void ShowSplash()
    {
      m_Splash.Owner = m_MainForm;
      m_Splash.ShowDialog(m_MainForm);
    }

    /// <summary>
    /// Opens a document or an address in the program the desktop has for it. Mono cannot start a
    /// document itself, so there the desktop's opener is started with it, the path's backslashes
    /// turned into the system's separators.
    /// </summary>
    static void OpenDocument(string target)
    {
      if (Environment.OSVersion.Platform == PlatformID.Unix)
      {
        Process.Start("xdg-open", string.Format("\"{0}\"", target.Replace('\\', '/')));
      }
      else
      {
        Process.Start(target);
      }
    }

    /// <summary>
    /// Performs the same steps as the same-thread branch at the end of RunStartup, and re-enables
    /// the main form after the progress window closes.
    /// </summary>
    void CloseSplash()
    {
      m_Splash.Close();
      m_MainForm.Focus();
      m_MainForm.Enabled = true; 
    }
  #endregion
  }
}
