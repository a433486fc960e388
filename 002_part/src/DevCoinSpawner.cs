/*
 * Puts one coin at this object's position every second, starting after one second.
 */
using UnityEngine;

public class DevCoinSpawner : MonoBehaviour {

    private void Start () {
        InvokeRepeating ("SpawnCoin", 1f, 1f);
    }

    private void SpawnCoin () {
        PoolManager.Global.PutCoinAtPosition (gameObject.transform.position, 1);
    }
}
