using UnityEngine;

public class Test : MonoBehaviour {

    public Transform g22;
    // Use this for initialization
    void Start () {
        // This depends on NewBehaviourScript.Start having run first. Unity does not guarantee the
        // order of Start calls between objects.
        g22 = NewBehaviourScript.Instance.t;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
