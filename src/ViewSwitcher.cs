/*
 * Singleton that decides which views are visible. On Start it collects every non-independent View
 * found in the scene, shows those marked showAtStart and hides the rest. ShowView hides each
 * collected view that is neither the target nor one of its subviews, then activates and shows the
 * target and pushes it onto a history stack. PreviousView and GetLastView read that stack, and a
 * null target hides every collected view. A Watchtower panel lists the history.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class ViewSwitcher : Singleton<ViewSwitcher> 
{
    public List<View> views = new List<View>();
    Stack<View> viewHistory = new Stack<View>();
    
    void Awake()
    {
        
    }

    void Start()
    {
        // FindObjectsOfType returns only active objects, so views whose objects are already
        // inactive at Start are neither collected nor hidden here.
        foreach (var view in FindObjectsOfType(typeof(View)) as View[])
        {
            if (!view.independent)
            {
                views.Add(view);
            }
                
            if (view.showAtStart)
            {
                ShowView(view);
            }
            else
            {
                // HideNow runs before any deactivation, while the object is still active.
                view.HideNow();
                if (view.inactiveWhenHidden)
                {
                    foreach (var mb in view.gameObject.GetComponents<MonoBehaviour>())
                    {
                        // Reading the static Instance property on the view's scripts, inherited
                        // from Singleton, before deactivating, so that singletons find this object
                        // while it is still active.
                        PropertyInfo getInstanceProperty = mb.GetType().GetProperty("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);

                        if (getInstanceProperty != null)
                        {
                            getInstanceProperty.GetGetMethod().Invoke(null, null);
                        }
                    }

                    view.gameObject.SetActive(false);
                }
            }

            if (view.showAtStart)
            {
                Debug.Log("[ViewSwitcher] Visible at start:\n\t" + view.name, view.gameObject);
            }
        }

        
        // Registers the panel function that Watchtower calls to draw the view history.
        Watchtower.AddModule(WatchtowerFunction);
    }

    public static void ShowView(View view)
    {
        // Even a null target is pushed, so after HideViews the last view in the history is null.
        Instance.viewHistory.Push(view);
        
        // An independent target is shown without hiding any other view.
        if (!view || !view.independent)
        {
            foreach (View otherView in Instance.views)
            {
                // The target itself passes this check, because IsSubview is true for the view
                // itself.
                if (otherView.IsSubview(view))
                {
                    continue;
                }

                otherView.SetVisible(false);
            }
        }
        if (view)
        {
            // Reactivates the object first, since inactiveWhenHidden may have turned it off when
            // it was last hidden.
            view.gameObject.SetActive(true);
            view.SetVisible(true);
        }
    }
    public static void ShowView(MonoBehaviour mb)
    {
        ShowView(mb.GetComponent<View>());
    }
    public static void ShowView<T>()
    {
        var type = typeof(T);
        var getInstanceProperty = type.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
        // T must expose a static Instance property whose object carries a View component on the
        // same GameObject.
        ShowView(getInstanceProperty.GetGetMethod().Invoke(null, null) as MonoBehaviour);
    }

    internal static void HideViews()
    {
        ShowView((View)null);
    }

    internal static void PreviousView()
    {
        // Needs two entries: the current view is discarded, and the one below it is popped and
        // pushed again by ShowView. History A, B, C becomes A, B with B shown.
        if (Instance.viewHistory.Count < 2) return;
        
        Instance.viewHistory.Pop();
        
        ShowView(Instance.viewHistory.Pop());
    }

    public View GetLastView()
    {
        return viewHistory.Count > 0 ? viewHistory.Peek() : null;
    }

    void WatchtowerFunction()
    {
        Watchtower.Header("View Switcher");
        // A Stack enumerates from newest to oldest, and null entries left by HideViews are
        // skipped.
        foreach (View view in viewHistory)
        {
            if (view)
            GUILayout.Label(view.name);
        }
    }
}
