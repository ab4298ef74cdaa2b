/*
 * Moves this object from held keys each frame. x spins it 30 degrees about the up axis, y flips it
 * 180 degrees about its x axis, z moves it one unit along its local z, and the right arrow turns
 * it.
 */
using UnityEngine;

public class cubeAnimator : MonoBehaviour
{
    public Animator anim;
    public Quaternion rot;
    GameObject cub2;
    public float turnSpeed = 0.3f;

    // Start is called before the first frame update
    void Start()
    {
        rot = transform.rotation;
        Debug.Log(rot);
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey("x"))
        {
            transform.Rotate(Vector3.up, 30f);
        }

        if (Input.GetKey("y"))
        {
            transform.Rotate(180f,0,0);
        }

        if (Input.GetKey("z"))
        {
            transform.Translate(0,0,1f);
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            // Scaling by deltaTime makes this turn turnSpeed degrees per second, unlike the fixed
            // per-frame steps above.
            transform.Rotate(Vector3.up, -turnSpeed*Time.deltaTime);
        }



    }
}
