/*
 * Holds the logger's output settings as a config node under the key "logger". These are filter
 * settings for release, development and editor, plus categories drawn from a predefined group, a
 * custom list and any number of user groups. The logger reads the severity filter and output
 * provider type from the settings that match the current build, and reads the combined category
 * list. Validate rewrites an old output type name before base validation runs.
 */
#pragma warning disable 649
using System;
using System.Collections.Generic;
using Valtanix.Config;
using Valtanix.FilteredLogger;
using Valtanix.FilteredLogger.Config;
using UnityEngine;

namespace Valtanix.FilteredLoggerConfigurator {
    [CreateAssetMenu ( fileName = DefaultNodeFileName, menuName = "Core/Logger/Config" )]
    public class LoggerOutputConfig : ConfigNode, ILoggerOutputConfig {
        public const string ConfigKey = "logger";
        public const string DefaultNodeFileName = "Logger Config";

        public BuildFilterSettings releaseBuildFilterSettings = new BuildFilterSettings ();
        public BuildFilterSettings devBuildFilterSettings = new BuildFilterSettings ();
        public BuildFilterSettings editorFilterSettings = new BuildFilterSettings ();

        /// <summary>
        /// The predefined group is created with both its name and its category list locked.
        /// </summary>
        public CategoryGroup predefinedCategories = new CategoryGroup ( "Predefined Categories", true );
        public List <CategoryConfig> customCategories = new List <CategoryConfig> ();

        public List <CategoryGroup> groupedCategories = new List <CategoryGroup> ();

        private List <CategoryConfig> allCategories;

        public override string Key => ConfigKey;

        public override bool SupportsGoogleSheets => false;

        /// <summary>
        /// Returns the release settings when Debug.isDebugBuild is false and the dev settings
        /// otherwise; this getter never selects the editor settings.
        /// </summary>
        public BuildFilterSettings CurrentBuildFilterSettings {
            get {
                if ( ! Debug.isDebugBuild ) {
                    return releaseBuildFilterSettings;
                }
                return devBuildFilterSettings;
            }
        }

        /// <summary>
        /// Built on first read by joining the predefined, custom and then each group's categories
        /// in list order, and reused afterwards; for example, 2 predefined, 1 custom and one group
        /// of 3 give 6 entries.
        /// </summary>
        public List <CategoryConfig> Categories {
            get {
                if ( allCategories == null ) {
                    allCategories = new List <CategoryConfig> ( predefinedCategories.categories );

                    allCategories.AddRange ( customCategories );
                    for ( var i = 0; i < groupedCategories.Count; i++ ) {
                        allCategories.AddRange ( groupedCategories [ i ].categories );
                    }
                }
                return allCategories;
            }
        }

        public Severity TypeFilter => CurrentBuildFilterSettings.typeFilter;

        public Type OutputProviderType => CurrentBuildFilterSettings.OutputProviderType;

        /// <summary>
        /// Rewrites the old unprefixed output type name to the prefixed one in all three settings,
        /// for example "FilteredLogger.Output.UnityOutput" becomes
        /// "Valtanix.FilteredLogger.Output.UnityOutput".
        /// </summary>
        public override bool Validate () {
            if ( releaseBuildFilterSettings.outputType == "FilteredLogger.Output.UnityOutput" ) {
                releaseBuildFilterSettings.outputType = "Valtanix.FilteredLogger.Output.UnityOutput";
            }
            if ( devBuildFilterSettings.outputType == "FilteredLogger.Output.UnityOutput" ) {
                devBuildFilterSettings.outputType = "Valtanix.FilteredLogger.Output.UnityOutput";
            }
            if ( editorFilterSettings.outputType == "FilteredLogger.Output.UnityOutput" ) {
                editorFilterSettings.outputType = "Valtanix.FilteredLogger.Output.UnityOutput";
            }
            // Base validation runs after the renames, so it sees the updated names.
            return base.Validate ();
        }
    }
}
