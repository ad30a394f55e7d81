/*
 * Lazily creates one scene object named ETC and exposes its Transform as a parent for other helper
 * objects, such as the game-speed object.
 */
using UnityEngine;

public class PETC : MonoBehaviour {
    static PETC m_ins;
    public static PETC ins {
        get {
            if (m_ins == null) {
                m_ins = new GameObject("ETC").AddComponent<PETC>();
                m_ins.Initlize_();
            }
            return m_ins;
        }
    }

    public Transform transform;

    void Initlize_() {
        transform = base.transform;
    }

    void OnDestroy() {
        if (m_ins == this)
            m_ins = null;
    }
}
