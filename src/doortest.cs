using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds a SceneManager field and an empty Start.
/// </summary>
public class doortest : MonoBehaviour {

    SceneManager sm;
    // Use this for initialization
    void Start () {
		
	}
}
