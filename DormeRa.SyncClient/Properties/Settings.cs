using System.Configuration;

namespace DormeRa.SyncClient.Properties {
    
    [SettingsProvider(typeof(SettingsFileProvider))]
    internal sealed partial class Settings {
    }

    /// <summary>
    /// The user.config storage of LocalFileSettingsProvider, writing a setting nobody changed that
    /// has no stored value as its default: Mono writes it empty (on every Save, and for every
    /// setting on Upgrade), and an empty ServerUrl would then hide its default on the next load.
    /// </summary>
    internal class SettingsFileProvider : LocalFileSettingsProvider, IApplicationSettingsProvider {

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values) {
            foreach (SettingsPropertyValue value in values) {
                if (!value.IsDirty && string.IsNullOrEmpty(value.SerializedValue as string) && value.Property.DefaultValue is string) {
                    value.SerializedValue = value.Property.DefaultValue;
                }
            }
            base.SetPropertyValues(context, values);
        }

        /// <summary>
        /// Copies the settings a previous version stored; with none there is nothing to write.
        /// </summary>
        void IApplicationSettingsProvider.Upgrade(SettingsContext context, SettingsPropertyCollection properties) {
            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in properties) {
                var previous = GetPreviousVersion(context, property);
                if (previous != null && previous.SerializedValue != null) {
                    values.Add(previous);
                }
            }
            if (values.Count > 0) {
                SetPropertyValues(context, values);
            }
        }
    }
}
