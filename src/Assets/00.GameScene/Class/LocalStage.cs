/*
 * Holds one chapter and stage with its high score, filled from an RData_ListUserChapter by Parse.
 */
using UnityEngine;

public class LocalStage
{
    public int chapter ;
    public int stage ;
    public int high_score;
    internal void Parse(RData_ListUserChapter _item)
    {
        chapter = _item.GetChapterCode();
        stage = _item.GetStage();
        high_score = _item.GetHighScore();
    }
}
