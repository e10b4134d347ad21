/*
 * Holds unit entries kept in key order plus a display name, and fills each unit's weight and limit
 * from a text file. LoadFromFile lower-cases the file, copies its name and author lines (or
 * fallbacks) into a SettingsStore and saves it, then reads each unit's values. ResetUnits zeroes
 * every entry but keeps it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
#pragma warning disable 1591

namespace AiDesigner
{
 public class AiProfile
 {
  #region Constructor/Finalizers

  public AiProfile() { }

  #endregion
  #region Event Handler Methods
  #endregion
  #region Methods
  internal void ResetUnits()
  {
   foreach (UnitEntry unit in this.Units.Values)
   {
    unit.Weight = 0;
    unit.Limit = 0;
   }
  }
  internal void LoadFromFile(string pathAndFileName)
  {
   SettingsStore settings = new SettingsStore();
   settings.LoadDefaults();
   settings.LoadSettings();

   using (System.IO.StreamReader reader = System.IO.File.OpenText(pathAndFileName))
   {
    string content = reader.ReadToEnd().ToLower();
    // Everything from the first "plan hard" to the end of the text, because Singleline lets the
    // dot cross lines; empty when there is none.
    string planHard = Regex.Match(content, @"Plan Hard.+$", RegexOptions.IgnoreCase | RegexOptions.Singleline).Value;
    string patternName = @"(?<=Name:\s*)[\w\s]+?$";
    string patternAuthor = @"(?<=Auth:\s*)[\w\s]+?$";
    // Multiline makes $ stop at the end of the "name:" line; since the content was lower-cased,
    // the stored name is lower case too.
    string AIname = Regex.Match(content, patternName, RegexOptions.IgnoreCase | RegexOptions.Multiline).Value.Trim();
    string AIauthor = Regex.Match(content, patternAuthor, RegexOptions.IgnoreCase | RegexOptions.Multiline).Value.Trim();
    // The stem of a backslash path ending in .txt: "C:\ai\hard.txt" gives "hard", and a path with
    // no backslash gives an empty string.
    string FallbackAIname = Regex.Match(pathAndFileName, @"(?<=\\)[^\\]+?(?=\.txt)", RegexOptions.IgnoreCase).Value;

    // Write AI Name to Meta Data
    if (AIname.Trim().Length > 0) { settings.SetSetting("AI Name", AIname); }
    else { settings.SetSetting("AI Name", FallbackAIname); }
    if (AIauthor.Trim().Length > 0) { settings.SetSetting("Author", AIauthor); }
    else { settings.SetSetting("Author", "N/A"); }
    settings.SaveSettings();

    Int32 limit; string limitValue;
    foreach (UnitEntry unit in this.Units.Values)
    {
     string limitPattern = String.Format(@"Limit\s*{0}\s+(\d+)", unit.UnitName);
     // Reset for each unit, so a unit the file never mentions ends up with 0.
     limit = 0;
     limitValue = String.Empty;
     String weightPattern = String.Format(@"Weight\s*{0}\s+([\d.]+)", unit.GetValue("UnitName"));
     Decimal weight = 0;

     string weightValue = Regex.Match(content.ToLower(), weightPattern.ToLower(), RegexOptions.IgnoreCase).Groups[1].Value;
     
     // Limits in the plan hard section win. With "limit tank 5" before it and "limit tank 10"
     // inside it, the limit is 10; the whole text is searched only when the section has no match.
     if (planHard.Trim().Length > 0)
     {
      limitValue = Regex.Match(planHard.ToLower(), limitPattern.ToLower(), RegexOptions.IgnoreCase).Groups[1].Value;
     }
     if (limitValue == String.Empty)
     {
      limitValue = Regex.Match(content.ToLower(), limitPattern.ToLower(), RegexOptions.IgnoreCase).Groups[1].Value;
     }
     // A failed parse, such as an empty match or a run like "1.2.3", leaves 0.
     Decimal.TryParse(weightValue, out weight);
     unit.Weight = weight;

     Int32.TryParse(limitValue, out limit);
     unit.Limit = limit;
    }
   }
  }
  #endregion
  #region Properties

  internal SortedDictionary<string, UnitEntry> Units { get { return this.unitInfo; } }

  public string Name
  {
   get { return aiName; }
   // "Tank" and "Tank ai" both become "Tank AI", so setting an already suffixed name again leaves
   // it unchanged.
   set
   {
    aiName = value;
    if (aiName.ToLower().EndsWith(" ai"))
    {
     aiName = aiName.Substring(0, aiName.Length - 3) + " AI";
    }
    else { aiName = aiName + " AI"; }
   }
  }
  #endregion
  #region Fields
  private SortedDictionary<string, UnitEntry> unitInfo = new SortedDictionary<string, UnitEntry>();
  private string aiName = "New AI";
  #endregion
 }
}
