/*
 * Maps each chapter and stage of the stage table to its clear point under a single combined int
 * key.
 */
using System.Collections.Generic;

// score that opens the next stage for free (Resources/Chart/Chart_Stage.txt); -1: no such condition
public class Chart_Stage
{
    static Dictionary<int, int> m_dicClearPoint = new Dictionary<int, int>();

    internal static void Load()
    {
        m_dicClearPoint = new Dictionary<int, int>();
        foreach (var row in Chart_Manager.Read("Chart_Stage"))
            m_dicClearPoint[row.Int("chapter") * 100 + row.Int("stage")] = row.Int("clear_point");
    }

    public static int GetClearPoint(int _chapter, int _stage)
    {
        int point;
        return m_dicClearPoint.TryGetValue(_chapter * 100 + _stage, out point) ? point : -1;
    }
}
