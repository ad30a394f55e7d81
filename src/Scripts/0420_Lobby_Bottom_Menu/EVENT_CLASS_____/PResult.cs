/*
 * Carries the outcome of an asynchronous operation to a callback. The SetSuccess overloads mark
 * success and set result and message, optionally adding a code or extraData, while the SetFail
 * overloads record a failure type and message. Toss hands the result to the callback only when one
 * is given.
 */
using UnityEngine;
using System;

/// 사용방법.
/// 
/// void onDone(PResult _r)
/// {
///      if( _r.isSuccess ){
///          성공처리
///      }else{
///          실패처리.
///      }
/// }

// 성공이 나면 isSuccess = true, 실패면 isSuccess = false

public class PResult{
    /// <summary>
    /// This is the flag callers branch on, and every SetSuccess and SetFail overload keeps it in
    /// step with result.
    /// </summary>
    public bool isSuccess;

    public ResultType result;
    public int code;        
    public string message;          

    public object  extraData;       

    public  void SetSuccess(){
        this.isSuccess = true;     
        this.result = ResultType.Success;
        this.message = "success";       
    }

    public void SetSuccess(object extraData){
        SetSuccess();
        this.extraData = extraData;
    }

    public void SetSuccess(int _code, object _extraData){
        SetSuccess();
        this.code = _code;
        this.extraData = _extraData;
    }

    /// <summary>
    /// Calls the base overload first, so the given message replaces "success".
    /// </summary>
    public void SetSuccess(string message)
    {
        SetSuccess();
        this.message = message;
    }

    /// <summary>
    /// Resets code to 0 so a code from an earlier use does not carry into this failure.
    /// </summary>
    public void SetFail(ResultType type, string message)
    {
        this.isSuccess = false;
        this.result = type;
        this.code = 0;
        this.message = message;
    }

    public void SetFail(ResultType _type, int _code, string _message)
    {
        this.isSuccess = false;
        this.result = _type;
        this.code = _code;
        this.message = _message;
    }

    internal static void Toss(Action<PResult> _on, PResult _r)
    {
        if (_on != null)
        {
            _on(_r);
        }
    }


}
