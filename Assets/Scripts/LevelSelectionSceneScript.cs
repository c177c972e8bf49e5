/*
 * Lets the player pick a level from clickable pictures, gated by a count of unlocked levels kept
 * in PlayerPrefs under "levels". Clicking an unlocked picture stores a derived level number and
 * loads the gameplay scene, while clicking a locked one shows a dialog. A store component added at
 * startup can unlock every level. Its success callback then updates the saved count, the lock
 * overlays and the buy button together.
 */
using UnityEngine;

public class LevelSelectionSceneScript : MonoBehaviour
{

    StoreScript storeScript;
    public AudioClip sound_touch;
    RaycastHit hit;
    public GameObject[] LevelPictures;
    public GameObject levelLockedDialogue;
    public GameObject[] Locks;
    public GameObject Backbutton;
    public GameObject loading;
    int unlockedLevels;
    /// <summary>
    /// Also the count written to "levels" after a purchase, and the count at which the buy button
    /// is hidden at startup.
    /// </summary>
    int totalLevels = 21;
    int selectedLevel;
    bool isInAppPurchasing;
    bool isPurchaseDone;

    void Start()
    {

        storeScript = gameObject.AddComponent<StoreScript>();
		
        storeScript.SuccessfullPurchase_Event += StoreSuccessfullPurchaseEventListener;
        storeScript.FailPurchase_Event += FailPurchaseEventListener;

        if (PlayerPrefs.GetInt("levels", 0) < totalLevels)
        {
            GameObject.Find("BuyButton").GetComponent<DialogButton>().TouchDown_Click_Event += BuyButton_OnClick;
        }
        else
        {
            GameObject.Find("BuyButton").SetActive(false);
        }
		
        // A missing or zero count is raised to 1 so the first level is playable on a first launch.
        if(PlayerPrefs.GetInt("levels",0) == 0)
        {
            PlayerPrefs.SetInt("levels",1);
        }

        unlockedLevels = PlayerPrefs.GetInt("levels");
       LevelLockDisplay(unlockedLevels);
    }

    void Update()
    {
        // Clicks are ignored while a purchase is pending. Both purchase listeners clear this flag.
        if (isInAppPurchasing) return;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hit))
            {
                for (int i = 0; i < LevelPictures.Length; i++)
                {
                    if (hit.collider.gameObject == LevelPictures[i].gameObject)
                    {
                        // A picture's array index is its level index, and LevelLockDisplay uses
                        // the same index into Locks, so both arrays must be in level order.
                        CheckLevelLocked(i);
                    }

                }

            }

            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == levelLockedDialogue.transform.GetChild(0).gameObject)
            {
                Debug.Log("dissappear");
                audio.PlayOneShot(sound_touch);
                levelLockedDialogue.SetActive(false);
            }

            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == Backbutton)
            {
                audio.PlayOneShot(sound_touch);
                Application.LoadLevel(0);
            }


        }
    }
    public void sound_click()
    {
        audio.PlayOneShot(sound_touch);
    }
    public void StoreSuccessfullPurchaseEventListener(string productId)
    {
        print("jbkjbk");
        isInAppPurchasing = false;
        isPurchaseDone = true;
        PlayerPrefs.SetInt("levels",totalLevels);
        unlockedLevels = totalLevels;
        GameObject.Find("BuyButton").SetActive (false);
       LevelUnLockDisplay(unlockedLevels);
        print("All Levels Purchased!");
        if (Application.platform == RuntimePlatform.Android)
        {
            FlurryAgent.Instance.logEvent("Levels Purchased");
        }
        else
        {
            FlurryAgent.Instance.logEvent("Levels Purchased");
        }
    }
    public void FailPurchaseEventListener()
    {
        isInAppPurchasing = false;
    }

    private void BuyButton_OnClick(GameObject sender)
    {
        if (unlockedLevels >= totalLevels) return;
        storeScript.PurchaseProduct("heavy_truck_driver_unlock_levels");
    }

    public void CheckLevelLocked(int levelIndex)
    {
        audio.PlayOneShot(sound_touch);
        if (levelIndex < unlockedLevels)
        {
            // Stores the index plus 4, so picture 0 saves level 4. With 3 levels unlocked, indices
            // 0 to 2 pass the check above.
            PlayerPrefs.SetInt("level",levelIndex+4);
			PlayerPrefs.Save();
            loading.SetActive(true);
            Application.LoadLevel(2);
        }
        else
        {
            levelLockedDialogue.SetActive(true);
        }
    }

    public void LevelLockDisplay(int unlockedCount)
    {
        // Locks from unlockedCount upward are shown. Lower ones keep the state the scene gave
        // them.
        for (int i = unlockedCount; i < Locks.Length; i++)
        {
            Locks[i].SetActive(true);
        }
    }

    public void LevelUnLockDisplay(int unlockedCount)
    {
        for (int i = 0; i < Locks.Length; i++)
        {
            Locks[i].SetActive(false);
        }

    }
}
