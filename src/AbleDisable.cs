/*
 * Each call to Enable switches myobject between active and inactive, based on its activeSelf flag.
 */
using UnityEngine;

public class AbleDisable : MonoBehaviour
{
    public GameObject myobject;
	
    public void Enable()
    { 
        if(myobject.activeSelf)
        {
            myobject.SetActive(false);
        }
        else
        {
            myobject.SetActive(true);
        }
    }
}
