/*
 * Lays domino packs along a BezierSpline and keeps them as an ordered, doubly linked list.
 * PlaceDominoPack walks the spline in tiny steps and drops a pack each time the point has moved at
 * least DominoPipeRoot.Ins.dominoMakeDist from the last one, reusing existing packs before making
 * new ones. It then turns every pack to face along the line, keeps a trailing toy pack from the
 * previous layout, destroys leftovers and rebuilds each pack's objects. At play time Initlize
 * passes the owner to every pack, and Initlize_DominoObject initializes the objects and marks
 * where runs of stream-touch sticks start and end.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 도미노 셋팅창에 만들어놓은 블럭들을 해당 곡선을 기준으로 배치하는 역할을 합니다.
/// </summary>
public class DominoPipe : MonoBehaviour {
    /// <summary>
    /// Curve sampled by PlaceDominoPack; while it is null, placement does nothing.
    /// </summary>
    public BezierSpline spline;

    public void InitlizeByEditor() {
        spline = GetComponent<BezierSpline>();
    }

    public PlayerType onwer { get; private set; }
    
    public List<DominoPack> GetPackAll() {
        return mDominoPackList;
    }

    public void Initlize(PlayerType onwer) {
        this.onwer = onwer;
        foreach (var pack in mDominoPackList) {
            pack.Initlize(onwer);
        }
    }

    /// <summary>
    /// Requires every pack to already hold a domino object. Consecutive stream-touch sticks form a
    /// run whose first stick gets Start and whose last gets End; if A, B and C are stream-touch and
    /// D is not, A becomes Start, C becomes End and B keeps its type. A one-stick run ends up End,
    /// because the End check overwrites Start on the same pack.
    /// </summary>
    public void Initlize_DominoObject() {

        bool isFound = false;

        foreach (var pack in mDominoPackList) {
            pack.dominoObject.Initlize(onwer);

            if (isFound == false &&
                pack.HasDominoStick &&
                pack.DominoStick_unSafe.IsStreamTouch) {
                isFound = true;
                pack.DominoStick_unSafe.StreamTouchType = StreamType.Start;
            }

            if (isFound) {
                // The run closes when the chain ends, the next pack is not a stick, or it is not
                // stream-touch; this follows the NextPack link, not list order.
                if (pack.NextPack == null ||
                    pack.NextPack.HasDominoStick == false ||
                    pack.NextPack.DominoStick_unSafe.IsStreamTouch == false) {
                    isFound = false;
                    pack.DominoStick_unSafe.StreamTouchType = StreamType.End;
                }
            }

        }
    }

    public List<DominoPack> DominoPackAll => mDominoPackList;

    public void CleanAllDominoPack() {
        CleanOlderDomoniList(mDominoPackList);
        CleanOlderDomoniList(mDominoPackOld);
    }

    /// <summary>
    /// PlaceDominoPack_OnLine advances progress by DOMINO_LINE_MOVE / duration = 0.001 / 100 =
    /// 0.00001 per step, so the spline is sampled up to 100,000 times.
    /// </summary>
    float duration = 100;
    float DOMINO_LINE_MOVE = 0.001f;

    /// <summary>
    /// 도미노를 배치합니다.
    /// </summary>
    public void PlaceDominoPack(int stickId) {
        if (spline == null) {
            return;
        }

        // The current packs become the reuse pool and the list starts empty;
        // PlaceDominoPack(Vector3) takes packs from the front of that pool.
        mDominoPackOld = new List<DominoPack>(mDominoPackList);
        mDominoPackList = new List<DominoPack>();

        // A toy at the end of the old layout is taken out of the pool first, so it is not reused
        // as an ordinary pack; ExchageLastDomino may put it back at the end.
        DominoPack oldPack = PopLastDominoIfToy(mDominoPackOld);
        PlaceDominoPack_OnLine(stickId);
        ReRotationDominoAll();
        ExchageLastDomino(oldPack);

        // Pool entries that were not reused are destroyed, including the old toy when
        // ExchageLastDomino returned it to the pool.
        CleanOlderDomoniList(mDominoPackOld);
        ReSetSiblingDominoList();
        // Reused packs still carry their old settings; AttachObject rebuilds their objects and
        // lands from those settings.
        Refresh(mDominoPackList);
        UpdateRotationLastPackIfToy();
        UpdateRotationPackWeCatched();
        // Walks the chain through NextPack from the first pack and reinitializes each toy's
        // rotation after all packs have been turned and rebuilt.
        for (DominoPack p = GetFirstDominoPack(); p != null; p = p.NextPack) {
            if (p.dominoObject.dominoType == DominoType.Toy) {
                p.dominoToy_unsafe.InitlizeRotation();
            }
        }
    }

    private void Refresh(List<DominoPack> _list) {
        for (int i = 0; i < _list.Count; i++) {
            _list[i].AttachObject();
        }
    }

    private void UpdateRotationLastPackIfToy() {
        DominoPack lastPack = GetLastDominoPack();
        if (lastPack.dominoToy_unsafe == null) {
            return;
        }

        lastPack.dominoToy_unsafe.InitlizeRotation();
    }

    /// <summary>
    /// Refreshes the rotation of a toy sitting just before the first pack, if the first pack's
    /// PreviousPack points to one.
    /// </summary>
    private void UpdateRotationPackWeCatched() {
        DominoPack weCatchedPack = GetFirstDominoPack();
        if (weCatchedPack.PreviousPack == null) {
            return;
        }
        if (weCatchedPack.PreviousPack.dominoToy_unsafe == null) {
            return;
        }
        weCatchedPack.PreviousPack.dominoToy_unsafe.InitlizeRotation();
    }

    private void AdjustRotationLastDominoIfToy() {
        DominoPack lastPack = GetLastDominoPack();
        if (lastPack.NextPack == null) {
            return;
        }
        if (lastPack.dominoObject.dominoType != DominoType.Toy) {
            return;
        }
        int toyId = lastPack.dominoToy_unsafe.toyId;
        if (toyId == 1) {
            AdjustRotation_DirNext(lastPack);
        }
    }

    private void AdjustRotation_DirNext(DominoPack _pack) {
        Quaternion mRot = GetAngle(_pack.NextPack.transform.position, _pack.transform.position);
        _pack.transform.rotation = mRot;
    }

    private void ReSetSiblingDominoList() {
        for (int i = 0; i < mDominoPackList.Count; i++) {
            mDominoPackList[i].transform.SetSiblingIndex(i);
        }
    }

    /*
    이전 도미노팩을 제거하고 새로만들었던것을 가져오면서
    이전 도미노폑의 변경들이 사라진다.
    정보 다시 연결해줌.
     */

    private void ExchageLastDomino(DominoPack oldPack) {
        // Puts the old trailing toy pack, with its settings and DominoSetting parameters, in place
        // of the newly placed last pack.
        if (oldPack == null) {
            return;
        }

        if (oldPack.dominoObject.dominoType != DominoType.Toy) {
            return;
        }
        // With two or fewer new packs the swap is skipped and the old toy goes back to the pool,
        // where CleanOlderDomoniList destroys it.
        if (mDominoPackList.Count <= 2) {
            mDominoPackOld.Add(oldPack);
            return;
        }

        // The new last pack hands over its position and local rotation before it is destroyed.
        int newestId = mDominoPackList.Count - 1;
        Vector3 mPos = mDominoPackList[newestId].transform.position;
        Quaternion mRot = mDominoPackList[newestId].transform.localRotation;
        DestroyImmediate(mDominoPackList[newestId].gameObject);
        mDominoPackList.RemoveAt(newestId);

        // Named from the count after removal, so it takes the removed pack's name: with 5 new
        // packs, index 4 is removed, Count is 4 and the name is domi_pack_00004.
        oldPack.name = CalculateDominoPackName();
        mDominoPackList.Add(oldPack);
        oldPack.transform.position = mPos;
        oldPack.transform.localRotation = mRot;

        mDominoPackList[newestId - 1].NextPack = oldPack;
        oldPack.PreviousPack = mDominoPackList[newestId - 1];
    }

    private string CalculateDominoPackName() {
        return "domi_pack_" + mDominoPackList.Count.ToString("00000");
    }

    /// <summary>
    /// Removes and returns the last pack only when it holds a toy; an empty list or a non-toy last
    /// pack returns null and leaves the list unchanged.
    /// </summary>
    private DominoPack PopLastDominoIfToy(List<DominoPack> packAll) {
        DominoPack oldPack = null;
        if (packAll.Count == 0) {
            return null;
        }
        int lastId = packAll.Count - 1;
        oldPack = packAll[lastId];
        if (oldPack.dominoObject.dominoType != DominoType.Toy) {
            return null;
        }

        packAll.RemoveAt(lastId);
        return oldPack;
    }

    /// <summary>
    /// Always places a pack at the start of the curve, then steps until progress is clamped to
    /// exactly 1, placing a pack whenever the sample is at least dominoMakeDist from the previous
    /// placement; the end point gets a pack only if it meets that distance.
    /// </summary>
    private void PlaceDominoPack_OnLine(int stickId) {
        progress = 0; //Not Loop
        Vector3 coordinate = spline.GetPoint(progress);
        PlaceDominoPack(coordinate, stickId);

        do {
            progress += DOMINO_LINE_MOVE / duration;
            if (progress > 1) {
                progress = 1;
            }
            coordinate = spline.GetPoint(progress);
            if ((mLastMakePosition - coordinate).magnitude >= DominoPipeRoot.Ins.dominoMakeDist) {
                PlaceDominoPack(coordinate, stickId);
            }
        } while (progress != 1);
    }

    /// <summary>
    /// Takes a pack from the front of the pool, or asks DominoPipeRoot for a new one when the pool
    /// is empty. If the front entry has been destroyed, the whole pool is dropped and new packs are
    /// made.
    /// </summary>
    private void PlaceDominoPack(Vector3 position, int stickId) {
        if (mDominoPackOld.Count > 0) {
            if (mDominoPackOld[0] == null) {
                mDominoPackOld = new List<DominoPack>();
            }
        }
        GameObject dominoPack = null;
        if (mDominoPackOld.Count > 0) {
            dominoPack = mDominoPackOld[0].gameObject;
            mDominoPackOld.RemoveAt(0);
        } else {
            dominoPack = DominoPipeRoot.MakeDominoPack(transform, stickId);
        }

        // The spline sample is in world space and the pack is a child of this transform, so the
        // point is converted to local space.
        dominoPack.transform.localPosition = transform.InverseTransformPoint(position);

        // Named from the count before adding, so packs are numbered from domi_pack_00000.
        dominoPack.name = CalculateDominoPackName();

        // Kept in world space and compared against later samples in PlaceDominoPack_OnLine.
        mLastMakePosition = position;

        DominoPack mNewPack = dominoPack.GetComponent<DominoPack>();

        // 도미노팩 왼쪽,오른쪽 서로 연결
        DominoPack lastPack = GetLastDominoPack();
        // Links to the current last pack before adding; the first pack placed gets no previous
        // link here.
        if (lastPack != null) {
            lastPack.NextPack = mNewPack;
            mNewPack.PreviousPack = lastPack;
        }

        mDominoPackList.Add(mNewPack);
    }

    Vector3 mLastMakePosition;
    public List<DominoPack> mDominoPackList = new List<DominoPack>();
    private List<DominoPack> mDominoPackOld = new List<DominoPack>();

    private float progress;

    /// <summary>
    /// Entries already destroyed compare equal to null under Unity's check and are skipped.
    /// </summary>
    private void CleanOlderDomoniList(List<DominoPack> _list) {
        for (int i = 0; i < _list.Count; i++) {
            if (_list[i] != null) {
                DestroyImmediate(_list[i].gameObject);
            }
        }
        _list.Clear();
    }

    /// <summary>
    /// Turns each pack about Z so its right axis follows the line. The first pack faces the second,
    /// the last faces away from the one before it, and each middle pack takes the halfway blend of
    /// the direction to its next pack and the direction from its previous one.
    /// </summary>
    public void ReRotationDominoAll() {
        if (mDominoPackList.Count <= 1) {
            return;
        }

        Quaternion mRot = Quaternion.identity;

        for (int i = 0; i < mDominoPackList.Count; i++) {
            DominoPack mPackCurrent = mDominoPackList[i];
            DominoPack mPackNext = null;

            if (i == 0) {
                mPackNext = mDominoPackList[i + 1];
                mRot = GetAngle(mPackNext.transform.position, mPackCurrent.transform.position);
                mPackCurrent.transform.rotation = mRot;

            } else if (i == mDominoPackList.Count - 1) {
                mPackNext = mDominoPackList[i - 1];
                mRot = GetAngle(mPackCurrent.transform.position, mPackNext.transform.position);
                mPackCurrent.transform.rotation = mRot;
            } else {
                mPackNext = mDominoPackList[i + 1];
                Quaternion mRot1 = GetAngle(mPackNext.transform.position, mPackCurrent.transform.position);

                mPackNext = mDominoPackList[i - 1];
                Quaternion mRot2 = GetAngle(mPackCurrent.transform.position, mPackNext.transform.position);
                // For example, headings of 0 and 90 degrees blend to 45 degrees.
                mRot = Quaternion.Lerp(mRot1, mRot2, 0.5f);
                mPackCurrent.transform.rotation = mRot;
            }
        }
    }

    /// <summary>
    /// Rotation about Z whose right axis points from p1 toward p0; for p0 = (1, 1, 0) and p1 = (0,
    /// 0, 0), Atan2(1, 1) gives 45 degrees.
    /// </summary>
    private Quaternion GetAngle(Vector3 p0, Vector3 p1) {
        Vector3 dif = (p0 - p1);
        return Quaternion.AngleAxis(Mathf.Atan2(dif.y, dif.x) * 180 / Mathf.PI, Vector3.forward);
    }

    /// <summary>
    /// Null when no packs are placed.
    /// </summary>
    public DominoPack GetFirstDominoPack() {
        if (mDominoPackList.Count == 0) {
            return null;
        } else {
            return mDominoPackList[0];
        }
    }

    /// <summary>
    /// Null when no packs are placed.
    /// </summary>
    public DominoPack GetLastDominoPack() {
        if (mDominoPackList.Count == 0) {
            return null;
        }

        int _newestIndex = mDominoPackList.Count - 1;
        return mDominoPackList[_newestIndex];
    }
}
