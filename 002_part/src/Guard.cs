using UnityEngine;

/// <summary>
/// The guard outside town. He watches the gibs beside him; without blood there are none, so he
/// is given an empty object at the same spot to look at instead.
/// </summary>
public class Guard : MonoBehaviour
{
	public void CreateFakeObjectToLookAt()
	{
		// The gibs are placed 0.75 tiles to the guard's right.
		GameObject fakeObject = new GameObject();
		fakeObject.name = "GuardLookTarget";
		fakeObject.transform.parent = transform.parent;
		fakeObject.transform.position = transform.position + new Vector3(0.75f * LevelCreator.GetLevelCreator().scale, 0f, 0f);
		GetComponent<ObjectAlwaysFacesObject>().targetObject = fakeObject;
	}
}
