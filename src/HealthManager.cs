/*
 * Tracks the player's remaining hits, stored only as text like "X10" in the HitsBar label and
 * seeded from the saved BusId. Each collision parses and decrements it. When it reaches zero, the
 * game shows an ad, freezes time, opens the fail panel and plays the fail clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour
{
    Text health;
    GameObject failPanel;

    public AudioClip fail;

    void Start()
    {
        Transform holder = ((Canvas)FindObjectOfType(typeof(Canvas))).transform;
        health = GameObject.Find("HitsBar").transform.GetComponentInChildren<Text>();
        // The fail panel is taken as the second-to-last child of the first Canvas found, so
        // reordering that Canvas changes which object opens.
        failPanel = holder.GetChild(holder.childCount - 2).gameObject;

        SetHealth(PlayerPrefs.GetInt("BusId", 0));
    }

    void SetHealth(int busId)
    {
        // Any other busId leaves the label's existing text as the starting count.
        switch (busId)
        {
            case 1:
                health.text = "X10";
                break;
            case 2:
                health.text = "X15";
                break;
            case 3:
                health.text = "X20";
                break;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // "X10" split on 'X' gives "" and "10", so index 1 holds the count.
        int hits = int.Parse(health.text.Split('X')[1]);

        // Once hits reaches 0, later collisions change nothing, so the fail sequence runs once.
        if (hits >= 1)
        {
            hits--;
            health.text = "X" + hits;

            if (hits == 0)
            {
                AdsNetwork.ShowNonIncentiveAd("admob");
                Time.timeScale = 0;
                failPanel.SetActive(true);
                GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(fail);

            }
        }
    }
}
