using UnityEngine;
using UnityEngine.UI;

public class levelnum : MonoBehaviour
{
    public Text levelnum1,levelnum2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the saved level and the next one; reads 0 and 1 before any level is saved.
        levelnum1.text = PlayerPrefs.GetInt("level").ToString();
        levelnum2.text = (PlayerPrefs.GetInt("level")+1).ToString();
    }
}
