/*
 * Keeps the player's unlocked cars and chosen car in PlayerPrefs and applies them to the scene.
 * RefreshSettings reloads both saved values and calls SelectCar, which shows one mesh and sets the
 * controller's power and MaxSpeed. It then enables only the selection buttons whose unlock code
 * appears in the saved string. UnlockCar, CarSelect and ClearUnlocked write PlayerPrefs and rely
 * on RefreshSettings, called before or after, to bring the fields back in line with storage.
 * Unlocks are two-character codes joined into one string and checked with substring Contains, and
 * index i of buttons, CarMeshes and the SelectCar cases all refer to the same car.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarManager : MonoBehaviour
{
    /// <summary>
    /// Copy of the saved "unlockedCars" string. RefreshSettings reloads it from PlayerPrefs each
    /// time, so any value assigned to it directly is replaced on the next refresh.
    /// </summary>
    public string Unlocked;

    /// <summary>
    /// One object per car. SelectCar hides every entry and then activates entry N for car N, where
    /// N is 0 to 19.
    /// </summary>
    public GameObject[] CarMeshes;
    /// <summary>
    /// Saved index of the chosen car. SelectCar handles 0 to 19; a value outside that range, or a
    /// car whose code is not unlocked, leaves the current mesh and stats unchanged.
    /// </summary>
    public int SelectedCar;
    /// <summary>
    /// Controller whose power and MaxSpeed SelectCar overwrites with the values for the chosen car.
    /// </summary>
    public CarController contrl;
    /// <summary>
    /// Selection buttons, where button i enables car i. RefreshSettings disables all of them, then
    /// addresses indexes up to 19 when their code is found.
    /// </summary>
    public Button[] buttons;
    /// <summary>
    /// Applies the saved state once at startup, so meshes, stats and buttons match storage before
    /// any UI call.
    /// </summary>
    void Start()
    {
        RefreshSettings();
    }
    /// <summary>
    /// Reloads the saved state and redraws everything from it. ClearUnlocked, CarSelect and
    /// UnlockCar all call it.
    /// </summary>
    public void RefreshSettings()
    {
        // PlayerPrefs returns an empty string for a key that was never saved. On a first run no
        // codes match, so only car 0 stays available.
        Unlocked = PlayerPrefs.GetString("unlockedCars");
        Debug.Log("Cars that are unlocked " + Unlocked);
        // A missing key reads as 0, the car that needs no unlock.
        SelectedCar =  PlayerPrefs.GetInt("SelectedCar");
        
        // Runs before the button pass and reads only Unlocked and SelectedCar, both just loaded
        // above.
        SelectCar();
        // Disable everything first, so a button ends up enabled only if its code is found below,
        // for example after ClearUnlocked.
        for(int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = false;
        }
         // Car 0 needs no code and is always selectable.
         buttons[0].interactable = true;
        // Button index matches car index. For example, finding "1b" enables buttons[4], which
        // lines up with SelectCar case 4 and CarMeshes[4]. Each check is a substring test on the
        // whole saved string.
        if (Unlocked.Contains("1a") == true)
        {
           buttons[1].interactable = true;
        }
        if (Unlocked.Contains("2a") == true)
        {
          buttons[2].interactable = true;
        }
        if (Unlocked.Contains("3a") == true)
        {
          buttons[3].interactable = true;
        }
        if (Unlocked.Contains("1b") == true)
        {
          buttons[4].interactable = true;
        }
        if (Unlocked.Contains("2b") == true)
        {
          buttons[5].interactable = true;
        }
        if (Unlocked.Contains("3b") == true)
        {
          buttons[6].interactable = true;
        }
        if (Unlocked.Contains("4b") == true)
        {
          buttons[7].interactable = true;
        }
        if (Unlocked.Contains("5b") == true)
        {
          buttons[8].interactable = true;
        }
        if (Unlocked.Contains("6b") == true)
        {
          buttons[9].interactable = true;
        }
        if (Unlocked.Contains("7b") == true)
        {
          buttons[10].interactable = true;
        }
        if (Unlocked.Contains("8b") == true)
        {
          buttons[11].interactable = true;
        }
        if (Unlocked.Contains("9b") == true)
        {
          buttons[12].interactable = true;
        }
        if (Unlocked.Contains("1c") == true)
        {
          buttons[13].interactable = true;
        }
        if (Unlocked.Contains("2c") == true)
        {
          buttons[14].interactable = true;
        }
        if (Unlocked.Contains("3c") == true)
        {
          buttons[15].interactable = true;
        }
        if (Unlocked.Contains("4c") == true)
        {
          buttons[16].interactable = true;
        }
        if (Unlocked.Contains("5c") == true)
        {
          buttons[17].interactable = true;
        }
        if (Unlocked.Contains("6c") == true)
        {
          buttons[18].interactable = true;
        }
        if (Unlocked.Contains("7c") == true)
        {
          buttons[19].interactable = true;
        }

    }
    /// <summary>
    /// Resets progress. It overwrites the saved codes so none match, puts the selection back on car
    /// 0, saves, and refreshes so meshes and buttons update at once.
    /// </summary>
    public void ClearUnlocked()
    {
        PlayerPrefs.SetString("unlockedCars" , " ");
        PlayerPrefs.SetInt("SelectedCar" , 0);
        PlayerPrefs.Save();
        RefreshSettings();
    }
    /// <summary>
    /// Appends one code to the saved list. It neither checks for duplicates nor refreshes
    /// afterwards; CaseManager rerolls codes that are already present and calls RefreshSettings
    /// itself after this call.
    /// </summary>
    public void UnlockCar(string car)
    {
        // Reload first so the append builds on the stored string rather than an outdated field.
        // For example, stored "1a" plus "2b" saves "1a2b".
        RefreshSettings();
        PlayerPrefs.SetString("unlockedCars" , Unlocked + car);
        PlayerPrefs.Save();

    }
    /// <summary>
    /// Stores the chosen index and reapplies it. A locked index is still saved, but SelectCar
    /// ignores it, so the previous mesh and stats remain.
    /// </summary>
    public void CarSelect(int car)
    {
        PlayerPrefs.SetInt("SelectedCar" , car);
        PlayerPrefs.Save();
        RefreshSettings();
    }
    /// <summary>
    /// Checks each case in turn; at most one matches because SelectedCar holds a single value. A
    /// matching case hides every mesh, sets power and MaxSpeed, and shows only
    /// CarMeshes[SelectedCar]. If nothing matches, nothing changes.
    /// </summary>
    public void SelectCar()
    {
      // Car 0 has no unlock code, so this case runs whenever it is selected, with power 500 and
      // MaxSpeed 2400.
      if (SelectedCar == 0)
      {

            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 500f;
            contrl.MaxSpeed = 2400f;
            CarMeshes[0].SetActive(true);
      }
        // Cars 1 to 19 apply only if their code is in Unlocked. Each uses the same code that
        // RefreshSettings checks for the button with that index.
        if (SelectedCar == 1 && Unlocked.Contains("1a"))
        {

            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 400f;
            contrl.MaxSpeed = 2100f;
            CarMeshes[1].SetActive(true);
        }    
        if (SelectedCar == 2 && Unlocked.Contains("2a"))
        {
            
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 700f;
            contrl.MaxSpeed = 3000f;
            CarMeshes[2].SetActive(true);
        }    
        if (SelectedCar == 3 && Unlocked.Contains("3a"))
        {
           
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 750f;
            contrl.MaxSpeed = 3200f;
            CarMeshes[3].SetActive(true);
        }    
        if (SelectedCar == 4 && Unlocked.Contains("1b"))
        {
    
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 800f;
            contrl.MaxSpeed = 3000f;
            CarMeshes[4].SetActive(true);
        }    
        // Example: SelectedCar 5 with "2b" unlocked hides all meshes, sets power 600 and MaxSpeed
        // 2900, and shows CarMeshes[5].
        if (SelectedCar == 5 && Unlocked.Contains("2b"))
        {
            
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
           contrl.power = 600f;
            contrl.MaxSpeed = 2900f;
            CarMeshes[5].SetActive(true);
        }
        if (SelectedCar == 6 && Unlocked.Contains("3b"))
        {
            
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 500f;
            contrl.MaxSpeed = 2700f;
            CarMeshes[6].SetActive(true);
        }
        if (SelectedCar == 7 && Unlocked.Contains("4b"))
        {
           
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 800f;
            contrl.MaxSpeed = 3100f;
            CarMeshes[7].SetActive(true);
        }
        if (SelectedCar == 8 && Unlocked.Contains("5b"))
        {
    
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 500f;
            contrl.MaxSpeed = 2700f;
            CarMeshes[8].SetActive(true);
        }    
        if (SelectedCar == 9 && Unlocked.Contains("6b"))
        {
      
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 600f;
            contrl.MaxSpeed = 2800f;
            CarMeshes[9].SetActive(true);
        }    
        if (SelectedCar == 10 && Unlocked.Contains("7b"))
        {
            
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 600f;
            contrl.MaxSpeed = 2600f;
            CarMeshes[10].SetActive(true);
        }
        if (SelectedCar == 11 && Unlocked.Contains("8b"))
        {
      
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 650f;
            contrl.MaxSpeed = 2400f;
            CarMeshes[11].SetActive(true);
        }
        if (SelectedCar == 12 && Unlocked.Contains("9b"))
        {
      
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 650f;
            contrl.MaxSpeed = 2800f;
            CarMeshes[12].SetActive(true);
        }
        if (SelectedCar == 13 && Unlocked.Contains("1c"))
        {
           
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 400f;
            contrl.MaxSpeed = 2500f;
            CarMeshes[13].SetActive(true);
        }    
        if (SelectedCar == 14 && Unlocked.Contains("2c"))
        {
            
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 620f;
            contrl.MaxSpeed = 2800f;
            CarMeshes[14].SetActive(true);
        }    
        if (SelectedCar == 15 && Unlocked.Contains("3c"))
        {
  
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 650f;
            contrl.MaxSpeed = 3000f;
            CarMeshes[15].SetActive(true);
        }    
        if (SelectedCar == 16 && Unlocked.Contains("4c"))
        {
       
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 900f;
            contrl.MaxSpeed = 2300f;
            CarMeshes[16].SetActive(true);
        }
        if (SelectedCar == 17 && Unlocked.Contains("5c"))
        {
  
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 1100f;
            contrl.MaxSpeed = 2700f;
            CarMeshes[17].SetActive(true);
        }    
        if (SelectedCar == 18 && Unlocked.Contains("6c"))
        {
       
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 900f;
            contrl.MaxSpeed = 2900f;
            CarMeshes[18].SetActive(true);
        }
        if (SelectedCar == 19 && Unlocked.Contains("7c"))
        {
     
            for (int i = 0; i < CarMeshes.Length; i++)
            {
                CarMeshes[i].SetActive(false);
            }
            contrl.power = 660f;
            contrl.MaxSpeed = 2600f;
            CarMeshes[19].SetActive(true);
        }
    }
    
}
