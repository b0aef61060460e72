// Stand-in for UnityEngine.ScriptableObject: a plain data object (asset bundles fill its public fields).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
