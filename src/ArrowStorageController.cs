/*
 * reset destroys every child. Destroy is deferred, so child indices stay valid during the loop.
 */
using UnityEngine;

public class ArrowStorageController : MonoBehaviour {


    public void reset()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Destroy(this.transform.GetChild(i).gameObject);
        }

    }
	
}
