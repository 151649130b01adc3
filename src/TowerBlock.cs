using UnityEngine;

/// <summary>
/// A block of the tower: isValid once it rests on the tower.
/// </summary>
public class TowerBlock : MonoBehaviour
{
	public bool isValid;
}
