/*
 * Tracks the player's health on a slider and a text label and flashes a screen image when hit.
 * Damage sets a flag that Update reads and clears each frame, so the image shows the flash color
 * for that frame and otherwise fades toward clear while alive. At zero or below, Damage disables
 * the Character movement script once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharHealth : MonoBehaviour
{
    public int currentHealth;
    public int startingHealth = 100;
    public float flashSpeed = 5f;
    public Color flashColor = new Color(1f, 0f, 0f, 0.3f);
    public Slider slider;
    public Image damageImage;
    public Text healthNum;

    private Character charScript;
    private bool isDead;
    private bool damaged = false;

    void Start()
    {
        charScript = GetComponent<Character>();

        healthNum.text = "" + startingHealth;
        currentHealth = startingHealth;
    }

    // Update is called once per frame
    void Update()
    {
        if(damaged)
        {
            damageImage.color = flashColor;
        }
        else if(!isDead)
        {
            damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
        }

        damaged = false;

        healthNum.text = "" + currentHealth;
    }

    public void Damage(int dmg)
    {
        damaged = true;

        currentHealth -= dmg;

        slider.value = currentHealth;

        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;

            charScript.enabled = false;

            // Left at the flash color for good, since Update stops fading it once isDead is set.
            damageImage.color = flashColor;
        }
    }
}
