/*
 * Inspector fields naming a PAnimRoot and one of its animations, with no behavior.
 */
using UnityEngine;

public class PAnimTest : MonoBehaviour
{
	public bool playAnim;
	public PAnimRoot animRoot; 
	public string animName;
}
