/*
 * Copies the shown cells of the "RotateCross" grid into plain positions and a chunk grid sized
 * from Data's borders, then loads "gameScene".
 */
using UnityEngine;

public class nextLevelCross : MonoBehaviour {
	public Quaternion rotation;
	public Vector3 scale;
	public Data data;
	public bool[,] chunk;
	int length;
	int width;
	public Vector3[,] crossArray = new Vector3[100, 100]; 

	void Start () {
		// Survives the scene load so loadSave can still find "nextLevel".
		DontDestroyOnLoad(this);
	}

	public void playGame () {
		GameObject temp;
		if(temp = GameObject.Find("RotateCross")){
			data = temp.GetComponent<pan_handler>().data;
			width = data.right;
			width += data.left;
			length = data.top;
			length += data.down;

			// The +1 counts the centre cell: right 2 and left 1 give width 4.
			width++;
			length++;
			
			bool canSave = false;
			int x = 0;
			int y = 0;
			Debug.Log("rozmery jsou " + width + "  " + length);
			chunk = new bool[width,length];
			for(int j = 0; j < 100; j++){
				for(int i = 0; i < 100; i++){
					if(temp.GetComponent<pan_handler>().crossArray[j,i] != null && temp.GetComponent<pan_handler>().crossArray[j,i].GetComponent<colidDetect>().isShow){
						crossArray[j,i] = temp.GetComponent<pan_handler>().crossArray[j,i].transform.position;					
						// y wraps by length. canSave is never reset, so every row after the first
						// non-empty one advances x.
						chunk[x,y % length] = true;
						y++;
						canSave = true;
					}else if(temp.GetComponent<pan_handler>().crossArray[j,i] != null && !temp.GetComponent<pan_handler>().crossArray[j,i].GetComponent<colidDetect>().isShow){
						chunk[x,y % length] = false;
						y++;
						canSave = true;
					}
				}
				if(canSave){
					x++;
				}
			}
			rotation = temp.transform.localRotation;
			scale = GameObject.Find("cross").transform.localScale;
		}else{
			Debug.Log("nenasel jsem Objekt se jmenem RotateCross - nextLevelCross.cs");
		}
		if(GameObject.Find("load")){
			Destroy(GameObject.Find("load"));
		}
		Application.LoadLevel("gameScene");
	}
}
