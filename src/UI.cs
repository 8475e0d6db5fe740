using UnityEngine;

/// <summary>
/// Keeps no data, and both Unity callbacks are empty.
/// </summary>
public class UI : MonoBehaviour {

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
