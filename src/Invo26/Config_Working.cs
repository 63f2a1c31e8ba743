/*
 * Holds the account profiles in memory and as indented JSON in profiles.config under
 * Program.AppDataDir. Add, update and remove each take a deep copy of the list, change it, save
 * the whole file, and restore the copy if saving fails, so memory goes back to what it was before
 * the change. Import accepts a file holding one profile or an array; when a name is already taken
 * it asks the user whether to overwrite or to save under a new "_n" name. Names are compared
 * without regard to case unless a caller asks otherwise, and SelectedProfileIndex is -1 when no
 * profile is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalnenor;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices.ComTypes;

namespace Invo26
{
    static class Config_Working
    {
        public static List<AccConfig> Profiles { get; set; } = [];
        /// <summary>
        /// SelectedProfileIndex must be -1 or a valid index into Profiles; LoadProfiles and
        /// RemoveProfile do not adjust it.
        /// </summary>
        public static AccConfig? SelectedProfile => SelectedProfileIndex > -1 ? Profiles[SelectedProfileIndex] : null;
        public static int SelectedProfileIndex { get; set; } = -1;
        public static readonly string CfgFilePath = Path.Combine(Program.AppDataDir, @"profiles.config");
        /// <summary>
        /// FindIndex returns the first profile flagged as default, or -1 when none is.
        /// </summary>
        public static int IndexOfDefaultProfile => Profiles.FindIndex(p => p.IsDefaultProfile);
        public static int IndexOf(string name, bool ignoreCase = true) => Profiles.FindIndex(p => string.Equals(p.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        /// <summary>
        /// Returns true only when at least one profile was read. A missing file or a parse failure
        /// leaves an empty list and logs the error, and a file containing JSON null also ends up
        /// empty.
        /// </summary>
        public static bool LoadProfiles()
        {
            if (!File.Exists(CfgFilePath))
            {
                Profiles = [];
                Notif.LogError(@"Không tìm thấy file config tại " + CfgFilePath);
                return false;
            }
            try { Profiles = JsonSerializer.Deserialize<List<AccConfig>>(File.ReadAllText(CfgFilePath)) ?? []; }
            catch (Exception ex)
            {
                Profiles = [];
                Notif.LogError(@"Có lỗi khi đọc file config tại " + CfgFilePath + @".", ex);
            }
            return Profiles.Count > 0;
        }
        /// <summary>
        /// Rewrites the whole file from Profiles; on failure it only logs and returns false.
        /// </summary>
        public static bool SaveProfiles()
        {
            try
            {
                File.WriteAllText(CfgFilePath, JsonSerializer.Serialize(Profiles, new JsonSerializerOptions { WriteIndented = true }));
                return true;
            }
            catch (Exception ex) { Notif.LogError(@"Không lưu được cấu hình tài khoản đến " + CfgFilePath + @".", ex); }
            return false;
        }
        /// <summary>
        /// Clones each element so the rollback copy is unaffected by later changes to the shared
        /// objects, such as the IsDefaultProfile reset in AddOrUpdateProfile.
        /// </summary>
        private static List<AccConfig> CloneProfiles(List<AccConfig> profiles)
        {
            var res = new List<AccConfig>(profiles.Count);
            foreach (var profile in profiles)
                res.Add(profile.Clone());
            return res;
        }
        /// <summary>
        /// Matches an existing profile by name, ignoring case, and replaces that stored object with
        /// the one passed in, or appends it. The snapshot is taken before default flags are
        /// cleared, so a failed save restores those flags too.
        /// </summary>
        public static bool AddOrUpdateProfile(AccConfig profile)
        {
            Profiles ??= [];
            int currentProfileIndex = IndexOf(profile.Name);
            var oriProfiles = CloneProfiles(Profiles);
            // Only one profile may be default: when the incoming one is, every existing profile
            // loses the flag, including the one about to be replaced.
            if (profile.IsDefaultProfile)
                foreach (var p in Profiles)
                    p.IsDefaultProfile = false;
            if (currentProfileIndex > -1)
                Profiles[currentProfileIndex] = profile;
            else
                Profiles.Add(profile);
            if (SaveProfiles())
            {
                oriProfiles = null;
                return true;
            }
            // Restores a clone rather than the snapshot itself, so Profiles never shares objects
            // with the discarded copy.
            Profiles = CloneProfiles(oriProfiles);
            oriProfiles = null;
            return false;
        }
        /// <summary>
        /// A name that is not present counts as success and writes nothing to disk.
        /// </summary>
        public static bool RemoveProfile(AccConfig profile)
        {
            int i = IndexOf(profile.Name);
            if (i == -1) return true;
            List<AccConfig> oriProfiles = CloneProfiles(Profiles);
            Profiles.RemoveAt(i);
            if (SaveProfiles())
            {
                oriProfiles = null;
                return true;
            }
            Profiles = CloneProfiles(oriProfiles);
            oriProfiles = null;
            return false;
        }
        public static bool ExportProfile(AccConfig profile, string filePath)
        {
            if (profile is null)
            {
                Notif.LogError(@"Không lưu được cấu hình tài khoản đến " + filePath + @". Lỗi: profile is null");
                return false;
            }
            try
            {
                File.WriteAllText(filePath, JsonSerializer.Serialize(profile, new JsonSerializerOptions { WriteIndented = true }));
                return true;
            }
            catch (Exception ex) { Notif.LogError(@"Không lưu được cấu hình tài khoản đến " + filePath + @".", ex); }
            return false;
        }
        public static bool ExportProfiles(List<AccConfig> profiles, string filePath)
        {
            // Rejects both null and an empty list, so an export file always holds at least one
            // profile.
            if (profiles is null || profiles?.Count < 1)
            {
                Notif.LogError(@"Không lưu được cấu hình tài khoản đến " + filePath + @". Lỗi: profiles is null or empty");
                return false;
            }
            try
            {
                File.WriteAllText(filePath, JsonSerializer.Serialize(profiles, new JsonSerializerOptions { WriteIndented = true }));
                return true;
            }
            catch (Exception ex) { Notif.LogError(@"Không lưu được cấu hình tài khoản đến " + filePath + @".", ex); }
            return false;
        }
        /// <summary>
        /// A file whose text starts with '[' is read as a list, and anything else as one profile;
        /// leading whitespace therefore sends an array down the single-object path, where parsing
        /// fails into the catch.
        /// </summary>
        public static bool ImportProfile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                string msg = @"Không tìm thấy file cấu hình tại " + filePath;
                Notif.MsgErr = msg;
                Notif.LogError(msg);
                return false;
            }
            try
            {
                string json = File.ReadAllText(filePath);
                if (string.IsNullOrEmpty(json))
                {
                    string msg = @"File " + filePath + @" không có nội dung";
                    Notif.MsgErr = msg;
                    Notif.LogError(msg);
                    return false;
                }
                if (json.StartsWith('['))
                    return ImportProfiles(JsonSerializer.Deserialize<List<AccConfig>>(json));
                return ImportProfile(JsonSerializer.Deserialize<AccConfig>(json));
            }
            catch (Exception ex)
            {
                Notif.LogError(@"Không nhập được cấu hình từ file " + filePath + @".", ex);
                Notif.MsgErr = @"Không nhập được cấu hình từ file " + filePath;
            }
            return false;
        }
        /// <summary>
        /// On a name clash, any answer other than Yes renames the profile through GenNewName.
        /// AddOrUpdateProfile then saves at once, so each imported profile reaches disk on its own.
        /// </summary>
        public static bool ImportProfile(AccConfig profile)
        {
            if (profile is null)
            {
                Notif.MsgErr = @"Không đọc được cấu hình";
                return false;
            }
            if (IndexOf(profile.Name) > -1)
            {
                if (Notif.MsgCfrm(@"Tên cấu hình " + profile.Name + " đã tồn tại. Bạn có muốn ghi đè không?\nChọn \"Yes\" để ghi đè, \"No\" để ghi với tên mới", false) is not DialogResult.Yes)
                    profile.Name = GenNewName(profile.Name);
            }
                        return AddOrUpdateProfile(profile);
        }
        /// <summary>
        /// Profiles are saved one by one as the loop runs. If one fails, the snapshot taken before
        /// the loop is restored and saved again, which undoes the earlier imports of this batch on
        /// disk as well; an empty list returns true and changes nothing.
        /// </summary>
        public static bool ImportProfiles(List<AccConfig> profiles)
        {
            if (profiles is null)
            {
                Notif.MsgErr = @"Không đọc được cấu hình";
                return false;
            }
            var oriProfiles = CloneProfiles(Profiles);
            foreach (var profile in profiles)
            {
                if (!ImportProfile(profile))
                {
                    Profiles = CloneProfiles(oriProfiles);
                    SaveProfiles();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The suffix is always added to the original name, counting from 1. For example, "A" with
        /// "A" and "a_1" already present tries A_1 (which clashes with a_1, ignoring case) and then
        /// returns "A_2".
        /// </summary>
        private static string GenNewName(string oriName)
        {
            string newName = oriName;
            int i = 1;
            while (IndexOf(newName) > -1)
                newName = oriName + @"_" + (i++).ToString();
            return newName;
        }
    }
}
