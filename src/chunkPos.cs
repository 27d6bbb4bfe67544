/*
 * Per-block record: chunk coordinate, block type index, and its paired door half.
 */
using UnityEngine;

public class chunkPos : MonoBehaviour
{
    public Vector3 cord;
    public int indexOfBlock;
    public GameObject door;


}
