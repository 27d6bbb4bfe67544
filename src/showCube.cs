/*
 * Lets the player build blocks on a level's base tiles by tapping and remove them with a long
 * press, keeping chunk in step with every object added or destroyed. Start sizes the grid from the
 * level data on crossHandler, and fillchunk marks the off-limits columns and the tile layer and
 * gives each tile its grid cell. Update raycasts on press and release, then either calls the
 * makeOne method chosen from the clicked face or clears the removed block's cells. Every placement
 * goes through configureBlock and records the new block's cell in chunkPos.cord, which later
 * placements and removals read.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures.TransformGestures;
using System;

/// <summary>
/// Occupancy grid for stacking blocks on the level's base tiles. chunk is indexed [x, y, z], where
/// x runs 0..width-1, y 0..height-1 and z 0..length-1; a true cell is occupied or off-limits. Each
/// placed block stores its own cell in chunkPos.cord, so removing it clears that cell (a type-9
/// block also the one above, which it reserved).
/// </summary>
public class showCube : MonoBehaviour {
	public Material[] materials;
	public GameObject[] blocks;
	public GameObject BlockList;
	public GameObject Save;
	public GameObject Overide;
	private GameObject cubeHandler;
	/// <summary>
	/// Selected block type, set by changeIndexOfTexture; it indexes blocks and becomes indexOfBlock
	/// on placed blocks. Type 5 is a two-cell door whose upper half uses blocks[6], and type 9
	/// reserves the cell above it.
	/// </summary>
	private int  indexOfMaterial=0;
	/// <summary>
	/// Its localScale scales every block size and offset in this class.
	/// </summary>
	private GameObject test;
	/// <summary>
	/// Time of the last press on a tile or block; on release, under one second builds and one
	/// second or more removes.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Set on press and kept: a release is acted on only if it hits the same transform, and the
	/// makeOne methods read the pressed object and its cord from this field.
	/// </summary>
	private RaycastHit hit;
	public LayerMask layerMask;
	public bool[,,] chunk;
	/// <summary>
	/// chunkCross[x, z] is false where the level has no tile; fillchunk then blocks that whole
	/// column.
	/// </summary>
	public bool[,] chunkCross;
	/// <summary>
	/// Block edge before scaling by test; each world step between neighbouring blocks is this times
	/// test's scale.
	/// </summary>
	private int sizeOfCube=105;
	private int length;
	private int width;
	/// <summary>
	/// left and top name the grid cell (left, top) whose tile fillchunk takes from tiles[0].
	/// </summary>
	private int left;
	private int top;
	private int height;
	/// <summary>
	/// Rotation from loadCrossAndGame given to every instantiated block.
	/// </summary>
	private Quaternion rotation;
	// Use this for initialization
	void Start () {
		// Start must run before any placement: it sets width, length and height, which bound every
		// chunk index the makeOne methods use.
		cubeHandler = GameObject.Find ("cubeHandler");
		GameObject crossHandler = GameObject.Find ("crossHandler");
		left = crossHandler.GetComponent<loadCrossAndGame> ().data.left;
		top = crossHandler.GetComponent<loadCrossAndGame> ().data.top;
		width = crossHandler.GetComponent<loadCrossAndGame> ().data.right;
		width += crossHandler.GetComponent<loadCrossAndGame> ().data.left;
		length = crossHandler.GetComponent<loadCrossAndGame> ().data.top;
		length += crossHandler.GetComponent<loadCrossAndGame> ().data.down;
		width++;
		length++;
		height = 20;
		// Grid is sized from the level extents plus one on each axis, so left + right = 4 gives a
		// width of 5 cells. Height is fixed at 20 layers.
		// An opened game keeps its saved grid, so that the cells of its blocks stay taken.
		chunk = GameObject.Find ("load") ? crossHandler.GetComponent<loadCrossAndGame> ().data.chunk : new bool[width, height, length];
		test = GameObject.Find ("test");
		rotation = crossHandler.GetComponent<loadCrossAndGame> ().rotation;
		// fillchunk runs once chunk exists, loaded or new, and writes the tile layer and blocked
		// columns into it.
		fillchunk ();
	}
	void Update () {
		// While the Save or Overide panel is shown, taps build and remove nothing.
		if (Save.activeSelf||Overide.activeSelf) {
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			hit = new RaycastHit ();
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit,float.PositiveInfinity,layerMask)) {
				// Presses left of BlockList's x plus 100 pixels fall on the block list and are
				// ignored.
				if (Input.mousePosition.x < BlockList.transform.position.x+100) {
					return;
				}
				// Only tiles and placed blocks start a timed press; other hits on the layer mask
				// leave startTime as it was.
				if (hit.transform.name.CompareTo ("test") == 0||hit.transform.name.CompareTo ("test(Clone)") == 0||hit.transform.name.CompareTo ("Cube") == 0) {
					startTime = Time.time;
				}
			}
		} else if (Input.GetMouseButtonUp (0)) {
			Debug.Log("time is "+(Time.time - startTime));
			if (Time.time - startTime < 1) {
				RaycastHit hit2 = new RaycastHit ();
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit2,float.PositiveInfinity,layerMask)) {
					// The release must hit the same object as the press, so a drag from one block
					// to another does nothing.
					if (hit2.transform == hit.transform) {
						if (Input.mousePosition.x < BlockList.transform.position.x+100) {
							return;
						}
						if (hit.transform.name.CompareTo ("test") == 0||hit.transform.name.CompareTo ("test(Clone)") == 0) {
							makeOneOnCross(blocks[indexOfMaterial]);
						} else if (hit.transform.name.CompareTo ("Cube") == 0) {
							// angle is the direction of the hit point from the block's centre in
							// the horizontal plane, in degrees from the world x axis, plus the
							// block's local y rotation. Example: a hit straight along +z gives
							// atan2(1, 0) = 90; with a local y of 0 that falls in the 45..135
							// sector and calls makeOneBack.
							Vector3 hitOffset = (hit.point - hit.transform.position);
							float angle = Mathf.Atan2 (hitOffset.z, hitOffset.x) * 180 / Mathf.PI;
							angle += hit.transform.localEulerAngles.y;
							// An angle above 180 is wrapped down by 360, so 200 becomes -160.
							if (angle > 180) {
								angle = -180f + (angle - 180f);
							} else if (angle < -180) {
								angle = 180 - (180 - angle);
							}
							Debug.Log ("angle is  " + angle);
							// Hits more than 45 scaled units above the centre count as the top
							// face and more than 45 below as the bottom; only the remaining side
							// hits use angle. An angle exactly on a sector edge, such as 45,
							// matches no branch and builds nothing.
							if (hit.point.y > hit.transform.position.y + 45 * test.transform.localScale.y) {
								makeOneUp (blocks [indexOfMaterial]);
							} else if (hit.point.y < hit.transform.position.y - 45 * test.transform.localScale.y) {
								// A door, type 5, is built only on tiles or on block tops, never
								// below or beside a block.
								if (indexOfMaterial != 5) {
									makeOneDown (blocks [indexOfMaterial]);
								}
							} else if (angle > -45 && angle < 45) {
								if (indexOfMaterial != 5) {
									makeOneRight (blocks [indexOfMaterial]);
								}
							} else if ((angle > 135 && angle < 180) || (angle > -180 && angle < -135)) {
								if (indexOfMaterial != 5) {
									makeOneLeft (blocks [indexOfMaterial]);
								}
							} else if ((angle > 45 && angle < 135)) {
								if (indexOfMaterial != 5) {
									makeOneBack (blocks [indexOfMaterial]);
								}
							} else if ((angle > -135 && angle < -45)) {
								if (indexOfMaterial != 5) {
									makeOneForward (blocks [indexOfMaterial]);
								}
							}
						}
					}
				}
			} else {
				// A press of one second or more removes the pressed block if the release hits the
				// same block; tiles are never removed.
				RaycastHit hit2 = new RaycastHit ();
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit2,float.PositiveInfinity,layerMask)) {
					if (Input.mousePosition.x < BlockList.transform.position.x+100) {
						return;
					}
					if (hit2.transform == hit.transform) {
						if (hit.transform.name.CompareTo ("Cube") == 0) {
							// Types 5 and 6 are the lower and upper door halves, linked through
							// door, so removing either half clears both cells and destroys both
							// objects.
							if (hit.transform.gameObject.GetComponent<chunkPos> ().indexOfBlock == 5) {
								Vector3 position=hit.transform.gameObject.GetComponent<chunkPos>().cord;
								chunk [(int)position.x, (int)position.y, (int)position.z] = false;
								position=hit.transform.gameObject.GetComponent<chunkPos> ().door.GetComponent<chunkPos>().cord;
								chunk [(int)position.x, (int)position.y, (int)position.z] = false;
								Destroy (hit.transform.gameObject.GetComponent<chunkPos> ().door);
								Destroy (hit.transform.gameObject);
							} else if (hit.transform.gameObject.GetComponent<chunkPos> ().indexOfBlock == 6) {
								Vector3 position=hit.transform.gameObject.GetComponent<chunkPos>().cord;
								chunk [(int)position.x, (int)position.y, (int)position.z] = false;
								position=hit.transform.gameObject.GetComponent<chunkPos> ().door.GetComponent<chunkPos>().cord;
								chunk [(int)position.x, (int)position.y, (int)position.z] = false;
								Destroy (hit.transform.gameObject.GetComponent<chunkPos> ().door);
								Destroy (hit.transform.gameObject);
							} else {
								Vector3 position=hit.transform.gameObject.GetComponent<chunkPos>().cord;
								chunk [(int)position.x, (int)position.y, (int)position.z] = false;
								// Type 9 also frees the cell above it, which it reserved, unless that cell is
								// outside the grid or a block stands in it: a 9 built beside or below a block
								// reserved nothing.
								bool reserved = hit.transform.gameObject.GetComponent<chunkPos> ().indexOfBlock == 9 && position.y + 1 < height;
								foreach (chunkPos other in cubeHandler.GetComponentsInChildren<chunkPos> ()) {
									reserved = reserved && other.cord != new Vector3 (position.x, position.y + 1, position.z);
								}
								if (reserved) {
									chunk [(int)position.x, (int)position.y + 1, (int)position.z] = false;
								}
								Destroy (hit.transform.gameObject);
							}
						}
					}
				}
			}
		}

	}
	/// <summary>
	/// Fills the base of chunk and gives each tile its cell. chunkCross comes from nextLevel when
	/// that object exists, else from the saved level data. A column without a tile is marked true
	/// at every height so nothing is built there; a column with a tile has only y = 0 marked, so
	/// blocks start at y = 1. The tile at (left, top) takes tiles[0], the rest tiles[1] onward in
	/// x-then-z order. Example: width 2, length 2, all tiles, left = 1, top = 0 gives (0,0)
	/// tiles[1], (0,1) tiles[2], (1,0) tiles[0], (1,1) tiles[3].
	/// </summary>
	void fillchunk(){
		if (GameObject.Find ("nextLevel")) {
			chunkCross = GameObject.Find ("nextLevel").GetComponent<nextLevelCross> ().chunk;
		} else {
			chunkCross = GameObject.Find ("crossHandler").GetComponent<loadCrossAndGame> ().data.chunkCross;
		}
		GameObject[] tiles = GameObject.FindGameObjectsWithTag ("cross");
		int k = 1;
		for (int j = 0; j < width; j++) {
			for (int i = 0; i < length; i++) {
				if (chunkCross[j,i]==false) {
					for(int q=0;q<height;q++){
						chunk [j, q, i] = true;
					}
					continue;
				}
				if (j == left && top == i) {
					tiles [0].GetComponent<chunkPos> ().cord = new Vector3 (j, 0, i);
					chunk [j, 0, i] = true;
				} else {
					tiles [k].GetComponent<chunkPos> ().cord = new Vector3 (j, 0, i);
					k++;
					chunk [j, 0, i] = true;
				}
			}
		}
	}
	/// <summary>
	/// Turns a fresh instance into a block: scaled to sizeOfCube times test's scale, parented under
	/// cubeHandler, named "Cube" so Update treats it as a block, given a chunkPos whose
	/// indexOfBlock is the selected type plus index (1 for a door's upper half, giving 6), and a
	/// BoxCollider so raycasts hit it. Callers set chunkPos.cord afterwards.
	/// </summary>
	void configureBlock(GameObject tempCube,int index){
		tempCube.transform.localScale = new Vector3 (sizeOfCube, sizeOfCube, sizeOfCube);
		tempCube.transform.localScale = new Vector3 (tempCube.transform.localScale.x * test.transform.localScale.x, tempCube.transform.localScale.y * test.transform.localScale.y, tempCube.transform.localScale.z * test.transform.localScale.z);
		tempCube.transform.parent = cubeHandler.transform;
		tempCube.name = "Cube";
		tempCube.AddComponent<chunkPos> ().indexOfBlock = indexOfMaterial+index;
		BoxCollider col = tempCube.AddComponent<BoxCollider> ();
		// Types 4 and 5 are turned toward the camera: of the four quarter turns of the block's y
		// angle, the one nearest the camera's y plus 180 is kept. Example: camera y 30 gives a
		// target of 210; for block y 0 the candidates 0, 90, 180, 270 differ by 210, 120, 30, 60,
		// so 180 is chosen, and a door gets 270.
		if (indexOfMaterial == 4||indexOfMaterial==5) {
			GameObject camera = GameObject.Find ("ARCamera");
			float cubeY = tempCube.transform.localEulerAngles.y;
			float min = 0;
			float min_value = 360f;
			float tmp = 0;
			for (int rotate = 0; rotate < 4; rotate++) {
				tmp=((camera.transform.localEulerAngles.y + 180) % 360 - (cubeY + 90 * rotate) % 360);
				tmp=Mathf.Abs(tmp);
				if (tmp < min_value) {
					min_value = tmp;
					min = (cubeY + 90 * rotate) % 360;
				}
				// This second test measures the gap the other way round the circle, so a target of
				// 350 and a candidate of 0 count as 10 apart.
				tmp=(360-Mathf.Abs((camera.transform.localEulerAngles.y + 180) % 360 - (cubeY + 90 * rotate) % 360));
				tmp=Mathf.Abs(tmp);
				if (tmp < min_value) {
					min_value = tmp;
					min = (cubeY + 90 * rotate) % 360;
				}
			}
			if(indexOfMaterial==5){
				tempCube.transform.localEulerAngles=new Vector3(tempCube.transform.localEulerAngles.x,min+90,tempCube.transform.localEulerAngles.z);
			}else{
				tempCube.transform.localEulerAngles=new Vector3(tempCube.transform.localEulerAngles.x,min,tempCube.transform.localEulerAngles.z);
			}
		}
	}
	/// <summary>
	/// Builds on the pressed tile, whose cord has y = 0, into the cell above it; the block is
	/// centred half a block above the tile's centre.
	/// </summary>
	private void makeOneOnCross(GameObject block){
		Vector3 position = hit.transform.gameObject.GetComponent<chunkPos> ().cord;
		if (indexOfMaterial == 5) {
			// A door spans two cells, y + 1 and y + 2, and both must be free. The two halves are
			// centred at a half and one and a half block heights above the tile.
			if (chunk [(int)position.x, (int)position.y + 1, (int)position.z] || chunk [(int)position.x, (int)position.y + 2, (int)position.z]) {
				return;
			}
			GameObject newBlock = Instantiate (block, new Vector3 (hit.transform.position.x, hit.transform.position.y+sizeOfCube/2f*test.transform.localScale.y, hit.transform.position.z), rotation);
			configureBlock (newBlock, 0);
			chunkPos pos = newBlock.GetComponent<chunkPos> ();
			pos.cord = new Vector3 ((int)position.x, (int)position.y + 1, (int)position.z);
			// The upper half uses the next prefab, blocks[6], and configureBlock with index 1
			// gives it type 6; the halves then reference each other through door so that removal
			// clears both.
			GameObject newBlock2 = Instantiate (blocks [indexOfMaterial + 1], new Vector3 (hit.transform.position.x, hit.transform.position.y+sizeOfCube/2f*3*test.transform.localScale.y, hit.transform.position.z),rotation);
			configureBlock (newBlock2, 1);
			chunkPos pos2 = newBlock2.GetComponent<chunkPos> ();
			pos2.cord = new Vector3 ((int)position.x, (int)position.y + 2, (int)position.z);
			pos2.door = newBlock;
			pos.door = newBlock2;
			chunk [(int)position.x, (int)position.y + 2, (int)position.z] = true;
			chunk [(int)position.x, (int)position.y + 1, (int)position.z] = true;
		} else {
			// A tap on a tile whose cell above is already taken builds nothing.
			if (position.y < height && !chunk [(int)position.x, (int)position.y + 1, (int)position.z]) {
				GameObject newBlock = Instantiate (block, new Vector3 (hit.transform.position.x, hit.transform.position.y+sizeOfCube/2f*test.transform.localScale.y, hit.transform.position.z), rotation);
				configureBlock (newBlock, 0);
				chunkPos pos = newBlock.GetComponent<chunkPos> ();
				pos.cord = new Vector3 ((int)position.x, (int)position.y + 1, (int)position.z);
				chunk [(int)position.x, (int)position.y + 1, (int)position.z] = true;
				// Type 9 also reserves the cell above it; no object is recorded for that cell, and
				// removing the block frees it too.
				if (indexOfMaterial == 9) {
					chunk [(int)position.x, (int)position.y + 2, (int)position.z] = true;
				}
			}
		}
	}
	/// <summary>
	/// Builds on top of the pressed block, one scaled block above its centre. A door needs y + 2
	/// inside the grid, so y &lt; height - 2, and both cells free; other types need y &lt; height -
	/// 1. Example: with height 20, a block at y = 18 can take a normal block at 19 but not a door.
	/// </summary>
	private void makeOneUp(GameObject block){
		Vector3 position = hit.transform.gameObject.GetComponent<chunkPos> ().cord;
		if (indexOfMaterial == 5) {
			if (position.y < height - 2 && !chunk [(int)position.x, (int)position.y + 1, (int)position.z] && !chunk [(int)position.x, (int)position.y + 2, (int)position.z]) {
				GameObject newBlock = Instantiate (block, new Vector3 (hit.transform.position.x, hit.transform.position.y+sizeOfCube*test.transform.localScale.y, hit.transform.position.z),rotation);
				configureBlock(newBlock,0);
				chunkPos pos = newBlock.GetComponent<chunkPos> ();
				pos.cord = new Vector3 ((int)position.x, (int)position.y + 1, (int)position.z);
				GameObject newBlock2 = Instantiate (blocks[indexOfMaterial+1], new Vector3 (hit.transform.position.x, hit.transform.position.y+sizeOfCube*test.transform.localScale.y*2, hit.transform.position.z),rotation);
				configureBlock(newBlock2,1);
				chunkPos pos2 = newBlock2.GetComponent<chunkPos> ();
				pos2.cord = new Vector3 ((int)position.x, (int)position.y + 2, (int)position.z);
				pos2.door = newBlock;
				pos.door = newBlock2;
				chunk [(int)position.x, (int)position.y + 1, (int)position.z] = true;
				chunk [(int)position.x, (int)position.y + 2, (int)position.z] = true;
			}
		} else if (position.y < height - 1 && !chunk [(int)position.x, (int)position.y + 1, (int)position.z]) {
			GameObject newBlock = Instantiate (block, new Vector3 (hit.transform.position.x, hit.transform.position.y+sizeOfCube*test.transform.localScale.y, hit.transform.position.z), rotation);
			configureBlock (newBlock, 0);
			newBlock.GetComponent<chunkPos> ().cord = new Vector3 ((int)position.x, (int)position.y + 1, (int)position.z);
			chunk [(int)position.x, (int)position.y + 1, (int)position.z] = true;
			// The cell above is reserved only where it lies inside the grid.
			if (indexOfMaterial == 9 && position.y + 2 < height) {
				chunk [(int)position.x, (int)position.y + 2, (int)position.z] = true;
			}
		}
	}
	/// <summary>
	/// Builds under the pressed block. y &gt; 1 keeps the new cell at y = 1 or above, since y = 0
	/// is the tile layer that fillchunk marks, so a block at y = 1 gets nothing below it.
	/// </summary>
	private void makeOneDown(GameObject block){
		Vector3 position = hit.transform.gameObject.GetComponent<chunkPos> ().cord;
		if (position.y > 1 && !chunk [(int)position.x, (int)position.y - 1, (int)position.z]) {
			GameObject newBlock=Instantiate (block, new Vector3 (hit.transform.position.x, hit.transform.position.y - sizeOfCube*test.transform.localScale.y, hit.transform.position.z), rotation);
			configureBlock(newBlock,0);
			newBlock.GetComponent<chunkPos> ().cord = new Vector3 ((int)position.x, (int)position.y - 1, (int)position.z);
			chunk [(int)position.x, (int)position.y - 1, (int)position.z] = true;
		}
	}
	/// <summary>
	/// Builds at x + 1 in the grid. In world space the new block lies along the clicked block's
	/// local +x axis: with y rotation θ the offset is (cos θ, 0, -sin θ) times the scaled size, so
	/// at θ = 90 it lands on the clicked block's -z side.
	/// </summary>
	private void makeOneRight(GameObject block){
		Vector3 angleCube = hit.transform.eulerAngles;
		// The neighbour is offset one scaled block along the clicked block's rotated axis, while
		// cord changes by one grid step.
		float anglesin = Mathf.Sin (angleCube.y * Mathf.PI / 180);
		float anglecos = Mathf.Cos (angleCube.y * Mathf.PI / 180);
		Debug.Log ("delam right");
		Vector3 position = hit.transform.gameObject.GetComponent<chunkPos> ().cord;
		if (position.x < width - 1&&!chunk [(int)position.x + 1, (int)position.y, (int)position.z]) {
			GameObject newBlock=Instantiate (block, new Vector3 (hit.transform.position.x+sizeOfCube*anglecos*test.transform.localScale.y, hit.transform.position.y, hit.transform.position.z - sizeOfCube *anglesin*test.transform.localScale.y), rotation);
			configureBlock(newBlock,0);
			newBlock.GetComponent<chunkPos> ().cord = new Vector3 ((int)position.x + 1, (int)position.y, (int)position.z);
			chunk [(int)position.x + 1, (int)position.y, (int)position.z] = true;
		}
	}
	/// <summary>
	/// Mirror of makeOneRight: grid x - 1, placed along the block's local -x axis, and x &gt; 0
	/// keeps the index in range.
	/// </summary>
	private void makeOneLeft(GameObject block){
		Vector3 angleCube = hit.transform.eulerAngles;
		float anglesin = Mathf.Sin (angleCube.y * Mathf.PI / 180);
		float anglecos = Mathf.Cos (angleCube.y * Mathf.PI / 180);
		Debug.Log ("delam left");
		Vector3 position = hit.transform.gameObject.GetComponent<chunkPos> ().cord;
		if (position.x > 0&&!chunk [(int)position.x - 1, (int)position.y, (int)position.z]) {
			GameObject newBlock=Instantiate (block, new Vector3 (hit.transform.position.x - sizeOfCube *anglecos*test.transform.localScale.y, hit.transform.position.y, hit.transform.position.z + sizeOfCube *anglesin*test.transform.localScale.y), rotation);
			configureBlock(newBlock,0);
			newBlock.GetComponent<chunkPos> ().cord = new Vector3 ((int)position.x - 1, (int)position.y, (int)position.z);
			chunk [(int)position.x - 1, (int)position.y, (int)position.z] = true;
		}
	}
	/// <summary>
	/// Builds at z + 1 in the grid, placed along the block's local -z axis with offset (-sin θ, 0,
	/// -cos θ), so at θ = 0 it lands straight at -z. The length - 1 bound keeps z + 1 inside chunk.
	/// </summary>
	private void makeOneForward(GameObject block){
		Vector3 angleCube = hit.transform.eulerAngles;
		float anglesin = Mathf.Sin (angleCube.y * Mathf.PI / 180);
		float anglecos = Mathf.Cos (angleCube.y * Mathf.PI / 180);
		Vector3 position = hit.transform.gameObject.GetComponent<chunkPos> ().cord;
		if (position.z < length - 1&&!chunk [(int)position.x, (int)position.y, (int)position.z + 1]) {
			GameObject newBlock=Instantiate (block, new Vector3 (hit.transform.position.x - sizeOfCube *anglesin*test.transform.localScale.y, hit.transform.position.y, hit.transform.position.z - sizeOfCube*anglecos*test.transform.localScale.y), rotation);
			configureBlock(newBlock,0);
			newBlock.GetComponent<chunkPos> ().cord = new Vector3 ((int)position.x, (int)position.y, (int)position.z + 1);
			chunk [(int)position.x, (int)position.y, (int)position.z + 1] = true;
		}
	}
	/// <summary>
	/// Builds at z - 1 in the grid, placed along the block's local +z axis with offset (sin θ, 0,
	/// cos θ); z &gt; 0 keeps the index in range.
	/// </summary>
	private void makeOneBack(GameObject block){
		Vector3 angleCube = hit.transform.eulerAngles;
		float anglesin = Mathf.Sin (angleCube.y * Mathf.PI / 180);
		float anglecos = Mathf.Cos (angleCube.y * Mathf.PI / 180);
		Debug.Log ("delam back");
		Vector3 position = hit.transform.gameObject.GetComponent<chunkPos> ().cord;
		if (position.z > 0&&!chunk [(int)position.x, (int)position.y, (int)position.z - 1]) {
			Debug.Log ("delam back" + chunk [(int)position.x, (int)position.y, (int)position.z - 1]);
			GameObject newBlock=Instantiate (block, new Vector3 (hit.transform.position.x + sizeOfCube * anglesin*test.transform.localScale.y, hit.transform.position.y, hit.transform.position.z + sizeOfCube *anglecos*test.transform.localScale.y), rotation);
			configureBlock(newBlock,0);
			newBlock.GetComponent<chunkPos> ().cord = new Vector3 ((int)position.x, (int)position.y, (int)position.z - 1);
			chunk [(int)position.x, (int)position.y, (int)position.z - 1] = true;
		}
	}
	/// <summary>
	/// Selects the block type for later placements; the value indexes blocks directly, and a 5 also
	/// reads blocks[6].
	/// </summary>
	public void changeIndexOfTexture(int index){
		indexOfMaterial = index;
	}
}
