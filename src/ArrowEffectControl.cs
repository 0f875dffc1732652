/*
 * Keeps a static reference to the most recently awoken instance. ChangeMat instantiates the
 * equipped effect prefab under this object, set back 0.13 on z for arrow indices up to 3. hide and
 * reset toggle that instance and need ChangeMat to have run first.
 */
using UnityEngine;

public class ArrowEffectControl : MonoBehaviour {

    public static ArrowEffectControl instance;
    private float _EmissionRate;
    private ParticleSystem _ps;
    private float _startSpeed;
    bool flag_hideEffect;
    private TrailRenderer trail;
    public Material[] texiaoMats;
    private ParticleSystem mist;
    private ParticleSystem.MainModule _mist;
    private ParticleSystem mistbody;
    private ParticleSystem.MainModule _mistbody;

    public GameObject[] effect;
    private GameObject effectCache;

    void Awake()
    {
        instance = this;
    }

    public void hide()
    {
             effectCache.SetActive(false);
    }
    public void reset()
    {
             effectCache.SetActive(true);
    }
    public void ChangeMat()
    {
        // Each call adds a new instance, and only the newest is kept for hide and reset.
        effectCache = GameObject.Instantiate<GameObject>(effect[GameDate.daoju_TexiaoEquipped]);
        effectCache.transform.SetParent(this.transform);

        if(GameDate.arrowEquipped <= 3)
        {
      
           effectCache.transform.localPosition = new Vector3(0f,0f,-.13f);
        }
        else
        {
            effectCache.transform.localPosition = Vector3.zero;
        }

        effectCache.transform.localEulerAngles = Vector3.zero;


    }

}
