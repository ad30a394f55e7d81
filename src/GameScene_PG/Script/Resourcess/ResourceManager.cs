/*
 * Keeps a process-wide cache of asset bundles, one per BundleType. Each bundle is stored with a
 * key that HasSameBundle compares, to tell whether the held bundle matches one being requested.
 * Ready creates a single host object kept across scene loads; the bundle tables are static and
 * work without it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager : MonoBehaviour {

    public static ResourceManager ins {
        get; private set;
    }

    static Dictionary<BundleType, AssetBundle> m_static_bundle = new Dictionary<BundleType, AssetBundle>();
    static Dictionary<BundleType, string> m_static_bundle_uniqKey = new Dictionary<BundleType, string>();

    public static void Ready() {
        if (ins == null) {
            GameObject go = new GameObject("ResourceManager");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<ResourceManager>();
        }
    }


    /// <summary>
    /// Setting an existing type replaces the stored bundle and key without unloading the old
    /// bundle; UnLoadBundle must be called first to release it.
    /// </summary>
    public static void SetStatic_Bundle(BundleType _bundleType, AssetBundle _bundle, string _uniqKey) {
        if (!m_static_bundle.ContainsKey(_bundleType)) {
            m_static_bundle.Add(_bundleType, _bundle);
            m_static_bundle_uniqKey.Add(_bundleType, _uniqKey);
        } else {
            m_static_bundle[_bundleType] = _bundle;
            m_static_bundle_uniqKey[_bundleType] = _uniqKey;
        }
    }

    public static bool HasSameBundle(BundleType _bundleType, string _uniqKey) {
        if (!m_static_bundle.ContainsKey(_bundleType)) return false;
        if (m_static_bundle_uniqKey[_bundleType].Equals(_uniqKey))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Unload(true) also destroys objects loaded from the bundle. A type whose stored bundle is
    /// null is left in both tables.
    /// </summary>
    public static void UnLoadBundle(BundleType _bundleType) {
        if (m_static_bundle.ContainsKey(_bundleType) && m_static_bundle[_bundleType] != null) {
            m_static_bundle[_bundleType].Unload(true);
            m_static_bundle[_bundleType] = null;
            m_static_bundle.Remove(_bundleType);
            m_static_bundle_uniqKey.Remove(_bundleType);
        }
    }

    /// <summary>
    /// Both getters need a bundle already stored for the type.
    /// </summary>
    public static Texture2D GetStatic_Texture2D(BundleType _bundleType, string _name) {
        return m_static_bundle[_bundleType].LoadAsset<Texture2D>(_name);
    }
    public static Sprite GetStatic_Sprite(BundleType _bundleType, string _name) {
        return m_static_bundle[_bundleType].LoadAsset<Sprite>(_name);
    }


}
