/*
 * Holds the list of 2D box colliders belonging to a wall block.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class WallBlock : MonoBehaviour {
	public List <BoxCollider2D> boxColliders;
}
