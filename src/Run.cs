using UnityEngine;

public class Run : MonoBehaviour 
{
    public Transform TargetObject;
    // Use this for initialization
    void Start () 
    {
        if (TargetObject!=null)
        {
            // The destination is set only once, so later target moves are not followed. A
            // NavMeshAgent must be on this object.
            gameObject.GetComponent<NavMeshAgent>().destination = TargetObject.position;
        }
    }
   
    // Update is called once per frame
    void Update () 
    {
    }

}
