using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base component for a view that is shown and hidden in two stages. SetVisible first raises the
/// enter or exit notification through C# events, virtual overrides and SendMessage. It then
/// schedules the matching done notification after duration seconds with Invoke and cancels the
/// opposite pending one. Subviews form a tree that IsSubview searches; ViewSwitcher uses it so that
/// showing a view does not hide its subviews.
/// </summary>
public class View : MonoBehaviour
{
    public bool isVisible      = false;
    public bool showAtStart    = false;
    public bool inactiveWhenHidden = false;
    public bool independent = false;
    
    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without a null check when
    /// nobody has subscribed.
    /// </summary>
    public event         System.Action   EnterEvent      = () => {};
    public event         System.Action   ExitEvent       = () => {};
    public event         System.Action   EnterDoneEvent  = () => {};
    public event         System.Action   ExitDoneEvent   = () => {};
    
    public float duration = 0.3f;

    public List<View> subviews = new List<View>();

    public virtual void OnEnter(bool instant = false){}
    public virtual void OnExit(bool instant = false){}
    public virtual void OnEnterDone(bool instant = false){}
    public virtual void OnExitDone(bool instant = false){}

    public void SetVisible(bool visible, bool instant = false)
    {
        // Passing instant replays the transition even when the state already matches.
        if (isVisible == visible && !instant)
            return; // No need to change the current state. 


        isVisible = visible;

        if (visible)
        {
            EnterEvent();
            OnEnter(instant);
            SendMessage("OnViewEnter", SendMessageOptions.DontRequireReceiver);

            // Cancelling the opposite done call means a show followed by a hide within duration
            // raises only the exit done, never a stale enter done.
            Invoke(Utils.ActionName(ViewEnterDoneInvocation), duration);
            CancelInvoke(Utils.ActionName(ViewExitDoneInvocation));
        }
        else
        {
            ExitEvent();
            OnExit(instant);
            SendMessage("OnViewExit", SendMessageOptions.DontRequireReceiver);

            Invoke(Utils.ActionName(ViewExitDoneInvocation), duration);
            CancelInvoke(Utils.ActionName(ViewEnterDoneInvocation));
        }
    }
    void ViewEnterDoneInvocation()
    {
        EnterDoneEvent();
        // The done overrides always receive the default instant of false, whatever SetVisible was
        // given.
        OnEnterDone();
        SendMessage("OnViewEnterDone", SendMessageOptions.DontRequireReceiver);
    }
    void ViewExitDoneInvocation()
    {
        ExitDoneEvent();
        OnExitDone();
        SendMessage("OnViewExitDone", SendMessageOptions.DontRequireReceiver);

        // Deactivation waits until the exit has finished, so the exit transition has its full
        // duration to run first.
        if (inactiveWhenHidden)
            gameObject.SetActive(false);

    }

    public bool IsSubview(View view)
    {
        // A view counts as its own subview, and the search goes depth-first through every nested
        // subview list.
        if (this == view) return true;

        foreach (View subview in subviews)
        {
            if (subview.IsSubview(view))
                return true;
        }
        return false;
    }

    public virtual void HideNow(){}
}
