using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;

namespace AiDesigner
{
  public class SettingsStore
  {
    SortedDictionary<string, object> olderValues = new SortedDictionary<string, object>();
    SortedDictionary<string, object> ownValues = new SortedDictionary<string, object>();
    /// <summary>
    /// CreateSubKey opens the key, or creates it if absent, so both keys exist from construction
    /// on.
    /// </summary>
    RegistryKey olderKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VB and VBA Program Settings\Designer\Options");
    RegistryKey ownKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\SmallAiDesigner\");

    /// <summary>
    /// Both tables need every name present, since GetSetting indexes them directly and would throw
    /// on an unknown name.
    /// </summary>
    internal void LoadDefaults()
    {
      AddDefaultEntries(olderValues);
      AddDefaultEntries(ownValues);
    }

    internal void AddDefaultEntries(SortedDictionary<string, object> rn)
    {
      rn.Add("Extract", string.Empty);
      rn.Add("TADir", string.Empty);
      rn.Add("Author", string.Empty);
      rn.Add("AI Name", string.Empty);
      rn.Add("FilterIndex", string.Empty);
      rn.Add("LastDir", string.Empty);
      rn.Add("EasyLimit", string.Empty);
      rn.Add("MediumLimit", string.Empty);
      rn.Add("HardLimit", string.Empty);
      rn.Add("WeightMax", string.Empty);
      rn.Add("LimitMax", string.Empty);
      rn.Add("Random", string.Empty);
      rn.Add("Graphical", string.Empty);
      rn.Add("Browse", string.Empty);
      rn.Add("DeleteOld", string.Empty);
    }
    
    public void LoadSettings()
    {
      ImportRegistry(olderKey, olderValues);
      ImportRegistry(ownKey, ownValues);
    }

    public string GetSetting(string name)
    {
      // Values from the application's own key come first; the older key is used only when the
      // first gives null.
      object o = ownValues[name];
      if (o == null)
      {
        o = olderValues[name];
      }
      if (o != null)
      {
        return o.ToString();
      }
      return string.Empty;
    }

    internal void ImportRegistry(RegistryKey rn, SortedDictionary<string, object> rd)
    {
      rd["Extract"] = rn.GetValue("Extract");
      rd["TADir"] = rn.GetValue("TADir");
      rd["Author"] = rn.GetValue("Author");
      rd["AI Name"] = rn.GetValue("AI Name");
      rd["FilterIndex"] = rn.GetValue("FilterIndex");
      rd["LastDir"] = rn.GetValue("LastDir");
      rd["EasyLimit"] = rn.GetValue("EasyLimit");
      rd["MediumLimit"] = rn.GetValue("MediumLimit");
      rd["HardLimit"] = rn.GetValue("HardLimit");
      rd["WeightMax"] = rn.GetValue("WeightMax");
      rd["LimitMax"] = rn.GetValue("LimitMax");
      rd["Random"] = rn.GetValue("Random");
      rd["Graphical"] = rn.GetValue("Graphical");
      rd["Browse"] = rn.GetValue("Browse");
      rd["DeleteOld"] = rn.GetValue("DeleteOld");

      // The own key leaves missing values null, so GetSetting falls back to the older key. There,
      // values that are missing or not strings are replaced with these defaults, so numeric
      // settings always have a value.
      if (rd == ownValues) { return; }
      if (!(rd["EasyLimit"] is string)) { rd["EasyLimit"] = "50"; }
      if (!(rd["MediumLimit"] is string)) { rd["MediumLimit"] = "75"; }
      if (!(rd["HardLimit"] is string)) { rd["HardLimit"] = "100"; }
      if (!(rd["WeightMax"] is string)) { rd["WeightMax"] = "100"; }
      if (!(rd["LimitMax"] is string)) { rd["LimitMax"] = "50"; }
    }

    internal void SetSetting(string name, string value)
    {
      ownValues[name] = value;
    }

    /// <summary>
    /// Only the own key's values, as loaded and set, are written, and only back to that key; nulls
    /// are not written, so a setting the own key lacks still falls back to the older key.
    /// </summary>
    internal void SaveSettings()
    {
      string newValue;
      foreach (KeyValuePair<string, object> valuePair in ownValues)
      {
        if (valuePair.Value == null)
        {
          continue;
        }
        newValue = valuePair.Value.ToString();
        ownKey.SetValue(valuePair.Key, newValue);
      }
    }
  }
}
