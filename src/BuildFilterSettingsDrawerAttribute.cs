/*
 * Editor-only property attribute holding a display name and a flag for drawing build filter
 * settings; its usages compile only when UNITY_EDITOR is defined.
 */
#pragma warning disable 649
using System.Diagnostics;
using UnityEngine;

namespace Valtanix.FilteredLoggerConfigurator {
    [Conditional ( "UNITY_EDITOR" )]
    public class BuildFilterSettingsDrawerAttribute : PropertyAttribute {
        public string DisplayedName { get; set; }

        public bool DisabledAutogenerateCategories { get; set; }
    }
}
