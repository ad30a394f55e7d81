/*
 * Holds the ordered list of domino pipes under this object and an optional starter pack, and links
 * their packs into one chain through NextPack and PreviousPack. Initlize stores the owner, sets up
 * every pack before any domino object, scans for stream starts, counts the chain from the first
 * pipe's first pack and records the outermost packs in pipeRect. Editor-side methods add, delete,
 * rename and relink pipes, or change spacing and stick type, which re-runs placement in every
 * pipe. The root whose Awake ran last is published through the static Ins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs in edit mode too, so Awake, OnDestroy and OnDrawGizmos keep Ins set and draw the start icon
/// while the scene is being edited.
/// </summary>
[ExecuteInEditMode]
public class DominoPipeRoot : MonoBehaviour
{
    /// <summary>
    /// Set by each Awake and cleared on destroy only while it still points at the destroyed root,
    /// so destroying an older root leaves a newer one in place.
    /// </summary>
    public static DominoPipeRoot mIns;

    public DominoPack testDominoPack;

    public static DominoPipeRoot Ins
    {
        get
        {
            return mIns;
        }
    }

    private void Awake()
    {
        mIns = this;
    }

    private void OnDestroy()
    {
        if(mIns == this)
        {
            mIns = null;
        }
    }

    /// <summary>
    /// Returns the backing list itself, so a caller that changes it changes this root's pipes.
    /// </summary>
    public List<DominoPipe> GetPipeAll()
    {
        return mAllDominoPipe;
    }


    /// <summary>
    /// Filled by CountChild during Initlize: packs counted from the first pipe's first pack to the
    /// end of the NextPack chain.
    /// </summary>
    public int TotalPackCount { get; private set; }
    public PlayerType onwer { get; private set; }

    /// <summary>
    /// The owner is stored first because InitlizeChild passes it down. Counting and bounds walk the
    /// NextPack chain, so they run after child setup.
    /// </summary>
    public void Initlize(PlayerType onwer)
    {
        this.onwer = onwer;
        InitlizeChild();
        Initlize_StreamLand();
        TotalPackCount = CountChild();
        Catch_Domino_Top_Bottom();
    }

    /// <summary>
    /// Hands each stick whose StreamTouchType is Start, in any pack of any pipe, to the per-stick
    /// overload.
    /// </summary>
    private void Initlize_StreamLand()
    {
        //找到所有開心地板
        foreach (var pipe in mAllDominoPipe)
        {
            foreach (var pack in pipe.GetPackAll())
            {
                if (pack.DominoStick_unSafe != null)
                {
                    if(pack.DominoStick_unSafe.StreamTouchType == StreamType.Start) //如果是找到開心起點
                    {
                        Initlize_StreamLand(pack.DominoStick_unSafe);
                    }
                }
            }
        }
    }


    private void Initlize_StreamLand(DominoStick stick)
    {
    }

    /// <summary>
    /// Applies the stick number to the starter pack and to every pack in every pipe, then has
    /// GameUtil refresh resources and rotation for this root.
    /// </summary>
    public void SetDominoStick(int v)
    {
        mMakeDominoNumber = v;
        ChangeSetting_DominoStick();
        GameUtil.RefreshResources(this);
        GameUtil.RefreshRotation(this);
    }

    /// <summary>
    /// A null starter pack is skipped; every pack of every pipe still gets the same number.
    /// </summary>
    public void ChangeSetting_DominoStick()
    {
        if (firstDominoPack != null)
        {
            firstDominoPack.Setting_ChangeDominoStick(mMakeDominoNumber);	
        }
        var _pipe = GetPipeAll();
        for (int i = 0;i < _pipe.Count; i++)
        {
            var _p = _pipe[i].GetPackAll();
            for (int t = 0; t < _p.Count; t++)
            {
                _p[t].Setting_ChangeDominoStick(mMakeDominoNumber);
            }
        }
    }

    internal PipeRect pipeRect = new PipeRect();

    /// <summary>
    /// All four extremes start at the first pipe's first pack, then the walk along NextPack
    /// replaces them. Packs at (0,0), (2,3) and (-1,-2) give top (2,3), right (2,3), bottom (-1,-2)
    /// and left (-1,-2). Comparisons are strict, so on a tie the earlier pack is kept. The walk
    /// starts after the starter pack, so the starter is not considered.
    /// </summary>
    private void Catch_Domino_Top_Bottom()
    {
        DominoPack _domi = GetFirstDominoPackInFirstPipe();
        pipeRect.topDomino = _domi;
        pipeRect.bottomDomino = _domi;
        pipeRect.leftDomino = _domi;
        pipeRect.rightDomino = _domi;
        while (_domi.NextPack != null)
        {
            _domi = _domi.NextPack;
            var _posi = _domi.transform.position;
            if (_posi.y > pipeRect.topDomino.y)
            {
                pipeRect.topDomino = _domi;
            }
            if (_posi.y < pipeRect.bottomDomino.y)
            {
                pipeRect.bottomDomino = _domi;
            }
            if (_posi.x < pipeRect.leftDomino.x)
            {
                pipeRect.leftDomino = _domi;
            }
            if (_posi.x > pipeRect.rightDomino.x)
            {
                pipeRect.rightDomino = _domi;
            }
        }
    }

    internal void SetScale(float scale)
    {
        this.transform.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// Two passes: the starter pack and every pipe initialise their packs before any domino object
    /// is initialised.
    /// </summary>
    private void InitlizeChild()
    {
        this.firstDominoPack.Initlize(this.onwer);

        foreach (var dpipe in mAllDominoPipe)
        {
            dpipe.Initlize(this.onwer);
        }

        this.firstDominoPack.dominoObject.Initlize(this.onwer);

        foreach (var dpipe in mAllDominoPipe)
        {
            dpipe.Initlize_DominoObject();
        }
    }

    //DOMINO PIPE~~~~~~~~~~~~~~~~~~~~~
    public int pipeCount
    {
        get
        {
            return this.mAllDominoPipe.Count;
        }
    }

    public List<DominoPipe> mAllDominoPipe = new List<DominoPipe>();

    public List<DominoPipe> allDominoPipe
    {
        get
        {
            return mAllDominoPipe;
        }
    }

    /// <summary>
    /// Rebuilds the list in hierarchy order from the child DominoPipe components and renumbers
    /// their names, so the third one found becomes DominoPipe003.
    /// </summary>
    private void FindPipeInChild()
    {
        mAllDominoPipe = new List<DominoPipe>();
        var li = this.transform.GetComponentsInChildren<DominoPipe>();
        for (int i = 0; i < li.Length; i++)
        {
            var pipe = li[i];
            pipe.name = "DominoPipe" + (i + 1).ToString("000");
            mAllDominoPipe.Add(pipe);
        }
    }

    //DOMINO PACK~~~~~~~~~~~~~~~~~
    /// <summary>
    /// 多米諾之間的距離
    /// </summary>
    public float mDominoMakeDist = 1.0f;
    /// <summary>
    /// Values of 0.5 or less are ignored; 0.5 keeps the old spacing. An accepted value re-places
    /// the packs of every pipe.
    /// </summary>
    public float dominoMakeDist
    {
        get
        {
            return mDominoMakeDist;
        }
        set
        {
            if(value <= 0.5f)
            {
                return;
            }
            mDominoMakeDist = value;
            PlaceDominoPack();
        }
    }

    /// <summary>
    /// 生成第幾種骨牌
    /// </summary>
    public int mMakeDominoNumber = 1;
    /// <summary>
    /// Setting a new type re-places the packs of every pipe.
    /// </summary>
    public int makeDominoNumber
    {
        get
        {
            return mMakeDominoNumber;
        }
        set
        {
            mMakeDominoNumber = value;
            PlaceDominoPack();
        }
    }

    /// <summary>
    /// The prefab is loaded on first use and cached in a static field that every root shares.
    /// </summary>
    private static GameObject dominoSet = null;
    private static void LoadDominoSet()
    {
        if (dominoSet == null)
        {
            dominoSet = Resources.Load<GameObject>("Domino/DominoPack");
        }
    }

    /// <summary>
    /// 起始骨牌
    /// </summary>
    public DominoPack mFirstDominoPack = null;


    /// <summary>
    /// 起始骨牌
    /// </summary>
    public DominoPack firstDominoPack
    {
        set
        {
            mFirstDominoPack = value;
        }
        get
        {
            return mFirstDominoPack;
        }
    }

    //DOMINO PACK END ~~~~~~~~~~~~~~~~~

    public void SetFirstDominoPackInFirstPipeToStarter()
    {
        firstDominoPack = GetFirstDominoPackInFirstPipe();
    }

    /// <summary>
    /// Instantiates the cached pack prefab under parent and sets it to a stick with the given id on
    /// normal land before AttachObject is called.
    /// </summary>
    public static GameObject MakeDominoPack(Transform parent, int stickId)
    {
        LoadDominoSet();

        var go = GameObject.Instantiate(dominoSet, parent);
        var _pack = go.GetComponent<DominoPack>();
        _pack.setting_domino_type = DominoType.Stick;
        _pack.setting_domino_stick_number = stickId;
        _pack.setting_land_type = LandType.Normal;
        _pack.AttachObject();
        return go;
    }

    /// <summary>
    /// Creates the starter pack under this root, turns it into a toy and links it in front of the
    /// first pipe's first pack in both directions. This needs a pipe with at least one pack, or the
    /// PreviousPack assignment has no target.
    /// </summary>
    public void MakeToyForStarter()
    {
        var go = MakeDominoPack(this.transform,makeDominoNumber);
        go.name = "starter_pack";
        this.firstDominoPack = go.GetComponent<DominoPack>();
        firstDominoPack.Setting_Toy(makeDominoNumber, 1);
        firstDominoPack.AttachObject();
        firstDominoPack.NextPack = GetFirstDominoPackInFirstPipe();
        firstDominoPack.NextPack.PreviousPack = firstDominoPack;
        firstDominoPack.dominoToy_unsafe.InitlizeRotation();
    }

    /// <summary>
    /// 第一個管 的 第一個骨牌
    /// </summary>
    /// <returns></returns>
    public DominoPack GetFirstDominoPackInFirstPipe()
    {
        // Returns null when there are no pipes.
        if(mAllDominoPipe.Count == 0)
        {
            return null;
        }
        return mAllDominoPipe[0].GetFirstDominoPack();
    }

    private void PlaceDominoPack()
    {
        foreach (var pipe in mAllDominoPipe)
        {
            pipe.PlaceDominoPack(makeDominoNumber);
        }
    }

    /// <summary>
    /// 最後一個骨牌（最後一個水管的最後一格骨牌）
    /// </summary>
    /// <returns></returns>
    private DominoPack GetLastPackInLastPipe()
    {
        if (mAllDominoPipe.Count == 0)
        {
            return null;
        }
        // With three pipes this picks index 2.
        var lastIndex = mAllDominoPipe.Count - 1;
        return mAllDominoPipe[lastIndex].GetLastDominoPack();
    }

    //新增骨牌管
    public DominoPipe AddNewPipe(Vector3 pos)
    {
        // The name uses the count before the new pipe is added, so with two pipes the new one is
        // DominoPipe003. This matches FindPipeInChild numbering.
        GameObject nextPipeGo = new GameObject("DominoPipe" + (mAllDominoPipe.Count + 1).ToString("000"));
        nextPipeGo.transform.SetParent(this.transform);
        nextPipeGo.transform.position = pos;

        var lastPack = GetLastPackInLastPipe();

        nextPipeGo.AddComponent<BezierSpline>();
        var pipe = nextPipeGo.AddComponent<DominoPipe>();
        pipe.InitlizeByEditor();

        // Appended last, so ConnetLastPipe links it after the pipe before it.
        mAllDominoPipe.Add(pipe);

        return pipe;
    }

    /// <summary>
    /// Does nothing without a starter pack; otherwise it relinks the starter and the first pipe's
    /// first pack in both directions.
    /// </summary>
    public void ConnectFirstPackWithFirstPipe()
    {
        if(firstDominoPack == null)
        {
            return;
        }

        var nextPack = GetFirstDominoPackInFirstPipe();
        this.firstDominoPack.NextPack = nextPack;
        nextPack.PreviousPack = this.firstDominoPack;
    }

  
    /// <summary>
    /// Needs at least two pipes. It links the last pack of the second-to-last pipe to the first
    /// pack of the last pipe, so with three pipes index 1 feeds index 2.
    /// </summary>
    public void ConnetLastPipe()
    {
        if(mAllDominoPipe.Count <= 1)
        {
            return;
        }
        var lastPipe = mAllDominoPipe[mAllDominoPipe.Count - 2];
        var nextPipe = mAllDominoPipe[mAllDominoPipe.Count - 1];


        var lastPack = lastPipe.GetLastDominoPack();
        var nextPack = nextPipe.GetFirstDominoPack();
        lastPack.NextPack = nextPack;
        nextPack.PreviousPack = lastPack;
    }

    public DominoPipe GetLastPipe()
    {
        if(mAllDominoPipe.Count == 0)
        {
            return null;
        }
        return mAllDominoPipe[mAllDominoPipe.Count - 1];
    }


    /// <summary>
    /// Rebuilds and renumbers the list from the pipes still in the hierarchy.
    /// </summary>
    public void CleanDeletedPipe()
    {
        mAllDominoPipe = new List<DominoPipe>();
        FindPipeInChild();
    }

    //delete=============
    private int FindIndex(DominoPipe pipe)
    {
        for (int i = 0; i < mAllDominoPipe.Count; i++)
        {
            if(mAllDominoPipe[i] == pipe)
            {
                return i;
            }
        }
        return -1;
    } 

    /// <summary>
    /// A pipe not in the list is ignored. DestroyImmediate removes it at once, so the following
    /// scan no longer finds it.
    /// </summary>
    public void DeletePipe(DominoPipe pipe)
    {
       int i = FindIndex(pipe);
        if(i != -1)
        {
            GameObject.DestroyImmediate(  mAllDominoPipe[i].gameObject);
            FindPipeInChild();
        }
    }

    /// <summary>
    /// The do-while counts the first pack without a null check, so at least one pipe with a pack is
    /// required. A chain of 3 packs gives 3.
    /// </summary>
    private int CountChild()
    {
        int firstIndex = 0;
        var pack = GetFirstDominoPackInFirstPipe();
        do
        {
            firstIndex++;
            pack = pack.NextPack;

        } while (pack != null);
        return firstIndex;
    }

    private void OnDrawGizmos()
    {
        if(firstDominoPack == null)
        {
            return;
        }
        // The start icon is drawn one unit to the left of the starter pack.
        var po = firstDominoPack.transform.position;
        Gizmos.DrawIcon(po + new Vector3(-1, 0, 0), "gizmo_start.png");

    }

    /// <summary>
    /// Searches pipes and then packs in list order. It returns the first domino object whose type
    /// is Stick, or null if there is none.
    /// </summary>
    public DominoStick FirstDominoStick()
    {
        for (int i = 0; i < this.mAllDominoPipe.Count; i++)
        {
            var packs = mAllDominoPipe[i].DominoPackAll;
            for (int j = 0; j < packs.Count; j++)
            {
                if (packs[j].dominoObject.dominoType == DominoType.Stick)
                {
                    return packs[j].dominoObject as DominoStick;
                }
            }
        }
        return null;
    }
}
