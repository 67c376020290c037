using UnityEngine;
using UnityEngine.UI;

public class ScoringScript : MonoBehaviour
{
    public static int score;
    public static int money;


    Text text;

    // Start is called before the first frame update
    void Start()
    {
        text = gameObject.GetComponent<Text>();
        // Score is reset when this object starts, but money is not, so money carries across
        // restarts.
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        text.text = "Score: " + score;
    }
}
