using UnityEngine;

/// <summary>
/// A spawn zone: box cars (NPCAIbox) count themselves into it and out of it, so canSpawn is the
/// number of cars still inside.
/// </summary>
public class NPCzoneState : MonoBehaviour {
	public int canSpawn;
}
