/*
 * Turns string events from the native ad side into optional C# callbacks, one Action property per
 * outcome. Close and Error callbacks stay assigned and can fire again. Finished, Sucess and Failed
 * are set to null after they run, so each fires at most once per assignment.
 */
using System;
using BelteLio.Ads;

public class BaseListener : IListener
{
    public Action CloseCallBack { get; set; }
    public Action ErrorCallBack { get; set; }
    public Action FinishedCallBack { get; set; }
    public Action SucessCallBack { get; set; }
    public Action FailedCallBack { get; set; }

    /// <summary>
    /// Event names other than Close, Error, Finished and Reward are ignored. For Reward, only the
    /// exact string "true" counts as success; "false", null or any other value runs FailedCallBack
    /// instead.
    /// </summary>
    public virtual void onEvent(string adtype, string eventName, string paramString)
    {
        if (eventName == "Close")
        {
            if (CloseCallBack != null)
            {
                CloseCallBack();
            }
        }
        else if (eventName == "Error")
        {
            if (ErrorCallBack != null)
            {
                ErrorCallBack();
            }
        }
        else if (eventName == "Finished")
        {
            if (FinishedCallBack != null)
            {
                FinishedCallBack();
                FinishedCallBack = null;
            }
        }
        else if (eventName == "Reward")
        {
            if (paramString == "true")
            {
                if (SucessCallBack != null)
                {
                    SucessCallBack();
                    SucessCallBack = null;
                }
            }
            else
            {
                if (FailedCallBack != null)
                {
                    FailedCallBack();
                    FailedCallBack = null;
                }
            }
        }
    }
}
