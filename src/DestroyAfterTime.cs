/*
 * Destroys its game object destroyAfterThisTIme seconds after Start runs.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

    public float destroyAfterThisTIme;

    private void Start()
    {
        Destroy(gameObject, destroyAfterThisTIme);
    }
}
