/*
 * While enabled, turns a short tap into a line request: it remembers the press, and a release near
 * it raycasts against layerMask. A hit on anything not named Button sends the hit's x and z to
 * doLine on the Lines object.
 */
using UnityEngine;

public class clickHandler : MonoBehaviour
{
    public LayerMask layerMask;

    private Vector3 position;
    private bool isAble;
    private GameObject line;

    // Use this for initialization
    void Start () {
        line = GameObject.Find("Lines");
    }

    // Update is called once per frame
    void Update()
    {
        if (isAble)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (Input.mousePosition.y > 70f)
                {
                    // A press at or below 70 pixels leaves the earlier position, so a release can
                    // still match an older press.
                    position = Input.mousePosition;
                }
            }
            else
                if (Input.GetMouseButtonUp(0))
                {
                    // A release counts as a tap only within 10 pixels of the press on both axes.
                    // For example, a press at (200,300) and a release at (208,295) pass, but a
                    // release at (215,300) does not.
                    if (position.x > Input.mousePosition.x - 10 && position.x < Input.mousePosition.x + 10)
                    {
                        if (position.y > Input.mousePosition.y - 10 && position.y < Input.mousePosition.y + 10)
                        {
                            if (Input.mousePosition.y > 100f)
                            {
                                RaycastHit hitObject = new RaycastHit();
                                
                                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                                if (Physics.Raycast(ray, out hitObject, float.PositiveInfinity, layerMask))
                                {
                                    if (hitObject.transform.name.CompareTo("Button") != 0)
                                    {
                                        line.SendMessage("doLine", new Vector2(hitObject.point.x, hitObject.point.z));
                                    }
                                    Debug.Log(hitObject.transform.name);
                                }
                            }
                        }
                    }
                }

        }
    }

    /// <summary>
    /// Flips isAble, which starts false, so taps are ignored until the first doLine message.
    /// </summary>
    void doLine()
    {
        if (!isAble)
        {
            isAble = true;
        }
        else
        {
            isAble = false;
        }
    }

    
}
