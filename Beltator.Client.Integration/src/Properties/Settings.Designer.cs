namespace Beltator.Client.Integration.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default { get { return defaultInstance; } }
        
        /// <summary>
        ///   Where the client shell hosts IClientService: this machine.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.tcp://localhost:8731/Beltator/ClientService")]
        public string ClientShellAddress { get { return ((string)(this["ClientShellAddress"])); } }
        
        /// <summary>
        ///   The client shell program, relative to this library's folder unless rooted.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Beltator.ClientShell.exe")]
        public string ClientShellPath { get { return ((string)(this["ClientShellPath"])); } }
        
        /// <summary>
        ///   How long EnsureClientShellAndSessionUp waits for a started shell to answer.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:30")]
        public global::System.TimeSpan ClientShellStartTimeout { get { return ((global::System.TimeSpan)(this["ClientShellStartTimeout"])); } }
    }
}
