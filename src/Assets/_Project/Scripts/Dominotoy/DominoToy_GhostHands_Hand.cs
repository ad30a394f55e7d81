/*
 * Runs one hand in a chain of ghost hands that pass a domino along. Each hand plays its ready and
 * hit animations, then gives its held domino to nextHands and starts that hand. The hand with no
 * successor plays a final clip and reports to the DominoToy_GhostHands controller. Piano clips
 * play in sequence through a static index that every hand shares.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoToy_GhostHands_Hand : MonoBehaviour
{
    public Animator m_anim;

    public DominoToy_GhostHands dominoToy_ghostHand;
    public DominoToy_GhostHands_Hand nextHands;

    public AudioClip[] clipPiano;
    public AudioClip clipLast;

    /// <summary>
    /// Because this index is static, each hand picks up the note sequence where the previous hand
    /// left off instead of starting at clip 0; with three clips it plays 0, 1, 2, 0.
    /// </summary>
    public static int audioIndex;

    public Transform m_dominoRoot;

    public GameObject m_holdDomino;

    internal void Play()
    {
        dominoToy_ghostHand.viewHands = transform;

        StartCoroutine(Play_Routine());
    }

    public void SetDomino( GameObject _domino )
    {
        m_holdDomino = _domino;

        _domino.transform.SetParent(m_dominoRoot);
        _domino.transform.localPosition = Vector3.zero;
        _domino.transform.localRotation = Quaternion.identity;
    }

    IEnumerator Play_Routine()
    {
        m_anim.SetTrigger("ready");

        if (nextHands != null)
        {
            // A hand that passes the domino on waits only briefly; the last hand waits a random
            // 0.2 to 1 second before its hit.
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            yield return new WaitForSeconds(Random.Range(0.2f, 1f));
        }

        m_anim.SetTrigger("hit");

        yield return new WaitForSeconds(0.15f);

        if ( nextHands != null )
        {
            PlayPiano();
            nextHands.SetDomino(m_holdDomino);
            nextHands.Play();
        }
        else
        {
            PlayPianoLast();
            dominoToy_ghostHand.LastHandsFinished();
        }
    }

    private void PlayPianoLast()
    {
        PSoundManager.ins.PlayOneShot(clipLast);
    }

    private void PlayPiano()
    {
        PSoundManager.ins.PlayOneShot(clipPiano[audioIndex]);

        audioIndex++;

        if (audioIndex >= clipPiano.Length)
        {
            audioIndex = 0;
        }
    }
}
