/*
 * Empty serializable subclass of WiiUDataClass and an empty component.
 */
using UnityEngine;
using System;
using SimpleJSON;

[Serializable]
public class MyiCloudDataClass : WiiUDataClass {
}

public class MyiCloudManager : MonoBehaviour {
}
