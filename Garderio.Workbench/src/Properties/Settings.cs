namespace Garderio.Workbench.Properties
{
   /// <summary>
   /// The program's application settings (Garderio.Workbench.exe.config can override them).
   /// </summary>
   internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
   {
      private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

      public static Settings Default
      {
         get { return defaultInstance; }
      }

      /// <summary>
      /// Address the support link of the Upgrade Firmware dialog opens.
      /// </summary>
      [global::System.Configuration.ApplicationScopedSettingAttribute()]
      [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/")]
      public string WebSite
      {
         get { return (string)this["WebSite"]; }
      }
   }
}
