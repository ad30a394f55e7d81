/*
 * Keeps a stack of reusable objects built by a caller-supplied factory. Init stores the factory
 * and batch sizes and prebuilds the first batch. Pop hands out items and builds another batch
 * whenever the stack is empty, and Push returns items for reuse. Init must run before Pop, since
 * the factory is only set there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PObjPool<T> where T : class
{
    Func<T> mOnCreateItem;

    Stack<T> mStackPool = new Stack<T>();
    int mBaseMakeCnt = 5;
    int mIncreaseMakeCnt = 5;

    public void Init(Func<T> onCreate,  int _baseCnt, int _increaseCnt)
    {
        mOnCreateItem = onCreate;
        mBaseMakeCnt = _baseCnt;
        mIncreaseMakeCnt = _increaseCnt;

        MakeItem(mBaseMakeCnt);
    }

    public void Push(T _t)
    {
        mStackPool.Push(_t);
    }

    public T Pop()
    {
        if (mStackPool.Count == 0)
            MakeItem(mIncreaseMakeCnt);

        T t = default(T);

        // Null entries pushed back into the stack are discarded here rather than handed out.
        do
        {
            t = mStackPool.Pop();
        } while (t == null);

        return t;
    }

    void MakeItem(int count)
    {
        for (int i = 0; i < count; i++)
        {
            var _single = mOnCreateItem();
            mStackPool.Push(_single);
        }
    }

    public void Clean(Action<T> killAction)
    {
        mStackPool = new Stack<T>();
    }
}
