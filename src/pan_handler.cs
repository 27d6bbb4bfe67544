/*
 * Builds a flat grid of copies of block and lets a one-finger pan grow or shrink it by one whole
 * column or row at a time. crossArray holds the grid around the fixed center cell [45,45], and
 * data counts the columns or rows on each side of it, so every add and remove method reads and
 * updates both together. Start must run before any pan, since it sets blockMesh, scaleParent and
 * the center cell that the add methods measure from.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TouchScript.Gestures;
using TouchScript.Utils;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class pan_handler : MonoBehaviour {

    public GameObject block;
    public GameObject parent;
    public GameObject scaleParent;


    private PanGesture gesture;
    private Mesh blockMesh;
    private float size;
    /// <summary>
    /// Column index runs left to right from 45-data.left to 45+data.right, and row index runs top
    /// to bottom from 45-data.top to 45+data.down. With 100 slots a side, left and top fit up to 45
    /// and right and down up to 54.
    /// </summary>
    public GameObject[,] crossArray = new GameObject[100, 100];
    private Vector3 start;
    /// <summary>
    /// Set at each pan start and cleared after the first step, so one pan changes the grid at most
    /// once however far it goes.
    /// </summary>
    private bool once = false;    
    private bool isAdding = true;
    public Data data = new Data();

    /// <summary>
    /// Minimum pan distance in screen pixels along x or y before a step happens.
    /// </summary>
    private int slideSize = 25;

    void Start()
    {
        // When a load object exists with isSave set, SendMessage calls the load method of this
        // GameObject's components with the save's name.
        if (GameObject.Find("load") != null && GameObject.Find("load").GetComponent<load>().isSave)
        {
            scaleParent = GameObject.Find("cross");
            blockMesh = block.GetComponentInChildren<MeshFilter>().mesh;
            SendMessage("load", GameObject.Find("load").GetComponent<load>().nameOfSave);
            size = (blockMesh.bounds.size.x * scaleParent.transform.localScale.x);
            // The object in the center cell is destroyed and the cell points at block again, so
            // later steps read their rotation from block.
            Destroy(crossArray[45, 45]);
            crossArray[45, 45] = block;
        }
        else
        {
            scaleParent = GameObject.Find("cross");
            blockMesh = block.GetComponentInChildren<MeshFilter>().mesh;
            size = (blockMesh.bounds.size.x * scaleParent.transform.localScale.x);
            // The template block itself stands as the center cell, and its current y angle sets
            // the direction of every later step.
            crossArray[45, 45] = block;
        }
    }

    void OnEnable()
    {
        gameObject.GetComponent<PanGesture>().PanStarted += panStartedHandler;
        gameObject.GetComponent<PanGesture>().Panned += pannedHandler;

    }

    void OnDisable()
    {
        gameObject.GetComponent<PanGesture>().PanStarted -= panStartedHandler;
        gameObject.GetComponent<PanGesture>().Panned -= pannedHandler;
    }

    private void panStartedHandler(object sender, EventArgs e)
    {
        gesture = sender as PanGesture;
        start = gesture.ScreenPosition;
        once = true;
    }

    private void pannedHandler(object sender, EventArgs e)
    {
        gesture = sender as PanGesture;
        // One block's width in world units is the mesh's local bounds width times the cross
        // object's x scale. It is read again on every pan update, so a rescaled cross gives the
        // new spacing.
        size = (blockMesh.bounds.size.x * scaleParent.transform.localScale.x);
        scaleParent = GameObject.Find("cross");
        // Directions are tried right, left, up, then down, and the first whose offset from the pan
        // start passes slideSize acts. Example: start x=100 and now x=130 give 30 > 25, so a right
        // step. In remove mode a swipe takes away the opposite edge, so a right swipe drops the
        // left column and an up swipe drops the bottom row.
        if (once)
        {
            if (gesture.ScreenPosition.x - start.x > slideSize)
            {
                if (isAdding)
                {
                    getOneRight();
                }
                else
                {
                    delOneLeft();
                }
                once = false;
            }
        }
        if (once)
        {
            if (gesture.ScreenPosition.x - start.x < -slideSize)
            {
                if (isAdding)
                {
                    getOneLeft();
                }
                else
                {
                    delOneRight();
                }
                once = false;
            }
        }
        if (once)
        {
            if (gesture.ScreenPosition.y - start.y > slideSize)
            {
                if (isAdding)
                {
                    getOneTop();
                }
                else
                {
                    delOneDown();
                }
                once = false;
            }
        }
        if (once)
        {
            if (gesture.ScreenPosition.y - start.y < -slideSize)
            {
                if (isAdding)
                {
                    getOneDown();
                }
                else
                {
                    delOneTop();
                }
                once = false;
            }
        }
    }


    /// <summary>
    /// data.right rises first, so the new column index is ready. Each of the top+down+1 rows then
    /// gets a clone one size along the center's rotated right axis (cos θ, 0, −sin θ) from its left
    /// neighbour. Example: θ=90 and size=2 put each new block 2 units toward −z.
    /// </summary>
    private void getOneRight()
    {
        Vector3 vector = crossArray[45, 45].transform.eulerAngles;
        float anglesin = Mathf.Sin(vector.y * Mathf.Deg2Rad);
        float anglecos = Mathf.Cos(vector.y * Mathf.Deg2Rad);
        data.right++;
        for (int i = 0; i < data.top + data.down + 1; i++)
        {
            crossArray[45 + data.right, 45 - data.top + i] = Instantiate(block, new Vector3(crossArray[45 + data.right - 1, 45 - data.top + i].transform.position.x + size * anglecos, crossArray[45 + data.right - 1, 45 - data.top + i].transform.position.y, crossArray[45 + data.right - 1, 45 - data.top + i].transform.position.z - size * anglesin), Quaternion.identity);
            // Clones start at identity rotation and then take the center's euler angles, so they
            // face the same way.
            crossArray[45 + data.right, 45 - data.top + i].transform.Rotate(vector);

            crossArray[45 + data.right, 45 - data.top + i].transform.localScale = scaleParent.transform.localScale;
            crossArray[45 + data.right, 45 - data.top + i].transform.parent = parent.transform;
        }
    }

    /// <summary>
    /// Removes the rightmost column only while data.right is above zero, so the center column
    /// stays. The other delete methods guard their own edge the same way.
    /// </summary>
    private void delOneRight()
    {
        if (data.right > 0)
        {
            for (int i = 0; i < data.top + data.down + 1; i++)
            {
                Destroy(crossArray[45 + data.right, 45 - data.top + i]);
            }
            data.right--;
        }

    }

    /// <summary>
    /// Each clone sits one size along the negative right axis (−cos θ, 0, sin θ) from its right
    /// neighbour.
    /// </summary>
    private void getOneLeft()
    {
        Vector3 vector = crossArray[45, 45].transform.eulerAngles;
        float anglesin = Mathf.Sin(vector.y * Mathf.Deg2Rad);
        float anglecos = Mathf.Cos(vector.y * Mathf.Deg2Rad);
        data.left++;
        for (int i = 0; i < data.top + data.down + 1; i++)
        {
            crossArray[45 - data.left, 45 - data.top + i] = Instantiate(block, new Vector3(crossArray[45 - data.left + 1, 45 - data.top + i].transform.position.x - size * anglecos, crossArray[45 - data.left + 1, 45 - data.top + i].transform.position.y, crossArray[45 - data.left + 1, 45 - data.top + i].transform.position.z + size * anglesin), Quaternion.identity);
            crossArray[45 - data.left, 45 - data.top + i].transform.Rotate(vector);

            crossArray[45 - data.left, 45 - data.top + i].transform.localScale = scaleParent.transform.localScale;
            crossArray[45 - data.left, 45 - data.top + i].transform.parent = parent.transform;
        }
    }

    private void delOneLeft()
    {
        if (data.left > 0)
        {
            for (int i = 0; i < data.top + data.down + 1; i++)
            {
                Destroy(crossArray[45 - data.left, 45 - data.top + i]);
            }
            data.left--;
        }
    }

    /// <summary>
    /// Each of the left+right+1 columns gets a clone one size along the center's forward axis (sin
    /// θ, 0, cos θ) from the row below it. With θ=0 that is +z.
    /// </summary>
    private void getOneTop()
    {
        Vector3 vector = crossArray[45, 45].transform.eulerAngles;
        float anglesin = Mathf.Sin(vector.y * Mathf.Deg2Rad);
        float anglecos = Mathf.Cos(vector.y * Mathf.Deg2Rad);
        data.top++;
        for (int i = 0; i < data.left + data.right + 1; i++)
        {
            crossArray[45 - data.left + i, 45 - data.top] = Instantiate(block, new Vector3(crossArray[45 - data.left + i, 45 - data.top + 1].transform.position.x + size * anglesin, crossArray[45 - data.left + i, 45 - data.top + 1].transform.position.y, crossArray[45 - data.left + i, 45 - data.top + 1].transform.position.z + size * anglecos), Quaternion.identity);
            crossArray[45 - data.left + i, 45 - data.top].transform.Rotate(vector);

            crossArray[45 - data.left + i, 45 - data.top].transform.localScale = scaleParent.transform.localScale;
            crossArray[45 - data.left + i, 45 - data.top].transform.parent = parent.transform;
        }
    }

    private void delOneTop()
    {
        if (data.top > 0)
        {
            for (int i = 0; i < data.left + data.right + 1; i++)
            {
                Destroy(crossArray[45 - data.left + i, 45 - data.top]);
            }
            data.top--;
        }
    }

    /// <summary>
    /// Each clone steps one size along the negative forward axis from the row above it.
    /// </summary>
    private void getOneDown()
    {
        Vector3 vector = crossArray[45, 45].transform.eulerAngles;
        float anglesin = Mathf.Sin(vector.y * Mathf.Deg2Rad);
        float anglecos = Mathf.Cos(vector.y * Mathf.Deg2Rad);
        data.down++;
        for (int i = 0; i < data.left + data.right + 1; i++)
        {
            crossArray[45 - data.left + i, 45 + data.down] = Instantiate(block, new Vector3(crossArray[45 - data.left + i, 45 + data.down - 1].transform.position.x - size * anglesin, crossArray[45 - data.left + i, 45 + data.down - 1].transform.position.y, crossArray[45 - data.left + i, 45 + data.down - 1].transform.position.z - anglecos * size), Quaternion.identity);
            crossArray[45 - data.left + i, 45 + data.down].transform.Rotate(vector);

            crossArray[45 - data.left + i, 45 + data.down].transform.localScale = scaleParent.transform.localScale;
            crossArray[45 - data.left + i, 45 + data.down].transform.parent = parent.transform;
        }
    }

    private void delOneDown()
    {
        if (data.down > 0)
        {
            for (int i = 0; i < data.left + data.right + 1; i++)
            {
                Destroy(crossArray[45 - data.left + i, 45 + data.down]);
            }
            data.down--;
        }
    }

    /// <summary>
    /// Each call flips between adding and removing on later pans.
    /// </summary>
    public void add()
    {
        if (isAdding)
        {
            isAdding = false;
        }
        else
        {
            isAdding = true;
        }
    }


    
}
