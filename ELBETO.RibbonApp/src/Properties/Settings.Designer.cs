using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace ELBETO.RibbonApp.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(SettingsBase.Synchronized(new Settings())));

        #region Properties

        public static Settings Default
        {
            get { return defaultInstance; }
        }
        
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Home")]
        public string homePageCategory
        {
            get { return ((string)(this["homePageCategory"])); }
            set { this["homePageCategory"] = value; }
        }
        
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Applications")]
        public string Navigation
        {
            get { return ((string)(this["Navigation"])); }
            set { this["Navigation"] = value; }
        }
        
        [UserScopedSetting()]
        [DebuggerNonUserCode()]
        [DefaultSettingValue("Options")]
        public string OptionsDialogText
        {
            get { return ((string)(this["OptionsDialogText"])); }
            set { this["OptionsDialogText"] = value; }
        }

        [UserScopedSetting()]
        [DebuggerNonUserCode()]
        [DefaultSettingValue("OK")]
        public string OK
        {
            get { return ((string)(this["OK"])); }
            set { this["OK"] = value; }
        }
        
        [UserScopedSetting()]
        [DebuggerNonUserCode()]
        [DefaultSettingValue("Cancel")]
        public string Cancel
        {
            get { return ((string)(this["Cancel"])); }
            set { this["Cancel"] = value; }
        }
        
        [UserScopedSetting()]
        [DebuggerNonUserCode()]
        [DefaultSettingValue("Recent Templates")]
        public string RecentTemplateGroupText
        {
            get { return ((string)(this["RecentTemplateGroupText"])); }
            set { this["RecentTemplateGroupText"] = value; }
        }
        
        [UserScopedSetting()]
        [DebuggerNonUserCode()]
        [DefaultSettingValue("Options")]
        public string ApplicationMenuOptionsButtonText
        {
            get { return ((string)(this["ApplicationMenuOptionsButtonText"])); }
            set { this["ApplicationMenuOptionsButtonText"] = value; }
        }
        
        [UserScopedSetting()]
        [DebuggerNonUserCode()]
        [DefaultSettingValue("Exit")]
        public string ApplicationMenuExitButtonText
        {
            get { return ((string)(this["ApplicationMenuExitButtonText"])); }
            set { this["ApplicationMenuExitButtonText"] = value; }
        }
        
        [UserScopedSetting()]
        [DebuggerNonUserCode()]
        [DefaultSettingValue("Applications")]
        public string Navigationasdf
        {
            get { return ((string)(this["Navigationasdf"])); }
            set { this["Navigationasdf"] = value; }
        } 
        #endregion
    }
}
