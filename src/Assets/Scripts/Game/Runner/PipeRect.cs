/*
 * Holds four domino pack references, one for each side, and has no behaviour.
 */
using UnityEngine;

public class PipeRect
{
    internal DominoPack topDomino;
    internal DominoPack bottomDomino;
    internal DominoPack leftDomino;
    internal DominoPack rightDomino;
}
