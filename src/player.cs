/*
 * Drives the running figure. It follows a Dreamteck spline once MainMenu signals the start, steers
 * sideways by horizontal mouse drag, and tracks which of eleven body parts are still attached.
 * Each part's enableballs clears a flag here and calls checkdown. Losing both knees, both hips or
 * the pelvis lowers the figure after a short delay. Losing the chest stops both followers,
 * scatters every part and reports failure to reached. regen sets all flags back and rebuilds the
 * parts.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class player : MonoBehaviour
{

    public Animator animator;
    public Dreamteck.Splines.SplineFollower spline;
    public Dreamteck.Splines.SplineFollower cameraspline;
    public GameObject lefthip,
        leftknee,
        righthip,
        rightknee,
        leftarm,
        lefthand,
        rightarm,
        righthand,
        chest,
        pelvis,
        head;
    public float startpoint;
    private float mousex;
    public bool leftkneethere, rightkneethere, righthipthere,lefthipthere,
        leftarmthere, rightarmthere, righthandthere, lefthandthere, chestthere, headthere, pelvisthere;
    public float yvalue;
    public GameObject emptybot;
    public bool firsttouch;
    private Vector3 direction;
    private bool isStart;
    private void Awake()
    {
        // Awake runs before Start, so the menu is shown, MainMenu.NextLevel is called and StartRun
        // is subscribed before this object starts. OnDestroy removes the subscription.
        MainMenu.instance.gameObject.SetActive(true);
        MainMenu.instance.NextLevel();
        MainMenu.instance.startAction += StartRun;
    }
    void Start()
    {
        mousex = 0;
        firsttouch = true;
        yvalue = transform.localPosition.y;
        animator = GetComponent<Animator>();
        // Every part starts attached, and each enableballs clears its own flag when it is hit.
        leftkneethere = rightkneethere = righthipthere = lefthipthere = leftarmthere = rightarmthere = righthandthere = lefthandthere =chestthere = headthere = pelvisthere = true;
        // Both followers stay off until StartRun, so the figure waits at the start.
        spline.enabled = false;
        cameraspline.enabled = false;
        // Parenting the light to the figure makes the light move with it.
        GameObject.Find("Directional Light (1)").transform.parent = transform;
    }

    private void Update()
    {
        if (Input.GetMouseButton(0)&&isStart)
        {
            // Mouse X is this frame's horizontal movement. Scaling by 8 and Deg2Rad turns 2 into
            // about 0.28, and the clamp limits one frame's step to 1.3.
            mousex = Input.GetAxis("Mouse X") * 8f * Mathf.Deg2Rad;
            mousex = Mathf.Clamp(mousex, -1.3f, 1.3f);

            direction += new Vector3(mousex, 0f, 0f);
            // Keeps the total offset within ±1.35 on x, with y and z always 0. For example, 1.2
            // plus a 0.28 step is held at 1.35.
            direction = new Vector3(Mathf.Clamp(direction.x, -1.35f, 1.35f), 0f, 0f);
            spline.motion.offset = direction;
        }
    }
    public void regen()
    {
        leftkneethere = rightkneethere = righthipthere = lefthipthere = leftarmthere = rightarmthere = righthandthere = lefthandthere = chestthere = headthere = pelvisthere = true;
        Debug.Log("yo yo ");
        // backtofull puts the figure back at full height (-.044) after 0.08 s, which undoes any
        // lowering.
        StartCoroutine(backtofull());
        lefthip.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        leftknee.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        righthip.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        rightknee.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        leftarm.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        lefthand.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        rightarm.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        righthand.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        lefthip.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        chest.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        pelvis.transform.GetChild(0).GetComponent<enableballs>().regenarate();
        head.transform.GetChild(0).GetComponent<enableballs>().regenarate();
    }

    /// <summary>
    /// Each lowering coroutine waits 0.08 s, then sets only the local y. Lower values mean more of
    /// the figure is lost: knees -.358, hips -.531, pelvis -.809.
    /// </summary>
    IEnumerator down()
    {
        yield return new WaitForSeconds(.08f);
        transform.localPosition = new Vector3(transform.localPosition.x, -.358f, transform.localPosition.z);
    }
    IEnumerator downtohip()
    {
        yield return new WaitForSeconds(.08f);
        transform.localPosition = new Vector3(transform.localPosition.x, -.531f, transform.localPosition.z);
    }
    IEnumerator downtopelvis()
    {
        yield return new WaitForSeconds(.08f);
        transform.localPosition = new Vector3(transform.localPosition.x, -.809f, transform.localPosition.z);
    }
    IEnumerator backtofull()
    {
        yield return new WaitForSeconds(.08f);
        transform.localPosition = new Vector3(transform.localPosition.x, -.044f, transform.localPosition.z);
    }
    public void checkdown()
    {
        Debug.Log("here here here");
        // The checks are separate, so one call can start several lowering coroutines.
        if (!leftkneethere && !rightkneethere)
        {
            StartCoroutine(down());
            Debug.Log("down");
        }
        if (!righthipthere&& !lefthipthere)
        {
            StartCoroutine(downtohip());
        }
        if (!pelvisthere)
        {
            StartCoroutine(downtopelvis());
        }
        // Losing the chest ends the run. Both followers stop and every part scatters; parts
        // already scattered skip their loop because isthere is false. reached then shows the loss
        // panel after its delay.
        if (!chestthere)
        {
            spline.enabled = false;
            cameraspline.enabled = false;
            lefthip.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            leftknee.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            righthip.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            rightknee.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            leftarm.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            lefthand.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            rightarm.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            righthand.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            lefthip.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            chest.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            pelvis.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            head.transform.GetChild(0).GetComponent<enableballs>().sendballs();
            GetComponent<reached>().playerfail();
        }
    }
    private void OnDestroy()
    {
        MainMenu.instance.startAction -= StartRun;
    }

    /// <summary>
    /// Runs through MainMenu.startAction. It turns on spline following and steering and plays the
    /// run animation.
    /// </summary>
    void StartRun()
    {
        mousex = 0f;
        startpoint= Input.mousePosition.x;
        spline.enabled = true;
        animator.SetTrigger("run");
        cameraspline.enabled = true;
        isStart = true;
    }
}
