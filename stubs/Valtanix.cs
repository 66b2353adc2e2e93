// Small working replacement for the maker's core, config and logger libraries: only the members
// that src/ and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using Valtanix.FilteredLogger;
using Valtanix.FilteredLogger.Config;

namespace Valtanix {
    public class RequiredServicesAttribute : Attribute { }

    [AttributeUsage ( AttributeTargets.Class, AllowMultiple = true )]
    public class FormerlyKnownAsAttribute : Attribute {
        public FormerlyKnownAsAttribute ( string name ) {
            Name = name;
        }

        public string Name { get; }
    }

    public abstract class AsyncCoreService {
        protected abstract void Initialize ( Action <bool> callback );

        protected abstract void Deinitialize ( Action callback );

        public void Start ( Action <bool> callback ) => Initialize ( callback );

        public void Stop ( Action callback ) => Deinitialize ( callback );
    }

    /// <summary>
    /// The logger's registry of output configs.
    /// </summary>
    public static class Log {
        private static readonly List <ILoggerOutputConfig> configs = new List <ILoggerOutputConfig> ();

        public static bool AutogenerateCategories { get; set; } = true;

        public static IReadOnlyList <ILoggerOutputConfig> Configs => configs;

        public static void AddConfig ( ILoggerOutputConfig config ) => configs.Add ( config );

        public static void RemoveConfig ( ILoggerOutputConfig config ) => configs.Remove ( config );
    }
}

namespace Valtanix.Core {
    /// <summary>
    /// The config store: each config's JSON by key, and the node last handed out for it.
    /// </summary>
    public static class Config {
        private static readonly Dictionary <string, string> trees = new Dictionary <string, string> ();
        private static readonly Dictionary <string, Valtanix.Config.ConfigNode> nodes = new Dictionary <string, Valtanix.Config.ConfigNode> ();

        public static T GetDeserializedPropertyTree <T> ( string key ) where T : Valtanix.Config.ConfigNode, new () {
            var node = ScriptableObject.CreateInstance <T> ();
            JsonConvert.PopulateObject ( trees [ key ], node );
            node.Validate ();
            nodes [ key ] = node;
            return node;
        }

        /// <summary>
        /// Sets or replaces the key's JSON; a node already handed out for it hears of it as an
        /// external update.
        /// </summary>
        public static void SetPropertyTree ( string key, string json ) {
            trees [ key ] = json;
            if ( nodes.TryGetValue ( key, out var node ) ) {
                node.RaiseUpdatedExternally ();
            }
        }
    }
}

namespace Valtanix.Config {
    public abstract class ConfigNode : ScriptableObject {
        public abstract string Key { get; }

        public virtual bool SupportsGoogleSheets => true;

        public event Action UpdatedExternally;

        public virtual bool Validate () => true;

        internal void RaiseUpdatedExternally () => UpdatedExternally?.Invoke ();
    }
}

namespace Valtanix.Logging {
    public interface ILoggerConfiguratorService {
        FilteredLogger.Config.ILoggerOutputConfig LoggerOutputConfig { get; }
    }
}

namespace Valtanix.FilteredLogger {
    [Flags]
    public enum Severity { }
}

namespace Valtanix.FilteredLogger.Output {
    public class UnityOutput { }
}

namespace Valtanix.FilteredLogger.Config {
    [Serializable]
    public class CategoryConfig {
        public string name;
    }

    public interface ILoggerOutputConfig {
        List <CategoryConfig> Categories { get; }

        Severity TypeFilter { get; }

        Type OutputProviderType { get; }
    }
}

namespace Valtanix.Utility {
    public static class ReflectionUtility {
        /// <summary>
        /// The loaded type of that full name, else the one whose [FormerlyKnownAs] carries it, else null.
        /// </summary>
        public static Type GetTypeIncludingFormerNames ( string name ) {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies ();
            return assemblies.Select ( a => a.GetType ( name ) ).FirstOrDefault ( t => t != null )
                ?? assemblies.SelectMany ( a => a.GetTypes () )
                    .FirstOrDefault ( t => t.GetCustomAttributes <FormerlyKnownAsAttribute> ( false ).Any ( f => f.Name == name ) );
        }
    }
}

namespace Valtanix.Serialization.Json {
    /// <summary>
    /// Marks a field that stays out of JSON. Newtonsoft.Json reads public members only, so the
    /// private fields that carry it never come from JSON.
    /// </summary>
    [AttributeUsage ( AttributeTargets.Field )]
    public class DontSerializeToJsonAttribute : Attribute { }
}
