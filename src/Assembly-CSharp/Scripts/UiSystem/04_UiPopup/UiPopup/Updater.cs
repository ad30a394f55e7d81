/*
 * Runs queued callbacks once their real-time deadlines pass, using two alternating slots and
 * staying enabled only while a callback is pending. When a slot fires, m_slot moves to the other
 * slot before the callback is invoked, so a Next made from inside that callback lands in the free
 * slot. Chained steps therefore ping-pong between the slots. Clear resets both slots and disables
 * the component.
 */
using System;
using UnityEngine;

public class Updater : MonoBehaviour
{
    /// <summary>
    /// The slot that Next writes to and that Update checks; it is either 1 or 2.
    /// </summary>
    private int m_slot = 1;
    private System.Action m_func2;
    private System.Action m_func1;
    private float m_time1;
    private float m_time2;
    private bool m_book1;
    private bool m_book2;

    public static Updater Get(string _name, Transform _parent)
    {
        GameObject gameObject = new GameObject(_name);
        gameObject.transform.SetParent(_parent);
        return gameObject.AddComponent<Updater>();
    }

    public void Awake()
    {
        this.Clear();
    }
    public void Clear()
    {
        this.m_func1 = null;
        this.m_func2 = null;
        this.m_time1 = 0f;
        this.m_time2 = 0f;
        this.m_book1 = false;
        this.m_book2 = false;
        this.enabled = false;
        this.m_slot = 1;
    }
    public void Next(Action _func)
    {
        // A second Next before slot 1 fires overwrites the pending callback instead of queueing
        // it.
        if (this.m_slot == 1)
        {
            this.m_func1 = _func;
            this.m_time1 = 0f;
            this.m_book1 = true;
            this.enabled = true;
            return;
        }
        this.m_func2 = _func;
        this.m_time2 = 0f;
        this.m_book2 = true;
        this.enabled = true;
    }
    public void Next(Action _func, float _time)
    {
        if (this.m_slot == 1)
        {
            this.m_func1 = _func;
            // The deadline is absolute real time: a delay of 0.3 requested at realtime 12.0 fires
            // on the first Update at or after 12.3, regardless of timeScale.
            this.m_time1 = _time + Time.realtimeSinceStartup;
            this.m_book1 = true;
            this.enabled = true;
            return;
        }
        this.m_func2 = _func;
        this.m_time2 = _time + Time.realtimeSinceStartup;
        this.m_book2 = true;
        this.enabled = true;
    }
    private void Update()
    {
        if (this.m_slot == 1)
        {
            if (this.m_book1 && Time.realtimeSinceStartup >= this.m_time1)
            {
                this.m_book1 = false;
                // Switching slots before the call lets the callback schedule its successor without
                // overwriting itself.
                this.m_slot = 2;
                this.m_func1();
            }
        }
        else if (this.m_book2 && Time.realtimeSinceStartup >= this.m_time2)
        {
            this.m_book2 = false;
            this.m_slot = 1;
            this.m_func2();
        }
        // Disables itself once nothing is booked, so Update stops running until the next Next
        // call.
        if (!this.m_book1 && !this.m_book2)
        {
            this.enabled = false;
        }
    }
}
