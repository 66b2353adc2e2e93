/*
 * Loads the logger output config at startup, registers it with Log and keeps it in sync when the
 * config is updated externally. Outside the editor, Initialize reads the config by its key, sets
 * category autogeneration from the current build settings, adds the config and subscribes to its
 * updates. Each update removes the old config and repeats those steps. Deinitialize unsubscribes,
 * removes the config and turns autogeneration back on.
 */
#pragma warning disable 649
using System;
using UnityEngine;

namespace Valtanix.FilteredLoggerConfigurator {
    [RequiredServices]
    [FormerlyKnownAs ( "FilteredLoggerConfigurator.LoggerConfigurator" )]
    [FormerlyKnownAs ( "FilteredLoggerConfigurator.LoggerConfiguratorService" )]
    public class LoggerConfiguratorService :
    AsyncCoreService,
    Valtanix.Logging.ILoggerConfiguratorService {
        private LoggerOutputConfig config;

        public FilteredLogger.Config.ILoggerOutputConfig LoggerOutputConfig => config;

        protected override void Initialize ( Action <bool> callback ) {
            // In the editor no config is loaded, so config stays null and Deinitialize skips
            // removing it.
            if ( Application.isEditor ) {
                callback?.Invoke ( true );
            }
            else {
                config = Core.Config.GetDeserializedPropertyTree <LoggerOutputConfig> ( Valtanix.FilteredLoggerConfigurator.LoggerOutputConfig.ConfigKey );
                InitializeConfig ();
                callback?.Invoke ( true );
            }
        }

        protected override void Deinitialize ( Action callback ) {
            if ( config != null ) {
                config.UpdatedExternally -= OnConfigUpdatedExternally;
                Log.RemoveConfig ( config );
            }

            Log.AutogenerateCategories = true;

            callback?.Invoke ();
        }

        /// <summary>
        /// The old instance is removed from Log before a fresh one is read, so it is no longer
        /// registered once the new one is added.
        /// </summary>
        private void OnConfigUpdatedExternally () {
            if ( config != null ) {
                Log.RemoveConfig ( config );
            }

            config = Core.Config.GetDeserializedPropertyTree <LoggerOutputConfig> ( Valtanix.FilteredLoggerConfigurator.LoggerOutputConfig.ConfigKey );
            InitializeConfig ();
        }

        private void InitializeConfig () {
            Log.AutogenerateCategories = config.CurrentBuildFilterSettings.autogenerateCategories;
            Log.AddConfig ( config );
            config.UpdatedExternally += OnConfigUpdatedExternally;
        }
    }
}
