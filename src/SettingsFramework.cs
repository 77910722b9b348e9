/*
 * Keeps application settings as string pairs in one static dictionary. Typed Add methods turn
 * ints, longs, floats, doubles, strings, bools and colors into text, and typed Get methods parse
 * that text back. SaveSettings writes the dictionary to SettingsFile as a count followed by key
 * and value strings through BinaryWriter, and LoadSettings reads the same layout back into a new
 * dictionary. InitializeSettings or a successful LoadSettings has to run before any Add, Get or
 * Remove call, because those use Settings directly. Exceptions inside these methods are caught and
 * shown in a warning message box instead of being thrown, and the Get methods then return a
 * default value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace Win81ToUSB
{
   public static class SettingsFramework
   {
      /* GLOBALS */
      static string resErr = "No Settings found with the name ";
      /// <summary>
      /// resaddErr starts the Add warnings and resErr starts the Remove and Get warnings, with the
      /// quoted setting name appended to each.
      /// </summary>
      static string resaddErr = "Cannot add Settings with the name ";
      /// <summary>
      /// Set to true only after a whole file has been read; from then on LoadSettings does nothing
      /// for the rest of the run, and saving does not clear it.
      /// </summary>
      static bool loaded = false;

      /* PROPS */
      #region props
      /* Gets or sets the path to a settings file. */
      public static string SettingsFile { get; set; }
      /* A Dictionary of string pairs used for storing settings. */
      public static Dictionary<string, string> Settings { get; set; }
      
      #endregion props

      #region public methods

      /* FUNCTION InitializeSettings
       * Instantiates the Settings dictionary.
       */
      public static void InitializeSettings()
      {
         // Replaces any existing dictionary, so earlier Add calls and loaded contents are dropped;
         // the loaded flag is left as it is.
         Settings = new Dictionary<string, string>();
      }

      /* FUNCTION SaveSettings
       * Saves serialized settings to the Settings file defined by
       * SettingsFile.
       */
      public static void SaveSettings()
      {
         // With a null or empty path the method returns without writing anything and without a
         // warning.
         if (SettingsFile != null && SettingsFile != String.Empty)
         {
            Stream stream = null;
            try
            {
               // FileMode.Create truncates an existing file before any pair is written.
               stream = new FileStream(SettingsFile, 
                  FileMode.Create, FileAccess.Write, FileShare.None);
               BinaryWriter writer = new BinaryWriter(stream);
               // The count comes first as a 4-byte int so LoadSettings knows how many pairs to
               // read; for example, two settings give 2, key1, value1, key2, value2, with each
               // string length-prefixed. A null dictionary gives a file holding only a zero count.
               writer.Write(Settings == null ? 0 : Settings.Count);
               if (Settings != null)
               {
                  foreach (KeyValuePair<string, string> setting in Settings)
                  {
                     writer.Write(setting.Key);
                     // Null values are written as empty strings, so they come back as "" after a
                     // save and load.
                     writer.Write(setting.Value ?? String.Empty);
                  }
               }
               // Closing the writer flushes its buffered bytes to the file.
               writer.Close();
            }
            catch (Exception)
            {
               MessageBox.Show(
                  "Something went wrong while trying to save settings file.", 
                  "Settings file cannot be saved", 
                  MessageBoxButtons.OK, 
                  MessageBoxIcon.Warning);
            }
            finally
            {
               // A failed write still closes the file, so it is not left locked.
               if (stream != null) stream.Close();
            }
         }
      }

      /* FUNCTION LoadSettings
       * Loads serialized settings from a settings file defined by
       * SettingsFile.
       */
      public static void LoadSettings()
      {
         // Skipped when no path is set or once a load has succeeded.
         if (!loaded && SettingsFile != null && SettingsFile != String.Empty)
         {
            Stream stream = null;
            try
            {
               // FileShare.None means this fails while another handle has the file open.
               stream = new FileStream(SettingsFile, 
                  FileMode.Open, FileAccess.Read, FileShare.None);
               BinaryReader reader = new BinaryReader(stream);
               // A negative count skips the loop and gives an empty dictionary. A count larger
               // than the pairs present reaches end of stream and throws before Settings is
               // touched.
               int count = reader.ReadInt32();
               // Pairs are collected here and Settings is swapped only after every pair is read,
               // so a failure part way keeps the previous Settings.
               Dictionary<string, string> settingsTemp =
                  new Dictionary<string, string>();
               for (int i = 0; i < count; i++)
               {
                  string key = reader.ReadString();
                  // Assigning through the indexer means a key repeated in the file keeps its last
                  // value instead of throwing.
                  settingsTemp[key] = reader.ReadString();
               }
               reader.Close();
               Settings = settingsTemp;
               loaded = true;
            }
            catch (Exception)
            {
                // The same box is shown for every read error, not only a missing file, for example
                // a file opened elsewhere or cut short.
                MessageBox.Show(
                  "Something went wrong while trying to load settings file.",
                  "Settings file not found",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
            }
            finally
            {
               // A truncated or corrupt file still closes, so a later save or load can open it.
               if (stream != null) stream.Close();
            }
         }
      }

      /* FUNCTION RemoveSettings
       * Removes a setting in the Settings dictionary using its name
       * 
       * ARGS
       * string name = Name of the setting to be removed
       */
      public static void RemoveSettings(string name)
      {
         try
         {
            // Removing a name that is not present does nothing and shows nothing; a null Settings
            // or null name throws and ends in the catch.
            if (Settings.ContainsKey(name))
            {
               Settings.Remove(name);
            }
         }
         catch (Exception)
         {
            MessageBox.Show(resErr + "\"" + name + "\"",
               "Can't Add Settings",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
         }
      }

      /* FUNCTIONS AddInt, AddLong, AddFloat, AddDouble, AddString,
       * AddBool, AddColor
       * Adds the specified setting to the Settings dictionary. All
       * settings are automatically converted to string.
       * 
       * ARGS
       * string name = The name of the setting
       * T value = The value of the setting
       */
      #region AddXXXXs
      public static void AddInt(string name, int value)
      {
         try
         {
            // Updating an existing key through the indexer avoids the exception Add throws on a
            // duplicate key; a null Settings or null name goes to the catch.
            if (Settings.ContainsKey(name))
            {
               Settings[name] = value.ToString();
            }
            else
            {
               Settings.Add(name, value.ToString());
            }
         }
         catch (Exception)
         {
            MessageBox.Show(resaddErr + "\"" + name + "\"", 
               "Can't Add Settings", 
               MessageBoxButtons.OK, 
               MessageBoxIcon.Warning);
         }
      }
      public static void AddLong(string name, long value)
      {
         try
         {
            if (Settings.ContainsKey(name))
            {
               Settings[name] = value.ToString();
            }
            else
            {
               Settings.Add(name, value.ToString());
            }
         }
         catch (Exception)
         {
            MessageBox.Show(resaddErr + "\"" + name + "\"", 
               "Can't Add Settings", 
               MessageBoxButtons.OK, 
               MessageBoxIcon.Warning);
         }
      }
      public static void AddFloat(string name, float value)
      {
         try
         {
            if (Settings.ContainsKey(name))
            {
               // float and double ToString use the current culture, and GetFloat and GetDouble
               // parse with it too, so a file written under one decimal separator may parse
               // differently under another.
               Settings[name] = value.ToString();
            }
            else
            {
               Settings.Add(name, value.ToString());
            }
         }
         catch (Exception)
         {
            MessageBox.Show(resaddErr + "\"" + name + "\"", 
               "Can't Add Settings", 
               MessageBoxButtons.OK, 
               MessageBoxIcon.Warning);
         }
      }
      public static void AddDouble(string name, double value)
      {
         try
         {
            if (Settings.ContainsKey(name))
            {
               Settings[name] = value.ToString();
            }
            else
            {
               Settings.Add(name, value.ToString());
            }
         }
         catch (Exception)
         {
            MessageBox.Show(resaddErr + "\"" + name + "\"", 
               "Can't Add Settings", 
               MessageBoxButtons.OK, 
               MessageBoxIcon.Warning);
         }
      }
      public static void AddString(string name, string value)
      {
         try
         {
            if (Settings.ContainsKey(name))
            {
               // A null value throws on ToString, which shows the warning and leaves any stored
               // setting unchanged.
               Settings[name] = value.ToString();
            }
            else
            {
               Settings.Add(name, value.ToString());
            }
         }
         catch (Exception)
         {
            MessageBox.Show(resaddErr + "\"" + name + "\"", 
               "Can't Add Settings", 
               MessageBoxButtons.OK, 
               MessageBoxIcon.Warning);
         }
      }
      public static void AddBool(string name, bool value)
      {
         try
         {
            if (Settings.ContainsKey(name))
            {
               // Stored as "True" or "False", which bool.Parse reads back.
               Settings[name] = value.ToString();
            }
            else
            {
               Settings.Add(name, value.ToString());
            }
         }
         catch (Exception)
         {
            MessageBox.Show(resaddErr + "\"" + name + "\"", 
               "Can't Add Settings", 
               MessageBoxButtons.OK, 
               MessageBoxIcon.Warning);
         }
      }
      public static void AddColor(string name, Color value)
      {
         try
         {
            // Only red, green and blue are kept and alpha is dropped; for example FromArgb(128,
            // 10, 20, 30) is stored as "10,20,30".
            String newValue = value.R + "," + value.G + "," +
               value.B;
            if (Settings.ContainsKey(name))
            {
               Settings[name] = newValue;
            }
            else
            {
               Settings.Add(name, newValue);
            }
         }
         catch (Exception)
         {
            MessageBox.Show(resaddErr + "\"" + name + "\"", 
               "Can't Add Settings", 
               MessageBoxButtons.OK, 
               MessageBoxIcon.Warning);
         }
      }
      #endregion AddXXXXs

      /* FUNCTIONS GetInt, GetLong, GetFloat, GetDouble, GetString,
       * GetBool, GetColor
       * Gets the specified setting and returns the appropriate data
       * type. All methods return a default value if there's an error,
       * such as number formatting.
       * 
       * ARGS
       * string name = The name of the setting to get
       */
      public static int GetInt(string name)
      {
         // 0 is returned both for a missing key and for text int.Parse rejects, such as "abc" or a
         // number above int.MaxValue, and both show the same not-found warning.
         int returnVal = 0;
         try
         {
            returnVal = int.Parse(Settings[name]);
         }
         catch (Exception)
         {
            MessageBox.Show(resErr + "\"" + name + "\"",
               "Setting Not Found",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
         }

         return returnVal;
      }

      public static long GetLong(string name)
      {
         long returnVal = 0;
         try
         {
            // A number above the int range, stored by AddLong, parses here but would overflow in
            // GetInt.
            returnVal = long.Parse(Settings[name]);
         }
         catch (Exception)
         {
            MessageBox.Show(resErr + "\"" + name + "\"",
               "Setting Not Found",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
         }

         return returnVal;
      }

      public static float GetFloat(string name)
      {
         float returnVal = 0;
         try
         {
            // Parsing uses the current culture, matching how AddFloat wrote the value.
            returnVal = float.Parse(Settings[name]);
         }
         catch (Exception)
         {
            MessageBox.Show(resErr + "\"" + name + "\"",
               "Setting Not Found",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
         }

         return returnVal;
      }

      public static double GetDouble(string name)
      {
         double returnVal = 0;
         try
         {
            returnVal = double.Parse(Settings[name]);
         }
         catch (Exception)
         {
            MessageBox.Show(resErr + "\"" + name + "\"",
               "Setting Not Found",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
         }

         return returnVal;
      }

      public static string GetString(string name)
      {
         string returnVal = String.Empty;
         try
         {
            // No parsing takes place, so only a missing key or a null Settings gives the
            // empty-string default.
            returnVal = Settings[name];
         }
         catch (Exception)
         {
            MessageBox.Show(resErr + "\"" + name + "\"",
               "Setting Not Found",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
         }

         return returnVal;
      }

      public static bool GetBool(string name)
      {
         bool returnVal = false;
         try
         {
            // bool.Parse ignores case; any other text throws and false is returned.
            returnVal = bool.Parse(Settings[name]);
         }
         catch (Exception)
         {
            MessageBox.Show(resErr + "\"" + name + "\"",
               "Setting Not Found",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
         }

         return returnVal;
      }

      public static Color GetColor(string name)
      {
         // The fallback is the default Color, with every channel including alpha at zero.
         Color returnVal = new Color();
         try
         {
            // "10,20,30" becomes FromArgb(10, 20, 30) with alpha 255. Fewer than three parts
            // throws on indexing, a part above 255 makes FromArgb throw, and parts after the third
            // are ignored.
            string[] colorArray = Settings[name].Split(',');
            returnVal = Color.FromArgb(int.Parse(colorArray[0]),
               int.Parse(colorArray[1]),
               int.Parse(colorArray[2]));
         }
         catch (Exception)
         {
            MessageBox.Show(resErr + "\"" + name + "\"",
               "Setting Not Found",
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
         }

         return returnVal;
      }
      #endregion public methods
   }
}
