// Stand-in for the Unity engine, the package's host: only what src/ uses. The two flags are
// settable so a run can start as editor, development build or release build.
using System;

namespace UnityEngine {
    public abstract class PropertyAttribute : Attribute { }

    public class SerializeField : Attribute { }

    public class CreateAssetMenuAttribute : Attribute {
        public string fileName;
        public string menuName;
    }

    public class ScriptableObject {
        public static T CreateInstance <T> () where T : ScriptableObject, new () => new T ();
    }

    public static class Application {
        public static bool isEditor { get; set; }
    }

    public static class Debug {
        public static bool isDebugBuild { get; set; }
    }
}
