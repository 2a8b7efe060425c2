/*
 * Opens the level chosen by the saved LevelId, then runs its tasks in sibling order. Start
 * activates the level and its first task. Each frame, Update checks whether the active task's
 * GameObject has been deactivated and, if so, enables the next sibling. After the last task, a
 * coroutine waits, freezes time, shows an ad and the win panel with time and level rewards, adds
 * them to Coins and may unlock the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    Transform activeLevel;
    Transform activeTask;
    GameObject winPanel;
    Text time;

    public AudioClip win;

    void Start()
    {
        Transform holder = ((Canvas)FindObjectOfType(typeof(Canvas))).transform;
        time = GameObject.Find("TimeBar").transform.GetComponentInChildren<Text>();
        // The win panel is the third-from-last Canvas child; its children 1 to 4 each hold a Text
        // at child 0, filled when the level is won.
        winPanel = holder.GetChild(holder.childCount-3).gameObject;

        EnableSelectedLevel(PlayerPrefs.GetInt("LevelId", 0));
        EnableFirstTask(activeLevel);
    }

    void Update()
    {
        EnableNextTask(activeLevel);
    }

    void EnableSelectedLevel(int _levelId)
    {
        // LevelId is used as 1-based: level 1 is child 0.
        activeLevel = transform.GetChild(_levelId - 1);
        activeLevel.gameObject.SetActive(true);
    }

    void EnableFirstTask(Transform _selectedLevel)
    {
        activeTask = _selectedLevel.GetChild(0);
        activeTask.gameObject.SetActive(true);
    }

    void EnableNextTask(Transform _selectedLevel)
    {
        // A task counts as finished when something else deactivates its GameObject. A null
        // activeTask stops all further checks.
        if (activeTask != null && !activeTask.gameObject.activeSelf)
        {
            if (activeTask.GetSiblingIndex() < _selectedLevel.childCount - 1)
            {
                activeTask = _selectedLevel.GetChild(activeTask.GetSiblingIndex() + 1);
                activeTask.gameObject.SetActive(true);
            }
            else
            {
                // Win panel function
                activeTask = null;
                // Because activeTask was cleared just above, later Update calls skip this branch
                // and the coroutine starts only once.
                StartCoroutine(WaitForWinPanel(2.5f));
            }
        }
    }

    IEnumerator WaitForWinPanel(float waitTime)
    {
        // WaitForSeconds follows scaled time, and timeScale is still normal here, so the 2.5
        // second wait completes before the game is frozen.
        yield return new WaitForSeconds(waitTime);

        Time.timeScale = 0;
        AdsNetwork.ShowNonIncentiveAd("admob");
        winPanel.SetActive(true);
        winPanel.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = time.text;
        winPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = GetTimeReward(time.text).ToString();
        winPanel.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = GetLevelReward(PlayerPrefs.GetInt("LevelId", 0)).ToString();
        winPanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = (GetTimeReward(time.text) + GetLevelReward(PlayerPrefs.GetInt("LevelId", 0))).ToString();
        // Remaining time "01:30" on level 2 adds 450 + 4000 = 4450 coins.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + GetTimeReward(time.text) + GetLevelReward(PlayerPrefs.GetInt("LevelId", 0)));

        // Only finishing the highest unlocked level raises UnlockedLevels, so replaying earlier
        // levels unlocks nothing.
        if (PlayerPrefs.GetInt("LevelId", 0) == PlayerPrefs.GetInt("UnlockedLevels", 0))
        {
            PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 0) + 1);
        }
        
        GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(win);
    }

    int GetTimeReward(string _remainingTime)
    {
        // Expects "minutes:seconds"; "01:30" gives 90 seconds, times 5 is 450.
        int minutes = int.Parse(_remainingTime.Split(':')[0]);
        int seconds = int.Parse(_remainingTime.Split(':')[1]);

        return (minutes * 60 + seconds) * 5;
    }

    int GetLevelReward(int levelId)
    {
        int unitReward = 2000;
        int reward = 0;

        // Level ids outside 1 to 12 keep a reward of 0.
        switch (levelId)
        {
            case 1:
                reward = unitReward;
                break;
            case 2:
                reward = 2*unitReward;
                break;
            case 3:
                reward = 3*unitReward;
                break;
            case 4:
                reward = 3*unitReward;
                break;
            case 5:
                reward = 4*unitReward;
                break;
            case 6:
                reward = 4*unitReward;
                break;
            case 7:
                reward = 4*unitReward;
                break;
            case 8:
                reward = 4*unitReward;
                break;
            case 9:
                reward = 6*unitReward;
                break;
            case 10:
                reward = 3*unitReward;
                break;
            case 11:
                reward = 5*unitReward;
                break;
            case 12:
                reward = 4*unitReward;
                break;
        }

        return reward;
    }
}
