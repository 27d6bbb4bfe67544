/*
 * Builds a closed polygon from clicked points, turning each segment into a LineRenderer plus a
 * BoxCollider on a clone of the "Line" object. A new point closes the shape once it falls within
 * 30 units of the first point on both axes, and after that no more points are taken. Points are
 * kept in saveLines so loadSave can replay them, and delete resets everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class makeLine : MonoBehaviour {
	BoxCollider box;
	LineRenderer line;
	GameObject origin;
	GameObject copy;
	Vector2 startOfPoly;
	Vector2 start;
	Vector2 end;
	int countOfPoint;
	GameObject cross;
	bool canMakeMore = true;
	const float sizeOfLastPoint = 30f;

	public List<Vector3> saveLines = new List<Vector3>();

	void Start () {
		origin = GameObject.Find("Line");
		line = GetComponentInChildren<LineRenderer>();
		line.enabled = false;
		box = GetComponentInChildren<BoxCollider>();
		box.enabled = false;
		cross = GameObject.Find("cross");
	}
	
	void doLine(Vector2 pos){
		if(canMakeMore){
			saveLines.Add(new Vector3(pos.x, 0f, pos.y));
			if(countOfPoint == 0){
				line.enabled = false;
				line.SetPosition(0, new Vector3(pos.x, 0f, pos.y));
				start = startOfPoly = pos;
			}else{
				// This is a square test, not a distance: for a first point (0,0), a click at
				// (25,-29) closes the shape but (31,0) doesn't, and a closing segment snaps to the
				// first point.
				if(startOfPoly.x >= pos.x - sizeOfLastPoint && startOfPoly.x <= pos.x + sizeOfLastPoint && startOfPoly.y >= pos.y - sizeOfLastPoint && startOfPoly.y <= pos.y + sizeOfLastPoint){
					canMakeMore = false;
					line.SetPosition(1, new Vector3(startOfPoly.x, 0f, startOfPoly.y));
					end = pos;
				}else{
					line.SetPosition(1, new Vector3(pos.x, 0f, pos.y));
					end = pos;
				}
				line.enabled = true;
				makeBoxCollider();
				copy = Instantiate(origin, Vector3.zero, Quaternion.identity);
				copy.transform.parent = this.transform;
				line = copy.GetComponent<LineRenderer>();
				box = copy.GetComponent<BoxCollider>();
				line.enabled = false;
				box.enabled = false;
				box.size = Vector3.zero;
				// The fresh segment's collider is shrunk and pushed 100 units down so it catches
				// nothing until makeBoxCollider sizes it.
				box.center = new Vector3(0f, -100f, 0f);
				line.SetPosition(0, new Vector3(pos.x, 0f, pos.y));
				start = pos;
			}
			countOfPoint++;
		}
	}

	void makeBoxCollider(){
		Vector2 center = new Vector2( (start.x + end.x) / 2 , (start.y + end.y) / 2 );
		box.size = new Vector3(1000f, 10f, Mathf.Abs(start.y) + Mathf.Abs(start.x) + 2000);
		
		Vector2 r = end-start;
		// Atan2 takes (x,y) so the angle is measured from the +y axis: from (0,0) to (0,100) gives
		// 0 degrees, to (100,0) gives 90.
		float ra = Mathf.Atan2(r.x,r.y)*180/Mathf.PI;	
		
		if(countOfPoint == 1){
			origin.transform.rotation = Quaternion.Euler(0,ra,0);
		}else{
			copy.transform.rotation = Quaternion.Euler(0,ra,0);
		}

		Vector2 A = end-center;		
		// B and C lie 500 units either side of the midpoint, perpendicular to the segment. For
		// (0,0) to (0,100), A is (0,50), B is (-500,50) and C is (500,50); equal distances pick C.
		Vector2 B = new Vector2(-A.y/Mathf.Sqrt(A.x*A.x+A.y*A.y)*500f,A.x/Mathf.Sqrt(A.x*A.x+A.y*A.y)*500f);
		Vector2 C = new Vector2(-A.y/Mathf.Sqrt(A.x*A.x+A.y*A.y)*-500f,A.x/Mathf.Sqrt(A.x*A.x+A.y*A.y)*-500f);
		Vector3 B3 = new Vector3(B.x + center.x, 0, B.y + center.y);
		Vector3 C3 = new Vector3(C.x + center.x, 0, C.y + center.y);
	
		if(countOfPoint == 1){
			if(Mathf.Sqrt(B3.x*B3.x + B3.z*B3.z) > Mathf.Sqrt(C3.x*C3.x + C3.z*C3.z)){
				origin.transform.position = new Vector3(B.x + center.x, 0, B.y + center.y);
			}else{
				origin.transform.position = new Vector3(C.x + center.x, 0, C.y + center.y);
			}
		}else{
			if(Mathf.Sqrt(B3.x*B3.x + B3.z*B3.z) > Mathf.Sqrt(C3.x*C3.x + C3.z*C3.z)){
				copy.transform.position = new Vector3(B.x + center.x, 0, B.y + center.y);
			}else{
				copy.transform.position = new Vector3(C.x + center.x, 0, C.y + center.y);
			}
		}

		box.center = Vector3.zero;
		box.enabled = true;
	}

	/// <summary>
	/// Keeps only children named "Line", then restores that origin segment as the active one and
	/// tells the cross to "show" again.
	/// </summary>
	void delete(){
		foreach (Transform t in this.transform) {
			if(t.transform.name.CompareTo("Line") != 0){
				Destroy(t.gameObject);
			}
		}
		canMakeMore = true;
		line = origin.GetComponent<LineRenderer>();
		box = origin.GetComponent<BoxCollider>();
		line.SetPosition(0, Vector3.zero);
		line.SetPosition(1, Vector3.zero);
		line.enabled = false;
		box.enabled = false;
		countOfPoint = 0;
		saveLines.Clear();
		cross.BroadcastMessage("show");
	}
}
