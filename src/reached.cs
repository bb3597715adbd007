/*
 * Shows run progress and the end-of-level panels. Awake takes the slider and the win and loss
 * panels from MainMenu's children. Start sets the slider's maximum to the starting distance to
 * finalline, and Update fills the slider as that distance shrinks. A goal-tagged trigger stops the
 * slider and shows pop, then the win panel. player.checkdown calls playerfail, which shows the
 * loss panel two seconds later. Both endings request an interstitial through AndroidTool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class reached : MonoBehaviour
{
    public GameObject sliderholder;
    public Animator animator;

    public Slider progressSlider;
    public GameObject finalline;
    public bool isRunning;

    public GameObject winpanel;
    public GameObject losspanel;
    public GameObject camera;
    public GameObject pop;
    private void Awake()
    {
        progressSlider = MainMenu.instance.transform.Find("slider").GetComponent<Slider>();
        progressSlider.gameObject.SetActive(true);

        winpanel = MainMenu.instance.transform.Find("winpanel").gameObject;
        losspanel = MainMenu.instance.transform.Find("loss").gameObject;
    }
    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
       winpanel.SetActive(false);
       losspanel.SetActive(false);
        isRunning = true;
        animator = GetComponent<Animator>();
        // The distance is measured once, here. For example, 50 units to the line gives maxValue
        // 50.
        progressSlider.maxValue = Vector3.Distance(transform.position, finalline.transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (isRunning)
        {
            // At 20 units away the slider shows 50 - 20 = 30. Being farther away than at the start
            // would give a negative value, which the slider clamps to its minimum.
            progressSlider.value = progressSlider.maxValue - Vector3.Distance(transform.position, finalline.transform.position);
                }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "goal")
        {
            // Stopping isRunning freezes the slider value before the slider is hidden.
            isRunning = false;
            animator.SetTrigger("win");
            progressSlider.gameObject.SetActive(false);
            StartCoroutine(onwinpanel());
        }
    }


    IEnumerator onwinpanel()
    {
        
        // After 0.5 s pop appears, and 1 s later the win panel, interstitial and sound follow.
        yield return new WaitForSeconds(0.5f);
        pop.SetActive(true);
        yield return new WaitForSeconds(1f);
        winpanel.SetActive(true);
        AndroidTool.single.InsertFunc();
        if (AudioManager.instance)
        {
            AudioManager.instance.Play("levelcom");
            MainMenu.instance.Vibrations();
        }
    }

    public void playerfail()
    {
        StartCoroutine(onlosspanel());
        // The sound and vibration start at once, while the loss panel waits two seconds.
        if (AudioManager.instance)
        {
            AudioManager.instance.Play("levelfail");
            MainMenu.instance.Vibrations();
        }
            
    }

    IEnumerator onlosspanel()
    {
        yield return new WaitForSeconds(2f);
        AndroidTool.single.InsertFunc();
        losspanel.SetActive(true);
    }
}
