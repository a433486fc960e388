/*
 * A serializable Garment subtype that adds no members of its own.
 */
using UnityEngine;

[System.Serializable]
public class Pants : Garment {

}
