/*
 * Manages one body part made of ball objects that share a parent with this object. Start records
 * each ball's object, local position and material. A hit from a red-tagged collider clears the
 * part's flag on the player, has the player check for collapse, and detaches the balls as loose
 * physics bodies. regenarate rebuilds the balls from the recorded positions and materials, and a
 * regen-tagged trigger restores the whole player. isthere tracks whether the part is attached, and
 * gone tracks whether its balls were scattered.
 */
using System.Collections.Generic;
using UnityEngine;

public class enableballs : MonoBehaviour
{
    public GameObject ball;
    public List<GameObject> balls;
    public int count;
    public List<Vector3> poss;
    public List<Material> mat;
    public GameObject cap;
    public bool isthere,gone;
    public Material m1;
    public GameObject player;
    void Start()
    {
        isthere = true;
        gone = false;
        count = transform.parent.childCount;
        cap = transform.parent.gameObject;
        // Child 0 is this object, since player finds this component with GetChild(0), so starting
        // at 1 collects only the balls. With 5 children, each list gets 4 entries in child order.
        for (int i = 1; i < count; i++)
        {
            balls.Add(cap.transform.GetChild(i).gameObject);
            poss.Add(cap.transform.GetChild(i).localPosition);
            // The renderer's own material instance is kept here and given back to each rebuilt
            // ball.
            mat.Add(cap.transform.GetChild(i).GetComponent<MeshRenderer>().material);
        }
    }
    private void Update()
    {
    }
    public void OnTriggerEnter(Collider other)
    {
        // isthere makes the part react only once until it is rebuilt. The parent's name picks
        // which flag on the player to clear.
        if (other.gameObject.tag == "red" && isthere)
        {
           
            if (gameObject.transform.parent.name == "chestPART")
            {
                GameObject.Find("player").GetComponent<player>().chestthere = false;
            }
            if (gameObject.transform.parent.name == "headPART")
            {
                GameObject.Find("player").GetComponent<player>().headthere = false;
            }
            if (gameObject.transform.parent.name == "leftarmPART")
            {
                GameObject.Find("player").GetComponent<player>().leftarmthere = false;
            }
            if (gameObject.transform.parent.name == "lefthandPART")
            {
                GameObject.Find("player").GetComponent<player>().lefthandthere = false;
            }
            if (gameObject.transform.parent.name == "lefthipPART")
            {
                GameObject.Find("player").GetComponent<player>().lefthipthere = false;
            }
            if (gameObject.transform.parent.name == "leftkneePART")
            {
                GameObject.Find("player").GetComponent<player>().leftkneethere = false;
            }
            if (gameObject.transform.parent.name == "pelvisPART")
            {
                GameObject.Find("player").GetComponent<player>().pelvisthere = false;
            }
            if (gameObject.transform.parent.name == "rightarmPART")
            {
                GameObject.Find("player").GetComponent<player>().rightarmthere = false;
            }
            if (gameObject.transform.parent.name == "righthandPART")
            {
                GameObject.Find("player").GetComponent<player>().righthandthere = false;
            }
            if (gameObject.transform.parent.name == "righthipPART")
            {
                GameObject.Find("player").GetComponent<player>().righthipthere = false;
            }
            if (gameObject.transform.parent.name == "rightkneePART")
            {
                GameObject.Find("player").GetComponent<player>().rightkneethere = false;
            }
            // checkdown runs first so it sees the cleared flag. If the chest is gone, it calls
            // sendballs on this part too, which sets isthere false, so the next line skips its
            // loop.
            GameObject.Find("player").GetComponent<player>().checkdown();
            sendballs();
        }

        if (other.gameObject.tag == "regen")
        {
            Destroy(other.gameObject);
            // player.regen calls regenarate on the parts, including this one.
            GameObject.Find("player").GetComponent<player>().regen();
            if (AudioManager.instance)
            {
                AudioManager.instance.Play("regen");
                // The vibration only fires when an AudioManager exists.
                MainMenu.instance.Vibrations();
            }
                
            Debug.Log("regen");
        }
    }

    public void sendballs()
    {
        if (isthere)
        {
            for (int i = 0; i < count-1; i++)
            {
                // Unparenting the ball and adding a Rigidbody and collider let it fall freely.
                // balls keeps pointing at these loose objects until regenarate clears the list.
                balls[i].transform.parent = null;
                balls[i].AddComponent<Rigidbody>();
                balls[i].AddComponent<SphereCollider>();
            }
        }
        isthere = false;
        gone = true;
    }

    /// <summary>
    /// Rebuilds only when the balls were scattered; otherwise it just marks the part as present
    /// again.
    /// </summary>
    public void regenarate()
    {
        if (gone)
        {
            balls.Clear();
            for (int i = 0; i < count-1; i++)
            {
                // poss holds local positions, so the ball first appears at that point in world
                // space. Setting localPosition after parenting moves it into place on the part.
                GameObject newball = Instantiate(ball, poss[i], Quaternion.identity);
                newball.GetComponent<MeshRenderer>().material = m1;
                newball.transform.parent = transform.parent;
                newball.transform.localPosition = poss[i];
                newball.GetComponent<MeshRenderer>().material = mat[i];
                balls.Add(newball);
            }
            gone = false;
        }
        isthere = true;
    }
}
