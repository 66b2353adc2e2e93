/*
 * A serializable, named list of category configs with two lock flags that tell editing code
 * whether the name and the category list may be changed. The constructor used sets these locks:
 * the parameterless one leaves everything editable and uses a default name, while the named ones
 * lock the name and optionally the list.
 */
#pragma warning disable 649
using System.Collections.Generic;
using Valtanix.FilteredLogger.Config;
using Valtanix.Serialization.Json;
using UnityEngine;

namespace Valtanix.FilteredLoggerConfigurator {
    [System.Serializable]
    public class CategoryGroup {
        /// <summary>
        /// Unity serialization keeps both flags, but JSON output skips them.
        /// </summary>
        [SerializeField]
        [DontSerializeToJson]
        private bool disableNameChanges;
        [SerializeField]
        [DontSerializeToJson]
        private bool disableCategoriesChanges;

        public string name;
        public List <CategoryConfig> categories = new List <CategoryConfig>();

        public CategoryGroup () {
            disableNameChanges = false;
            disableCategoriesChanges = false;
            name = "New Group";
        }

        public CategoryGroup ( string name ) {
            disableNameChanges = true;
            disableCategoriesChanges = false;
            this.name = name;
        }

        public CategoryGroup ( string name, bool disableCategoriesChanges ) {
            disableNameChanges = true;
            this.disableCategoriesChanges = disableCategoriesChanges;
            this.name = name;
        }

        public bool DisableNameChanges => disableNameChanges;

        public bool DisableCategoriesChanges => disableCategoriesChanges;
    }
}
