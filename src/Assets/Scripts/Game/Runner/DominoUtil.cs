/*
 * Walks the chain of domino packs forward or backward past Empty objects.
 */
using UnityEngine;

public class DominoUtil
{
    /// <summary> 비워있는 도미노 오브젝트 갯수 카운트</summary>
    internal static int CountEmptyObject(DominoObject _dominoObject)
    {
        // Counts only the Empty packs after the given object, not the object itself. Two Empty
        // packs followed by a Stick give 2.
        int _count = 0;
        var _pack = _dominoObject.DominoPack;

        while (true)
        {
            if (_pack.NextPack.dominoObject.dominoType != DominoType.Empty)
            {
                break;
            }

            _count++;

            _pack = _pack.NextPack;
        }

        return _count;
    }

    internal static DominoObject SearchNotEmptyDominoObject(DominoObject domino)
    {
        while (true)
        {
            if (domino.dominoType == DominoType.Empty)
            {
                domino = domino.DominoPack.PreviousPack.dominoObject;
            }
            else
            {
                break;
            }
        }
        // Returns the argument unchanged when it is not Empty.
        return domino;
    }
}
