/// <summary>
/// Counts coins caught this round and raises a change event on every addition.
/// </summary>
public class MiniGame_Score {
    public int catchCount;

    internal void PlusCatchCount(int v) {
        catchCount += v;
        GameEvent.ins.Event_ChagedCatchCount(catchCount);
    }
}
