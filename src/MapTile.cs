/*
 * Inspector-editable tile entry pairing a type name, prefab and walkability.
 */
using System;
using UnityEngine;

[Serializable]
public class MapTile {
	public string tileType;
	public GameObject prefab;
	public bool isWalkable;
}
