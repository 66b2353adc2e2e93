#pragma warning disable 649
using System;
using Valtanix.FilteredLogger;
using Valtanix.FilteredLogger.Output;
using Valtanix.Utility;

namespace Valtanix.FilteredLoggerConfigurator {
    [Serializable]
    public class BuildFilterSettings {
        public string outputType = typeof(UnityOutput).FullName;
        /// <summary>
        /// Every bit except the sign bit is set, so all severities pass until narrowed.
        /// </summary>
        public Severity typeFilter = (Severity) int.MaxValue;
        public bool autogenerateCategories = true;

        public Type OutputProviderType {
            // Resolves through former names as well, so a stored name left from a renamed type
            // still maps to a type.
            get => ReflectionUtility.GetTypeIncludingFormerNames ( outputType );
            set => outputType = value.FullName;
        }

        public Severity TypeFilter => typeFilter;

        public bool AutogenerateCategories => autogenerateCategories;
    }
}
