using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace RDOrcus
{
    /// <summary>
    /// Static store for all import and view options, kept as string pairs in one JSON file. Every
    /// getter reads and parses the whole file, and every setter rewrites it, so nothing is cached
    /// between calls.
    /// </summary>
    public class ImportSettings
    {
        // The path to the JSON settings file.
        static string jsonfile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "RDOrcus",
            "settings.json"
        );

        // The default key-value pairs for settings.
        static Dictionary<string, string> defaultDic = new()
        {
          { "available", "true" },
          { "window_progress", "true" },
          { "remove_after", "true" },
          { "open_after", "true" },
          { "is_overwrite", "false" },
          { "is_same_selection", "false" },
          { "is_rename", "false" },
          { "is_copy", "true" },
          { "source_path", "DCIM" },
          { "dest_path", "" },
          { "message_start", "true" },
          { "message_end", "true" },
          { "enable_exif", "true" },
          { "always_rename", "false" },
          { "extensions", "jpg;jpeg;png;tiff;raw;avi;mpeg;mpg;mp4;flv;mov;webm;"},
          { "font_size", "14" },
          { "window_width", "800" },
        };

        // Update a specific data entry in the settings file.
        public static void UpdateData(KeyValuePair<string, string> pair)
        {
            // Get dictionary settings from json file.
            var data = JsonDeserialize();

            // If the dictionary is null, return immediately.
            if (data == null) { return; }

            // Update dictionary value.
            if (data.ContainsKey(pair.Key))
            {
                // Overwrites any value already stored for this key. Keys not in defaultDic are
                // stored too.
                data[pair.Key] = pair.Value;
            }
            else
            {
                // An unknown key is added rather than rejected, so the file may hold more keys
                // than defaultDic.
                data.Add(pair.Key, pair.Value);
            }

            // Serialize dictionary.
            JsonSerialize(data);
        }

        // Serialize the dictionary to the JSON file.
        public static void JsonSerialize(Dictionary<string, string> data)
        {
            // Set the options for JSON serialization.
            var jsonWriteOptions = new JsonSerializerOptions()
            {
                WriteIndented = true
            };

            // If the JSON file does not exist, create its parent directory.
            if (!File.Exists(jsonfile))
            {
                // Get the parent directory of the JSON file.
                string? jsonDir = Path.GetDirectoryName(jsonfile);

                // Create the parent directory of the JSON file if it does not exist.
                if (jsonDir != null && !Directory.Exists(jsonDir))
                {
                    // The directory must exist before the FileStream below, which does not create
                    // missing folders.
                    Directory.CreateDirectory(jsonDir);
                }
            }

            // Write the dictionary to the JSON file.
            using (var stream = new FileStream(jsonfile, FileMode.Create, FileAccess.Write))
            {
                // FileMode.Create truncates an existing file, so the whole dictionary is rewritten
                // on every save.
                JsonSerializer.Serialize(stream, data, jsonWriteOptions);
            }
        }

        // Deserialize the JSON file to a dictionary.
        public static Dictionary<string, string>? JsonDeserialize()
        {
            // If the JSON file does not exist, create the file and its parent directory.
            if (!File.Exists(jsonfile))
            {
                // Get the parent directory of the JSON file.
                string? jsonDir = Path.GetDirectoryName(jsonfile);

                // Create the parent directory of the JSON file if it does not exist.
                if (jsonDir != null && !Directory.Exists(jsonDir))
                {
                    // This is repeated in JsonSerialize, so the order here does not matter.
                    Directory.CreateDirectory(jsonDir);
                }

                // Serialize the default dictionary to the JSON file.
                JsonSerialize(defaultDic);
            }

            // Read the JSON file.
            string jsonString = File.ReadAllText(jsonfile);

            // Deserialize the JSON string to a dictionary.
            if (jsonString != string.Empty)
            {
                // A file holding only whitespace or invalid JSON is not treated like an empty file
                // and reaches the deserializer as is.
                return JsonSerializer.Deserialize<Dictionary<string, string>>(jsonString);
            }
            
            // If the JSON string is empty, return null.
            return null;
        }

        // Delete the setting file.
        public static bool DeleteSettingFile()
        {
            // Afterwards, the next read through JsonDeserialize writes defaultDic back to a fresh
            // file.
            try
            {
                // Delete the file if it exists.
                if (File.Exists(jsonfile))
                {
                    File.Delete(jsonfile);
                }

                // Also true when there was no file to delete.
                return true;
            }
            catch (Exception)
            {
                // Return false if an error occurs.
                return false;
            }
        }

        // Get the value of a specific item from the settings file.
        // If the item does not exist, create it with default value.
        private static string GetWithCreateItem(string itemName)
        {
            // Get settings data from the JSON file.
            var data = JsonDeserialize();

            // If the settings data does not exist, return empty string.
            if (data == null)
            {
                // An empty file gives this empty string, which bool.Parse and int.Parse reject
                // with a FormatException.
                return string.Empty;
            }

            // If the item does not exist in the settings data, add it with default value.
            if (!data.ContainsKey(itemName))
            {
                // Every option read through its property, view options included, has a default in
                // defaultDic.
                data.Add(itemName, defaultDic[itemName]);
                // This persists the default. The file is then read again, so the value returned is
                // the one on disk.
                UpdateData(new KeyValuePair<string, string>(itemName, defaultDic[itemName]));
                // The local Add above is replaced by this fresh read.
                data = JsonDeserialize();
            }

            // If the settings data does not exist, return empty string.
            if (data == null)
            {
                // This can happen if the file was emptied between the write and the read.
                return string.Empty;
            }
            
            // Return the item value.
            return data[itemName];
        }

        // Application settings properties.
        public static bool available
        {
            // bool.ToString writes "True" or "False", which bool.Parse reads back regardless of
            // case. Any other stored text throws.
            get { return bool.Parse(GetWithCreateItem("available")); }
            set { UpdateData(new KeyValuePair<string, string>("available", value.ToString())); }
        }
        /// <summary>
        /// Boolean options below follow the same pattern: a stored string is parsed on get and
        /// written with bool.ToString on set.
        /// </summary>
        public static bool window_progress
        {
            get { return bool.Parse(GetWithCreateItem("window_progress")); }
            set { UpdateData(new KeyValuePair<string, string>("window_progress", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool open_after
        {
            get { return bool.Parse(GetWithCreateItem("open_after")); }
            set { UpdateData(new KeyValuePair<string, string>("open_after", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool remove_after
        {
            get { return bool.Parse(GetWithCreateItem("remove_after")); }
            set { UpdateData(new KeyValuePair<string, string>("remove_after", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool is_overwrite
        {
            get { return bool.Parse(GetWithCreateItem("is_overwrite")); }
            set { UpdateData(new KeyValuePair<string, string>("is_overwrite", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool is_rename
        {
            get { return bool.Parse(GetWithCreateItem("is_rename")); }
            set { UpdateData(new KeyValuePair<string, string>("is_rename", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool is_same_selection
        {
            get { return bool.Parse(GetWithCreateItem("is_same_selection")); }
            set { UpdateData(new KeyValuePair<string, string>("is_same_selection", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool is_copy
        {
            get { return bool.Parse(GetWithCreateItem("is_copy")); }
            set { UpdateData(new KeyValuePair<string, string>("is_copy", value.ToString())); }
        }
        /// <summary>
        /// This string is returned as stored, with no parsing. The default is "DCIM".
        /// </summary>
        public static string source_path
        {
            get { return GetWithCreateItem("source_path"); }
            set { UpdateData(new KeyValuePair<string, string>("source_path", value.ToString())); }
        }
        /// <summary>
        /// The default is an empty string, and the value is returned unchanged.
        /// </summary>
        public static string dest_path
        {
            get { return GetWithCreateItem("dest_path"); }
            set { UpdateData(new KeyValuePair<string, string>("dest_path", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool message_start
        {
            get { return bool.Parse(GetWithCreateItem("message_start")); }
            set { UpdateData(new KeyValuePair<string, string>("message_start", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool message_end
        {
            get { return bool.Parse(GetWithCreateItem("message_end")); }
            set { UpdateData(new KeyValuePair<string, string>("message_end", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool enable_exif
        {
            get { return bool.Parse(GetWithCreateItem("enable_exif")); }
            set { UpdateData(new KeyValuePair<string, string>("enable_exif", value.ToString())); }
        }
        /// <summary>
        /// Same round trip as available.
        /// </summary>
        public static bool always_rename
        {
            get { return bool.Parse(GetWithCreateItem("always_rename")); }
            set { UpdateData(new KeyValuePair<string, string>("always_rename", value.ToString())); }
        }
        /// <summary>
        /// Semicolon-separated list with a trailing separator, for example "jpg;png;", so a split
        /// yields a final empty entry.
        /// </summary>
        public static string extensions
        {
            get { return GetWithCreateItem("extensions"); }
            set { UpdateData(new KeyValuePair<string, string>("extensions", value.ToString())); }
        }

        // View settings properties.
        public static int font_size
        {
            // int.Parse expects plain digits, such as "14". Text like "14.5" throws.
            get { return int.Parse(GetWithCreateItem("font_size")); }
            set { UpdateData(new KeyValuePair<string, string>("font_size", value.ToString())); }
        }
        public static double window_width
        {
            // Both Parse and ToString use the current culture. For example, 800.5 is stored as
            // "800,5" under a comma-decimal culture and only reads back under a similar one.
            get { return double.Parse(GetWithCreateItem("window_width")); }
            set { UpdateData(new KeyValuePair<string, string>("window_width", value.ToString())); }
        }
    }
}
