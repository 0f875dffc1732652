/*
 * Base arrow behaviour: checkPosition does nothing and hide deactivates the object; Arrow
 * overrides both.
 */
using UnityEngine;

public class ArrowModelShow : MonoBehaviour
{
    


    public virtual void checkPosition()
    {
        
    }

    public virtual void hide()
    {
        this.gameObject.SetActive(false);
    }



}
