using UnityEngine;
using BBBLevel;
using BBBManager;
using BBBSpawnPrefab;
using BBB.Audio;

/// <summary>
/// Start and Update are empty, so this component has no behaviour.
/// </summary>
public class PrefabManager : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
