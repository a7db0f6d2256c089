using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Scene-wide UI controller reached through the static instance; a second copy destroys itself in
/// Awake.
/// </summary>
public class KitchenUI_script : MonoBehaviour
{
    [SerializeField] GameObject helpInfoHolder;
    [SerializeField] GameObject turnButtonHolder;
    [SerializeField] GameObject backButton;
    [SerializeField] GameObject recipeBook;    
    [SerializeField] GameObject closeGameHolder;
    [SerializeField] GameObject victoryScreen;
    [SerializeField] TextMeshProUGUI[] ingredientText;
    [SerializeField] TextMeshProUGUI recipeName;
    [SerializeField] GameObject infoPrompt_holder;
    [SerializeField] TextMeshProUGUI helpText;
    [SerializeField] TextMeshProUGUI pointsText;
    [SerializeField] GameObject gameLost_holder;

    private bool isHelpOn  = false;
    private bool isHelpTextOn = false; 
    private bool isPlayerAtOven = false; // used to communicate that player is at oven
    private bool isGameWon = false; // used to communicate that game was completed
    private int currentRecipePath; // used to find the path of the current recipe to save it
    private int shownTexts; // counts the messages shown, so only the newest one hides the holder
    /// <summary>
    /// Points start at 7, go up by 3 per addPoint and down by 1 per decreasePoint, never below 0.
    /// </summary>
    private int currentPoints = 7;

    public static KitchenUI_script instance {get; private set;}

    public bool IsHelpTextOn {
        set {this.isHelpTextOn = value;}
    }
    public bool IsPlayerAtOven {
        set {this.isPlayerAtOven = value;}
    }
    public bool IsGameWon {
        set {this.isGameWon = value;}
    }
    
    public int CurrentRecipePath {
        get {return currentRecipePath;}
        set {this.currentRecipePath = value;}
    }

    void Awake() {
        if(instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }

    }

    void Start()
    {  
        
    }

    // update text in help holder if it is on
    void Update() {
        pointsText.text = currentPoints.ToString();
        
        // The flags are one-shot requests set by other scripts and cleared here once the message
        // coroutine starts.
        if(isHelpTextOn) {
            StartCoroutine(showText("Kaikki ainekset kerätty, siirry hellan luo."));
            isHelpTextOn = false;
        }

        if(isPlayerAtOven) {
            StartCoroutine(showText("Paina raaka-ainetta, pidä pohjassa ja raahaa sormella kattilaan."));
            isPlayerAtOven = false;
        }

        if(isGameWon) {
            StartCoroutine(showText("Hienoa, läpäisit kentän! Siirrytään voittoruutuun."));
            toggleGameWon();
            isGameWon = false;
        }

        // Checked every frame, so the lost screen appears whenever points reach zero and is never
        // hidden here.
        if(currentPoints == 0) {
            gameLost_holder.SetActive(true);
        }
    }

    // toggle 'v' button in the left side of the screen
    public void showHelp() {
        isHelpOn = !isHelpOn;
        helpInfoHolder.SetActive(isHelpOn);
    }

    // show text when player is going to the oven
    private IEnumerator showText(string text) {
        helpText.text = text;
        int shownText = ++shownTexts;

        infoPrompt_holder.SetActive(true);
        // Overlapping calls share one holder, so a message hides it only if no newer one came.
        yield return new WaitForSeconds(5f);
        if(shownText == shownTexts) {
            infoPrompt_holder.SetActive(false);
        }

    }

    // public method used toshowText
    public void showHelpText(string text) {
        StartCoroutine(showText(text));
    }

    // methods for adding and decreasing points (from correct and wrong answer in quiz scene)
    public void addPoint() {
        currentPoints = currentPoints + 3;
    }
    public void decreasePoint() {
        if(currentPoints != 0) {
            currentPoints--;
        }
    }

    // hiding turn left and right buttons when player is at the oven
    public void hideRotationButtons() {
        turnButtonHolder.SetActive(false);
        backButton.SetActive(true);
    }

    public void hidebackButton() {
        turnButtonHolder.SetActive(true);
        backButton.SetActive(false);
    }

    // method for adding food items into the recipe book, sets the name of food and activates the holders for them
    public void addToRecipeBook(System.Collections.Generic.List<string> recipe, string nameOfRecipe) {
        // ingredientText needs at least as many entries as the recipe list, six here, or indexing
        // throws.
        for(int i = 0; i < recipe.Count; i++) {
            ingredientText[i].text = recipe[i];
            ingredientText[i].gameObject.SetActive(true);
        }

        recipeName.text = nameOfRecipe;
    }

    // setting the color of the collected foods when they are collected
    public void foodCollectedCheck(int index) {
        ingredientText[index].faceColor = new Color(0.4f, 0.6f, 0.4f);
    }

    public void toggleRecipeBook(bool isOpen) {
        recipeBook.SetActive(isOpen);
    }

    // leave game, go back to main menu when pressed 'yes'
    public void leaveGame() {
        SceneManager.LoadScene(0);
    }

    // activate leave window, when pressed 'no' or 'x' SetActive(isActive) will be set to false
    public void toggleLeaveGame(bool isActive) {
        closeGameHolder.SetActive(isActive);
    }

    // used in 'try again!' button in the victory screen
    public void loadSceneAgain() {
        SceneManager.LoadScene(3);
    }

    // victory screen active -> new window appearing in the middle of the screen
    public void toggleGameWon() {
        victoryScreen.SetActive(true);
    }
}
