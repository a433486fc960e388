/*
 * A Garment that adds a sleeve sprite to the base garment data.
 */
using UnityEngine;

[System.Serializable]
public class Outfit : Garment {
  public Sprite sleeve;
}
