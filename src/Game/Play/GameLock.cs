/// <summary>
/// Counted lock: each Lock adds one, each UnLock removes one, and it reports locked while the count
/// is above zero.
/// </summary>
public class GameLock {

    private int m_lockCount;

    internal void Lock() {
        m_lockCount++;
    }

    public void UnLock() {
        m_lockCount--;
    }

    public bool isLock {
        get { return m_lockCount > 0; }
    }
}
