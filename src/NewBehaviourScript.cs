/*
 * Registers itself as the static Instance in Start, so scripts that read Instance before then get
 * null, and spawns a BG_Test prefab from Resources on each A key press.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

    public Transform t;
    static NewBehaviourScript newBehaviourScript;
    public static NewBehaviourScript Instance
    {
        get { return newBehaviourScript; }
        set { newBehaviourScript = value; }
    }
    // Use this for initialization
    void Start () {
       

        newBehaviourScript = this;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A))
        {

            Instantiate(Resources.Load("Prefabs/Scenes/BG_Test"));
          
         

        }

        
    }
}
