using System;
using Microsoft.Win32;

namespace Garderio.Workbench
{
   /// <summary>
   /// The Workbench's stored settings, shared by the shell and the applets: string values under
   /// HKEY_LOCAL_MACHINE\Software\Garderio\Workbench, where the Workbench keeps its other values.
   /// </summary>
   public static class Settings
   {
      public const string LanguageSetting = "Language";
      public const string SkinSetting = "Skin";
      public const string EncodeModeTrack1 = "EncodeModeTrack1";
      public const string EncodeModeTrack2 = "EncodeModeTrack2";
      public const string EncodeModeTrack3 = "EncodeModeTrack3";
      public const string DefaultImagePathSetting = "DefaultImagePath";
      public const string InstallationPathSetting = "InstallationPath";

      const string KeyPath = "Software\\Garderio\\Workbench";
      static readonly object sync = new object();

      /// <summary>
      /// Returns the stored value, or null when the setting was never stored.
      /// </summary>
      public static string GetSetting(string key)
      {
         lock (sync)
         {
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(KeyPath))
            {
               object value = rk == null ? null : rk.GetValue(key);
               return value == null ? null : value.ToString();
            }
         }
      }

      /// <summary>
      /// Stores the value; it is kept across runs.
      /// </summary>
      public static void UpdateSetting(string key, string value)
      {
         lock (sync)
         {
            using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
               rk.SetValue(key, value ?? string.Empty);
            }
         }
      }
   }
}
