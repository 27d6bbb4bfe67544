/*
 * Slides the BlockList panel sideways with mouse drags. Update polls the button each frame and
 * turns a long enough horizontal drag into a show or hide request. It then moves the panel a fixed
 * distance per frame toward its open or closed spot until the panel arrives.
 */
using TouchScript.Gestures;
using UnityEngine;

public class showBlockPanel : MonoBehaviour
{
    public GameObject BlockList;
    public GameObject Break;

    private Vector3 destination;
    private Vector3 start;

    private bool isShowing = false;
    private bool isHiding = false;

    private Vector3 startMoving;
    private bool isMoving = false;

    private float speed = 600f;

    private float minimumOfMovement = 100;

    void Start()
    {
        start = BlockList.transform.position;
        destination = BlockList.transform.position;
        // The open spot lies to the right by the panel's width scaled by Screen.width/800, less 15
        // pixels. For example, width 200 on a 1600-pixel screen moves it 385 pixels.
        destination.x += BlockList.GetComponent<RectTransform>().sizeDelta.x * Screen.width / 800 - 15;
    }

    void Update()
    {
        if (isShowing)
        {
            // Moves at 600 units per second. MoveTowards lands exactly on destination, so the
            // equality check below ends the slide.
            BlockList.transform.position = Vector3.MoveTowards(BlockList.transform.position, destination, speed * Time.deltaTime);
            if (BlockList.transform.position == destination)
            {
                isShowing = false;
            }
            // If Break has come past x = -10, the panel is pushed further right by the absolute
            // value of Break's x, and the slide stops.
            if (Break.transform.position.x > -10)
            {
                BlockList.transform.position = new Vector3(BlockList.transform.position.x + Mathf.Abs(Break.transform.position.x), BlockList.transform.position.y, BlockList.transform.position.z);
                Debug.Log(Break.transform.position.x);
                isShowing = false;
            }
        }
        else if (isHiding)
        {
            BlockList.transform.position = Vector3.MoveTowards(BlockList.transform.position, start, speed * Time.deltaTime);
            if (BlockList.transform.position == start)
            {
                isHiding = false;
            }
        }
        if (Input.GetMouseButton(0))
        {
            if (!isMoving)
            {
                isMoving = true;
                startMoving = Input.mousePosition;
            }
            // A horizontal drag of more than 100 pixels from where the press began opens the
            // panel, unless Break already stands past x = -10, where the slide ended. A drag of
            // the same size the other way closes it. The last direction reached wins while the
            // button is held.
            if (Input.mousePosition.x > startMoving.x + minimumOfMovement && Break.transform.position.x <= -10)
            {
                isShowing = true;
                isHiding = false;
            }
            else if (Input.mousePosition.x < startMoving.x - minimumOfMovement)
            {
                isShowing = false;
                isHiding = true;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isMoving = false;
        }
    }
}
