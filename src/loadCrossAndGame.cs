/*
 * Builds the level at Start in one of two ways. If a persistent load object exists, it sends load
 * to crossHandler with the save name, then places each block from data under cubeHandler.
 * Otherwise it copies the grid, rotation, scale, chunk and edge data from nextLevel and clones the
 * test tile at each filled cell.
 */
using UnityEngine;

public class loadCrossAndGame : MonoBehaviour
{
    public Quaternion rotation;
    /// <summary>
    /// A cell equal to Vector3.zero counts as empty, so no tile is placed for it.
    /// </summary>
    public Vector3[,] crossArray = new Vector3[100,100];
    private GameObject[] blocks;
    private Vector3 scale;
    public Data data;
    private GameObject load ;
    private bool[,] chunk;
	// Use this for initialization
	void Start () {
	    if ((load = GameObject.Find("load")) != null)
	    {
            // blocks is the prefab table, and a saved block type is used as an index into it.
            blocks = GameObject.Find("ClickHandler").GetComponent<showCube>().blocks;
            loadFromSave(); 
	    }
	    else
	    {
	        loadAfterMakeCross();
	    }

	}

    private void loadAfterMakeCross()
    {
        GameObject test = GameObject.Find("test");
        GameObject nextLevelObject;
        // Without nextLevel there is nothing to build, so it logs and returns before data is
        // touched.
        if ((nextLevelObject = GameObject.Find("nextLevel")) != null)
        {
            crossArray=nextLevelObject.GetComponent<nextLevelCross>().crossArray;
            rotation = nextLevelObject.GetComponent<nextLevelCross>().rotation;
            chunk = nextLevelObject.GetComponent<nextLevelCross>().chunk;
            test.transform.localRotation = rotation;
            scale = nextLevelObject.GetComponent<nextLevelCross>().scale;
            test.transform.localScale = scale;
        }
        else
        {
            Debug.Log("nenasel jsem GameObject se jmenem nextLevel");
            return;
        }
        data.right = nextLevelObject.GetComponent<nextLevelCross>().data.right;
        data.left = nextLevelObject.GetComponent<nextLevelCross>().data.left;
        data.top = nextLevelObject.GetComponent<nextLevelCross>().data.top;
        data.down = nextLevelObject.GetComponent<nextLevelCross>().data.down;
        for (int i = 0; i < 100; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                // Each filled cell gets a copy of test that shares its parent and takes the copied
                // rotation and scale.
                if (crossArray[i,j] != Vector3.zero)
                {
                    GameObject tile = Instantiate(test, crossArray[i,j], rotation);
                    tile.transform.parent=test.transform.parent;
                    tile.transform.localScale = scale;
                }
               
            }
        }
    }

    private void loadFromSave()
    {

        GameObject crossHandler = GameObject.Find("crossHandler");
        GameObject cubeHandler = GameObject.Find("cubeHandler");
        // The load message is sent before data is read below, where saveAngle, saveScale and the
        // block lists are used.
        crossHandler.SendMessage("load",this.load.GetComponent<load>().nameOfSave);
        GameObject instObj;
        GameObject lastBlock = null;
        GameObject cross = GameObject.Find("cross");
        // Block size in units. Each block's scale per axis is cross scale × test scale × 105; for
        // example, cross 0.01 and test 2 give 2.1.
        int sizeOfCube = 105;
        
        rotation = Quaternion.Euler(data.saveAngle.V3);
        GameObject test = GameObject.Find("test");
        test.transform.localScale= data.saveScale.V3;
        test.transform.localRotation = Quaternion.Euler(data.saveAngle.V3);

        float scale1 = cross.transform.localScale.x*test.transform.localScale.x * sizeOfCube;
        float scale2 = cross.transform.localScale.y * test.transform.localScale.y * sizeOfCube; 
        float scale3 = cross.transform.localScale.z*test.transform.localScale.z* sizeOfCube;
        Vector3 scale=new Vector3(scale1,scale2,scale3);

        for (int i = 0; i <data.blockSave.Count; i++)
        {
            // Types 4, 5 and 6 take their own saved rotation from blockStairsRotate, and every
            // other type takes the cross angle. Both lists are indexed by the same i as blockSave.
            if (data.blockSaveType[i] == 4 || data.blockSaveType[i] == 5 || data.blockSaveType[i] == 6)
            {
                instObj = Instantiate(blocks[data.blockSaveType[i]], data.blockSave[i].V3, Quaternion.Euler(data.blockStairsRotate[i].V3));
            }
            else
            {
                instObj = Instantiate(blocks[data.blockSaveType[i]], data.blockSave[i].V3, Quaternion.Euler(data.saveAngle.V3));
            }
            instObj.transform.parent = cubeHandler.transform;
            instObj.transform.localScale = scale;
            instObj.name = "Cube";
            chunkPos chunkPos=instObj.AddComponent<chunkPos>();
            chunkPos.indexOfBlock = data.blockSaveType[i];
            chunkPos.cord = data.blockSaveChunkPos[i].V3;
            instObj.AddComponent<BoxCollider>();
            // A door's halves stand one after the other in the save (5, then 6) and are linked as
            // showCube links them when it builds a door.
            if (data.blockSaveType[i] == 6)
            {
                chunkPos.door = lastBlock;
                lastBlock.GetComponent<chunkPos>().door = instObj;
            }
            // lastBlock always holds the block just made, which the next type 6 entry links to.
            lastBlock = instObj;
        }


    }
}
