/*
 * Handles menu navigation: public methods load each minigame scene by name or by build index, and
 * the toggle methods flip a bool and show or hide the matching panel. Awake keeps the first
 * instance in the static property and destroys the game object of any later one. Start checks
 * whether the active scene is named SampleScene; there it shows the map and points panels and
 * builds the inventory slots, and elsewhere it hides both panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NavigationScript : MonoBehaviour
{
    public static NavigationScript instance { get; private set; }

    [SerializeField]
    private GameObject toMainMenu_holder;

    [SerializeField]
    private GameObject mainMenuOnly_holder;

    private Scene scene;

    /// <summary>
    /// Starts false, so the first toggle call activates the panel.
    /// </summary>
    private bool showMainMenu_holder;

    private bool isMainMenu;

    public bool IsMainMenu
    {
        get { return isMainMenu; }
    }

    [SerializeField]
    private GameObject settings_holder;

    private bool showSettings_holder;


    [SerializeField]
    private GameObject map_holder;


    [SerializeField]
    private GameObject inventory_holder;

    private bool showInventory_holder;

    // Inventory
    [SerializeField]
    private Transform inventorySlot_template;

    [SerializeField]
    private Transform inventoryTransform;

    [SerializeField]
    private GameObject help_button_mainMenu;

    [SerializeField]
    private GameObject helpInfo_holder;

    private bool isHelpOn;

    [SerializeField]
    private GameObject pointsVisibility_holder;

    void Awake()
        {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // The whole game object of the duplicate is destroyed, along with any other components
            // on it.
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        scene = SceneManager.GetActiveScene();
        if (scene.name == "SampleScene")
        {
            isMainMenu = true;
            map_holder.SetActive(true);
            pointsVisibility_holder.SetActive(true); // points visible only in the main menu
            // Six slots are added each time Start runs in that scene.
            createInventory();
        }
        else
        {
            isMainMenu = false;
            map_holder.SetActive(false);
            pointsVisibility_holder.SetActive(false); // set points invisible during games
        }
    }

    public void StoreGame()
    {
        SceneManager.LoadScene("Kauppapeli");
    }

    public void BuildingGame()
    {
        SceneManager.LoadScene("Kokoamispeli");
    }

    public void CookingGame()
    {
        SceneManager.LoadScene("Kitchen");
    }

    public void BicycleGame()
    {
        SceneManager.LoadScene("Labyrinttipeli");
    }

    public void MemoryGame()
    {
        SceneManager.LoadScene("MuistipeliScene");
    }

    /// <summary>
    /// Loads build index 0; Start only treats it as the main menu if that scene is named
    /// SampleScene.
    /// </summary>
    public void SampleScene()
    {
        SceneManager.LoadScene(0);
    }

    public void WorkoutGame()
    {
        // Loads by build index 6, so reordering scenes in the build settings changes which scene
        // opens.
        SceneManager.LoadScene(6);
    }

    public void BerryPickingGame()
    {
        SceneManager.LoadScene("Instructions_Berry");
    }

    public void toggleToMainMenuView()
    {
        showMainMenu_holder = !showMainMenu_holder;

        // Outside the main menu the toggle drives toMainMenu_holder, and inside it
        // mainMenuOnly_holder; one flag serves both.
        if (isMainMenu == false)
        {
            toMainMenu_holder.SetActive(showMainMenu_holder);
        }
        else
        {
            mainMenuOnly_holder.SetActive(showMainMenu_holder);
        }

    }

    public void toggleSettingsView()
    {
        showSettings_holder = !showSettings_holder;
        settings_holder.SetActive(showSettings_holder);
    }

    public void toggleInventory()
    {
        showInventory_holder = !showInventory_holder;
        inventory_holder.SetActive(showInventory_holder);
    }

    public void createInventory()
    {
        // The template is hidden so that only clones show; clones of a hidden object start hidden,
        // so each one is activated after it is placed.
        inventorySlot_template.gameObject.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            Transform inventorySlotTransform = Instantiate(inventorySlot_template, inventoryTransform);
            RectTransform inventorySlotRectTransform = inventorySlotTransform.GetComponent<RectTransform>();
            // Positions step by one slot, so with i from 0 to 2 slots sit at y 0, 1 and 2 heights.
            inventorySlotRectTransform.anchoredPosition = new Vector2(inventorySlot_template.localPosition.x, i * inventorySlotRectTransform.sizeDelta.y);
            inventorySlotTransform.gameObject.SetActive(true);
        }

        // Lays three more slots along x at the template's local y, giving six slots in all.
        for (int x = 0; x < 3; x++)
        {
            Transform inventorySlotTransform = Instantiate(inventorySlot_template, inventoryTransform);
            RectTransform inventorySlotRectTransform = inventorySlotTransform.GetComponent<RectTransform>();
            inventorySlotRectTransform.anchoredPosition = new Vector2(x * inventorySlotRectTransform.sizeDelta.x, inventorySlot_template.localPosition.y);
            inventorySlotTransform.gameObject.SetActive(true);
        }
    }

    public void toggleHelp()
    {
        isHelpOn = !isHelpOn;
        helpInfo_holder.SetActive(isHelpOn);
    }
}
