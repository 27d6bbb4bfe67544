/*
 * Writes and reads scene state as BinaryFormatter files in Application.persistentDataPath, and the
 * file name picks the kind. Names containing ".crossdat" hold the cross grid from the
 * "RotateCross" pan_handler plus the drawn line points. Any other name holds the game state from
 * loadCrossAndGame, with block lists and chunk grids. save writes over an existing file only if
 * yesCanOverride has already set the flag, and each write clears it again. Data and
 * Vector3Serializer are the serialized shapes, with cross grids kept as fixed 100 by 100 arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class loadSave : MonoBehaviour {
	/// <summary>
	/// Set only by yesCanOverride and cleared after every completed write, so one approval covers
	/// one overwrite.
	/// </summary>
	bool canOverride;
	GameObject saveLines;
	public  GameObject block;
	public GameObject askTo;

	/// <summary>
	/// For an existing file the prompt is shown, and the write happens in this same call only if
	/// canOverride was already true; otherwise nothing is written until save is called again after
	/// approval.
	/// </summary>
	public void save(string nameOfSave){
		if(File.Exists(Application.persistentDataPath + "/" + nameOfSave)){
			askTo.GetComponent<inputFiledListener>().askToOverite();
			if(canOverride){
				saveFile(nameOfSave);
			}
		}else{
			saveFile(nameOfSave);
		}
	}

	void saveFile(string nameOfSave){
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create truncates an existing file before either branch decides what to put in it.
		FileStream file = File.Create(Application.persistentDataPath + "/" + nameOfSave);

		if(nameOfSave.Contains(".crossdat")){
			Data data = new Data();

			GameObject obj;
			// If no RotateCross is found, a fresh empty Data is still serialized and the save
			// still reports success.
			if(obj = GameObject.Find("RotateCross")){
				// data now refers to the pan_handler's own Data object, so the fields filled below
				// also change that live object.
				data = obj.GetComponent<pan_handler>().data;
				data.saveData = getPosition(obj.GetComponent<pan_handler>().crossArray);
				// The whole grid's angle is read from the single cell at [45,45], which must not
				// be null.
				data.saveAngle = getAngle(obj.GetComponent<pan_handler>().crossArray[45,45]);
				data.saveScale = getScale(obj.GetComponent<pan_handler>().scaleParent);
			
				GameObject lines = GameObject.Find("Lines");
				if(lines){
					// Cleared first because the list belongs to the shared Data, so a repeated
					// save would otherwise append the same points again.
					data.saveLines.Clear();
					foreach(Vector3 temp in lines.GetComponent<makeLine>().saveLines){
						Vector3Serializer tempSave = new Vector3Serializer();
						tempSave.Fill(temp);
						data.saveLines.Add(tempSave);
					}
				}
			}else{
				Debug.Log("gameObject not found");
			}

			bf.Serialize(file, data);
			file.Close();
			canOverride = false;
			askTo.GetComponent<inputFiledListener>().succesSave();
		}	else {
			Data data = new Data();
		
			// With "load" present the game came from a loaded save; otherwise the cross prepared
			// by the "nextLevel" object is merged into the data.
			if(GameObject.Find("crossHandler")){
				if(GameObject.Find("load")){
					data = GetComponent<loadCrossAndGame>().data;
					// These four lists walk the same cubeHandler children with the same "Cube"
					// name filter, so index n in each list describes the same block, provided the
					// hierarchy doesn't change between the calls.
					data.blockSave = saveBlocks();
					data.blockSaveChunkPos = saveBlocksChunkPos();
					data.blockSaveType = blockSaveType();
					data.blockStairsRotate = saveStarisRotation();
					data.chunk = GameObject.Find("ClickHandler").GetComponent<showCube>().chunk;
					data.chunkCross = GameObject.Find("ClickHandler").GetComponent<showCube>().chunkCross;
				}else{
					GameObject temp = GameObject.Find("nextLevel");
					if(temp != null){
						data = GetComponent<loadCrossAndGame>().data;
						Vector3Serializer tempSave = new Vector3Serializer();
						tempSave.Fill(temp.GetComponent<nextLevelCross>().scale);
						data.saveScale = tempSave;
						tempSave.Fill(temp.GetComponent<nextLevelCross>().rotation.eulerAngles);
						// tempSave is a struct, so the earlier assignment copied it and refilling
						// it with the rotation leaves saveScale holding the scale.
						data.saveAngle = tempSave;
						data.saveData = getPositionFromVector(temp.GetComponent<nextLevelCross>().crossArray);
						data.blockSave = saveBlocks();
						data.blockSaveChunkPos = saveBlocksChunkPos();
						data.blockSaveType = blockSaveType();
						data.blockStairsRotate = saveStarisRotation();
						data.chunk = GameObject.Find("ClickHandler").GetComponent<showCube>().chunk;
						data.chunkCross = GameObject.Find("ClickHandler").GetComponent<showCube>().chunkCross;
					}
				}
			}else{
				Debug.Log("gameObject not found");
			}

			bf.Serialize(file, data);
			file.Close();
			canOverride = false;
			askTo.GetComponent<inputFiledListener>().succesSave();
		}
	}
                                       
	/// <summary>
	/// The extension check chooses the branch, and the cross branch also needs the "RotateCross"
	/// object in the scene; a missing file is only logged.
	/// </summary>
	public void load(string nameOfSave){
		bool isCrossNotGame;
		if(nameOfSave.Contains(".crossdat")){
			isCrossNotGame = true;
		}else{
			isCrossNotGame = false;

		}
		if(isCrossNotGame && File.Exists(Application.persistentDataPath + "/" + nameOfSave)){
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/" + nameOfSave, FileMode.Open);
			Data data;
			// The finally block closes the stream even when deserialization throws; the exception
			// then propagates and nothing is applied.
			try{
				data = (Data)bf.Deserialize(file);
			}finally{
				file.Close();
			}
		
			GameObject obj;
			if (obj = GameObject.Find ("RotateCross")) {
				obj.GetComponent<pan_handler>().data = data;

				obj.GetComponent<pan_handler>().scaleParent.transform.localScale = data.saveScale.V3;
				obj.transform.localRotation = Quaternion.Euler (data.saveAngle.V3);
				obj.GetComponent<pan_handler>().crossArray = loadPositionWithoutScale (data.saveData, data.saveAngle, data.saveScale);
			
				// Sets the saveLines field that loadLines uses, then replays the points in saved
				// order through makeLine.doLine, so the polygon is rebuilt with the same closing
				// test.
				if(saveLines = GameObject.Find("Lines")){
					foreach(Vector3Serializer temp in data.saveLines){
						loadLines(temp.V3);
					}
				}

			} else {
				Debug.Log ("gameObject not found");
			}

		}else if(!isCrossNotGame && File.Exists(Application.persistentDataPath + "/" + nameOfSave)){
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/" + nameOfSave, FileMode.Open);
			Data data;
			try{
				data = (Data)bf.Deserialize(file);
			}finally{
				file.Close();
			}

			GetComponent<loadCrossAndGame>().data = data;
			// The returned grid isn't kept here; the instantiated blocks stay in the scene under
			// block's parent.
			loadPosition(data.saveData, data.saveAngle, data.saveScale);

		}else{
			Debug.Log("save with name " + nameOfSave + " not found");
		}
	}


	List<Vector3Serializer> saveBlocks(){
		List<Vector3Serializer> block = new List<Vector3Serializer>();
		Transform[] ts =  GameObject.Find("cubeHandler").GetComponentsInChildren<Transform>();
		foreach(Transform temp in ts){		
			if(temp.transform.name.CompareTo("Cube") == 0){
				Vector3Serializer tempV = new Vector3Serializer();
				tempV.Fill(temp.transform.position);
				block.Add(tempV);
			}
		}

		return block;
	}

	List<Vector3Serializer> saveBlocksChunkPos(){
		List<Vector3Serializer> block = new List<Vector3Serializer>();
		Transform[] ts =  GameObject.Find("cubeHandler").GetComponentsInChildren<Transform>();
		foreach(Transform temp in ts){		
			if(temp.transform.name.CompareTo("Cube") == 0){
				Vector3Serializer tempV = new Vector3Serializer();
				tempV.Fill(temp.GetComponent<chunkPos>().cord);
				block.Add(tempV);
			}
		}
		return block;
	}

	List<Vector3Serializer> saveStarisRotation(){
		List<Vector3Serializer> stairs = new List<Vector3Serializer>();
		Transform[] ts =  GameObject.Find("cubeHandler").GetComponentsInChildren<Transform>();
		foreach(Transform temp in ts){		
			if(temp.transform.name.CompareTo("Cube") == 0){
				Vector3Serializer tempV = new Vector3Serializer();
				tempV.Fill(temp.transform.eulerAngles);
				stairs.Add(tempV);
			}
		}

		return stairs;
	}

	List<int> blockSaveType(){
		List<int> blockSaveType = new List<int>();
		Transform[] ts =  GameObject.Find("cubeHandler").GetComponentsInChildren<Transform>();
		foreach(Transform temp in ts){		
			if(temp.transform.name.CompareTo("Cube") == 0){	
				blockSaveType.Add(temp.GetComponent<chunkPos>().indexOfBlock);
			}
		}
		return blockSaveType;	
	}

	/// <summary>
	/// Only nonzero vectors are copied, so a cell lying exactly at the origin stays unset and isn't
	/// rebuilt on load. Fill updates the array element in place because struct array elements are
	/// variables.
	/// </summary>
	Vector3Serializer[,] getPositionFromVector(Vector3[,] crossArray){
		Vector3Serializer[,] vectors = new Vector3Serializer[100,100];
		for(int j = 0; j < 100; j++){
			for(int i = 0; i < 100; i++){
				if(crossArray[j,i] != Vector3.zero){
					vectors[j,i].Fill(crossArray[j,i]);
				}
			}
		}
		return vectors;
	}

	/// <summary>
	/// Null cells stay default with isSet false, which is what loadPosition and
	/// loadPositionWithoutScale test.
	/// </summary>
	Vector3Serializer[,] getPosition(GameObject[,] crossArray){
		Vector3Serializer[,] vectors = new Vector3Serializer[100,100];
		for(int j = 0; j < 100; j++){
			for(int i = 0; i < 100; i++){
				if(crossArray[j,i] != null){
					vectors[j,i].Fill(crossArray[j,i].transform.position);
				}
			}
		}
		return vectors;
	}

	Vector3Serializer getAngle(GameObject temp){
		Vector3Serializer angle = new Vector3Serializer();
		angle.Fill(temp.transform.eulerAngles);
		return angle;
	}

	Vector3Serializer getScale(GameObject temp){
		Vector3Serializer scale = new Vector3Serializer();
		scale.Fill(temp.transform.localScale);
		return scale;
	}

	/// <summary>
	/// Relies on saveLines having been found by load; SendMessage reaches makeLine's private
	/// doLine, and the point's z becomes the Vector2's y.
	/// </summary>
	void loadLines(Vector3 pos){
		saveLines.SendMessage("doLine", new Vector2(pos.x, pos.z));
	}

	/// <summary>
	/// Creates a clone of block only for cells with isSet, applying the saved angle and scale to
	/// each. For example, a cell holding (10,0,20) with angle (0,90,0) yields a block at (10,0,20)
	/// turned 90 degrees about Y, parented beside the block template.
	/// </summary>
	GameObject[,] loadPosition(Vector3Serializer[,] saveData, Vector3Serializer angle, Vector3Serializer scale){
		GameObject[,] cross = new GameObject[100,100];
		for(int j = 0; j < 100; j++){
			for(int i = 0; i < 100; i++){
				if(saveData[j,i].isSet){
					cross[j,i] = Instantiate(block, saveData[j,i].V3, Quaternion.Euler(angle.V3));
					cross[j,i].transform.localScale = scale.V3;
					cross[j,i].transform.parent = block.transform.parent;
				}
			}
		}
		return cross;
	}
	
	/// <summary>
	/// Has the same body as loadPosition, so the saved scale is applied here as well.
	/// </summary>
	GameObject[,] loadPositionWithoutScale(Vector3Serializer[,] saveData, Vector3Serializer angle, Vector3Serializer scale){
		GameObject[,] cross = new GameObject[100,100];
		for(int j = 0; j < 100; j++){
			for(int i = 0; i < 100; i++){
				if(saveData[j,i].isSet){
					cross[j,i] = Instantiate(block, saveData[j,i].V3, Quaternion.Euler(angle.V3));
					cross[j,i].transform.localScale = scale.V3;
					cross[j,i].transform.parent = block.transform.parent;
				}
			}
		}
		return cross;
	}

	/// <summary>
	/// Arms only the next completed write, because saveFile clears the flag again.
	/// </summary>
	public void yesCanOverride(){
		canOverride = true;
	}
}
/// <summary>
/// One shape serves both save kinds, and the fields a kind doesn't fill keep their defaults. right,
/// left, top and down are read by nextLevelCross to size its chunk grid as (right+left+1) by
/// (top+down+1).
/// </summary>
[System.Serializable]
public class Data{
	public List<Vector3Serializer> saveLines = new List<Vector3Serializer>();
	
	public Vector3Serializer[,] saveData = new Vector3Serializer[100,100];
	public Vector3Serializer saveAngle;
	public Vector3Serializer saveScale;
	public int right;
	public int left;
	public int top;
	public int down;
	public List<Vector3Serializer> blockSave = new List<Vector3Serializer>();
	public List<Vector3Serializer> blockSaveChunkPos = new List<Vector3Serializer>();
	public List<int> blockSaveType = new List<int>();
	public List<Vector3Serializer> blockStairsRotate = new List<Vector3Serializer>();
	public bool[,,] chunk;
	public bool[,] chunkCross;
}

[System.Serializable]
public struct Vector3Serializer{
	/// <summary>
	/// Default cells read as unset, which is how a cell saved as absent differs from a real zero
	/// vector.
	/// </summary>
	public bool isSet;
	public float x;
	public float y;
	public float z;
	
	public void Fill(Vector3 v3){
		x = v3.x;
		y = v3.y;
		z = v3.z;
		isSet = true;
	}
	public Vector3 V3{
		get{
			return new Vector3(x,y,z);
		}
	}
}
