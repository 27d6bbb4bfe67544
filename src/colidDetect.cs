/*
 * Shows or hides the child mesh from two flags. isRendered is set by showCross and hideCross, and
 * isShow is cleared while a collider named Line or Line(Clone) overlaps. The trigger callbacks and
 * show set the renderer directly, and OnTriggerExit enables it without checking isRendered.
 */
using System;
using UnityEngine;

public class colidDetect : MonoBehaviour
{
    private MeshRenderer mrenderer;
    public bool isRendered;
    public bool isShow=true;

	// Use this for initialization
	void Start ()
	{
	    mrenderer = GetComponentInChildren<MeshRenderer>(); 
	}

    /// <summary>
    /// The mesh comes back only if showCross, not hideCross, was the last of the two to be called.
    /// </summary>
    void show()
    {
        isShow = true;
        if (isRendered)
        {
            mrenderer.enabled = true;
        }
        
    }

    void showCross()
    {
        isRendered = true;
        // The cross is marked for display but stays hidden while a line still overlaps it.
        if (!isShow)
        {
            mrenderer.enabled = false;
        }
        else
        {
            mrenderer.enabled = true;
        }
    }

    void hideCross()
    {
        isRendered = false;
        mrenderer.enabled = false;
    }

    void OnTriggerEnter(Collider colide)
    {
        Debug.Log(colide.name);
        // Both a placed Line and its Instantiate copies, whose names end in (Clone), match.
        if (String.Compare(colide.name, "Line") == 0||String.Compare(colide.name,"Line(Clone)")==0)
        {
            mrenderer.enabled = false;
            isShow = false;
        }
    }

    void OnTriggerExit(Collider colide)
    {
        
            isShow = true;
            mrenderer.enabled = true;

    }

    /// <summary>
    /// Stay keeps the mesh hidden every physics step while a line overlaps. Another collider shows
    /// it only where show and showCross would.
    /// </summary>
    void OnTriggerStay(Collider colide)
    {
        if (String.Compare(colide.name, "Line") == 0 || String.Compare(colide.name, "Line(Clone)") == 0)
        {
            isShow = false;
            mrenderer.enabled = false;
        }
        else if (isShow && isRendered)
        {
            mrenderer.enabled = true;
        }
    }
}
