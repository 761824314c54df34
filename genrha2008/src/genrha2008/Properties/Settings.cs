/*
 * Keeps the application's settings as typed properties over the string-keyed store of
 * ApplicationSettingsBase. Two user-scoped booleans can be read and changed, and three
 * application-scoped strings can only be read. Callers reach all of them through Default, which
 * returns one shared instance built when the type is first used. A value comes from the
 * configuration file when it is set there; otherwise it comes from the property's
 * DefaultSettingValue attribute.
 */
namespace genrha2008.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the one shared instance, so reads and writes from several threads go
        /// through it one at a time.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Default returns the same object every time, so a change made through it is seen by every
        /// caller in the process. Save must be called on this object to keep user-scoped changes.
        /// </summary>
        public static Settings Default {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return defaultInstance;
            }
        }

		/// <summary>
		/// The indexer key must match the property name, because the base class registers each
		/// setting under its property's name. If the property is renamed but the key is not, the
		/// indexer throws.
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool AffichParam {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get {
				// User-scoped and true by default. A changed value lasts past this run only once
				// Save is called on this instance.
				return ((bool)(this["AffichParam"]));
			}
	        
			// The setter changes only the in-memory value. Assigning through it raises the base
			// class's SettingChanging event before the value is stored.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set {
				this["AffichParam"] = value;
			}
		}
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdateRequired {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Also starts true. Setting it changes only the in-memory value until the settings
                // are saved.
                return ((bool)(this["UpdateRequired"]));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["UpdateRequired"] = value;
            }
        }
        
        /// <summary>
        /// An application-scoped setting has no setter here, and the base class refuses to change
        /// it at run time. Its value can be changed only in the configuration file.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://maj.example.org/")]
        public string adresse_info {
            get {
                return ((string)(this["adresse_info"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.example.org/")]
        public string adresse_quatevia_PMSI {
            get {
                return ((string)(this["adresse_quatevia_PMSI"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://forum.example.org/")]
        public string adresse_AGORA {
            get {
                return ((string)(this["adresse_AGORA"]));
            }
        }
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
