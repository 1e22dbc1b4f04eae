namespace telleVik.Properties {

    internal sealed partial class Settings {

        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }

        /// <summary>Mono saves a setting still at its default as an empty value: give each user setting its own value, so it is written.</summary>
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
            foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                if (property.Attributes[typeof(global::System.Configuration.UserScopedSettingAttribute)] != null) {
                    this[property.Name] = this[property.Name];
                }
            }
        }
    }
}
