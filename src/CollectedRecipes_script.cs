/*
 * Keeps the player's collected recipe texts, stores them in PlayerPrefs under "SavedRecipes"
 * joined by "###", and runs the recipe-book UI. Start rebuilds the collected list and a list of
 * button names from the saved string. saveRecipe appends the recipe picked by
 * KitchenUI_script.CurrentRecipePath and then changes scene. showButtonHolder unlocks the buttons
 * whose names match. showRecipe opens the pop-up with the recipe whose text contains the clicked
 * button's name, and deleteRecipes wipes everything after a confirming second click.
 */
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CollectedRecipes_script : MonoBehaviour
{
    // recipes as strings
    private string[] realRecipes = new string[]{
            "<b>Kana-caesarsalaatti</b>\r\n    \r\nAinekset:" +
                    "\r\n300g broilerin sisäfilettä\r\n1/4tl suolaa\r\nmustapippuria maun mukaan\r\n300g cosmopolitan- tai roomansalaattia\r\n100g parmesaanilastuja\r\n50g krutonkeja" +

                    "\r\n\r\nKastike:\r\n2dl turkkilaista jogurttia\r\n4 anjovista (vaihtoehtoisesti 1rkl kalakastiketta tai esim Worcesterkastiketta)\r\n2 valkosipulin kynttä\r\n1/2-1rkl sokeria\r\nmustapippuria\r\n    " +

                    "\r\nValmistus:\r\n- Paista broileri öljyssä tai paistomargariinissa pannulla, mausta suolalla ja pippurilla\r\n- Huuhdo ja revi salaatti\r\n- Valmista kastike sekoittamalla kastikeainekset keskenään sauvasekoittimella\r\n- Sekoita salaatti ja osa juustolastuista keskenään, lisää kana ja krutongit sekä ripoittele loput juustolastut annoksen päälle\r\n- Tarjoile kastike joko erikseen salaatin rinnalla tai sekoita annosta kasatessasi salaatin joukkoon",
            
            
            "<b>Uunimunakas</b>\r\n    " +
                "\r\nAinekset:\r\n6 kananmunaa\r\n1 dl kevytmaitoa\r\n1/2dl parmesaaniraastetta\r\n1/2dl hienonnettua basilikaa\r\n1/4 tl suolaa\r\n1/4 tl mustapippuria\r\nn. 1/2 rasiallista kirsikkatomaatteja" +
                
                "\r\n    \r\nValmistus:\r\n- Vatkaa kananmunat kulhossa ja sekoita joukkoon maito, juustoraaste, basilika ja mausteet\r\n- Pese ja halkaise tomaatit\r\n- Vuoraa pieni uunivuoka leivinpaperilla," +
                " halutessaan leivinpaperin voi sivellä kevyesti öljyllä helpottaakseen munakkaan irtoamista\r\n- Kaada munakas vuokaan ja lisää pinnalle halkaistut tomaatit\r\n- Paista 200-asteessa n. 25 minuuttia" +
                " kunnes munakas on hyytynyt\r\n- Koristele halutessasi basilikalla ja parmesaanilla",
            
            
            "<b>Kasvissosekeitto</b>" + "\r\n    " +
                
                "\r\n<u>Ainekset:</u>" +
                "\r\nn. 700 g haluamiasi kasviksia ja juureksia kuten porkkanaa, perunaa, bataattia, lanttua ja palsternakkaa. Myös parsakaali toimii hyvin" +
                "\r\n100 g sipulia (1 sipuli)" +
                "\r\n1 valkosipulinkynsi" +
                "\r\n1 l vettä" +
                "\r\n3 rkl kasvisfondia tai 1 kasviliemikuutio" +
                "\r\n1 tl yrttimaustetta kuten basilikaa, oreganoa ja/tai raakunaa" +
                "\r\n3/4 tl suolaa" +
                "\r\n1/4 tl mustapippuria" +
                "\r\n1-2 dl 15% ruokakermaa" +
                "\r\n1 rkl öljyä" +
                "\r\n    " +
                
                "\r\n<u>Valmistus:</u>" +
                "\r\n- Pese, kuori ja viipaloi kasvikset sekä juurekset suurinpiirtein samankokoisiksi paloiksi" +
                "\r\n- Kuori ja paloittele sipuli sekä valkosipuli" +
                "\r\n- Kuumenna kattilassa öljy ja kuullota kasviksia siinä n. minuutin" +
                "\r\n- Kaada joukkoon vesi, lisää kasvisfondi tai -liemikuutio sekä mausteet \r\n- Kuumenna kiehuvaksi ja keitä n. 30 minuutin ajan tai kunnes kasvikset ovat kokeiltaessa pehmeitä" +
                "\r\n- Ota osa nesteestä erikseen joukosta ja soseuta varovasti jäljelle jäävä keitto sauvasekoittimella tai survimella" +
                "\r\n- Halutessaan keiton voi siivilöidä" +
                "\r\n- Lisää ruokakerma ja loput nesteestä kunnes keitto on haluamasi kaltaista" +
                "\r\n- Kuumenna vielä hetki uudelleen" +
                "\r\n- Keiton voi halutessaan koristella vaikka paahdetuilla auringonkukansiemenillä ja hitusella ruokakermalla",
            
            
            "<b>Uunilohipasta</b>" + "\r\n    " +
                
                "\r\n<u>Ainekset:</u>" +
                "\r\n650 g lohifileetä" +
                "\r\n2 tl sitruunankuorta raastettuna" +
                "\r\n1 tl suolaa" +
                "\r\n1/2 tl mustapippuria" +
                "\r\n2 dl ruokakermaa" +
                "\r\npaloiteltua ruohosipulia oman maun mukaan" +
                "\r\n1/2 dl sitruunamehua" +
                "\r\n80 g parmesaaniraastetta" +
                "\r\n500 g spagettia" +
                "\r\n65 g babypinaattia tai rucolaa" +
                "\r\n    " +
                
                "\r\n<u>Valmistus:</u>" +
                "\r\n- Pyyhi kalan pinta ja poista lohifileestä nahka" +
                "\r\n- Nosta filee uunivuokaan sekä mausta se sitruunankuorella, suolalla ja pippurilla. Kaada lopuksi ruokakerma vuokaan" +
                "\r\n- Paista 200-asteisessa uunissa n. 20 minuuttia" +
                "\r\n- Keitä spagetti pakkauksen ohjeiden mukaisesti, ota hieman keitinvettä talteen ja valuta spagetit hyvin keitettyäsi ne" +
                "\r\n- Lohko lohi paloiksi lusikalla ja lisää joukkoon ruohosipuli, sitruunamehu sekä parmesaaniraaste" +
                "\r\n- Kumoa keitetty ja valutettu spagetti uunivuokaan ja nostele ainekset sekaisin. Notkista tarvittaessa talteenotetulla keitinvedellä" +
                "\r\n- Viimeistele pasta sekoittamalla pinaatti/rucola joukkoon" +
                "\r\n\r\nSaat reseptiin vaihtelua ja terveellisyyttä vaihtamalla spagetin vaikkapa täysjyvä spagettiin tai muuhun täysjyvä pastaan taikka esim. kaura-porkkana pastaan",
            
            
            "<b>Savulohirieskakääröt</b>" +
                
                "\r\n    " +
                
                "\r\n<u>Ainekset:</u>" +
                "\r\n4 rieskaa (tarpeeksi isoja wrapeiksi)" +
                "\r\n1 pieni kerä rapeaa salaattia" +
                "\r\n300 g kylmä- tai lämminsavulohta" +
                "\r\n1/2 kurkku" +
                "\r\n1 purkki raejuustoa (200 g)" +
                "\r\n2 keitettyä kananmunaa" +
                "\r\n1/2 sitruunan mehu" +
                "\r\n1 dl hienonnettua tilliä" +
                "\r\nSuolaa" +
                "\r\nMustapippuria" +
                "\r\n    " +
                
                "\r\n<u>Valmistus:</u>" +
                "\r\n- Puhdista ja revi salaatti paloiksi sekä lohko savulohi paloiksi ja leikkaa kurkku ohuiksi siivuiksi, levitä tasaisesti 4 rieskalle" +
                "\r\n- Murskaa kananmunat ja sekoita raejuuston kanssa, lisää sitruunamehu ja hienonnettu tilli sekä mausta seos hitusella suolalla ja mustapippurilla" +
                "\r\n- Levitä sekoitus rieskoille ja kääri rullaksi, kiepauta rulla elmukelmuun ja laita jääkaappiin vetäytymään" +
                "\r\n- Vetäytyneen wrapin voi halutessaan leikata sopivan kokoisiksi suupaloiksi tai nauttia siltään välipalana",
    };
    
    // recipes that will be added to playerprefs
    private List<string> collectedRecipes = new List<string>();

    /// <summary>
    /// Text component inside the pop-up that receives the full recipe string, including its bold
    /// and underline rich-text tags.
    /// </summary>
    [SerializeField] TextMeshProUGUI showRecipe_text;
    [SerializeField] GameObject showRecipe_object;
    /// <summary>
    /// Every recipe button in the book; each is unlocked by name in setButtonsActive and locked
    /// again in deleteRecipes.
    /// </summary>
    [SerializeField] UnityEngine.UI.Button[] recipeButtons;
    /// <summary>
    /// Parent of the recipe buttons, hidden while a recipe pop-up is open so the two never show
    /// together.
    /// </summary>
    [SerializeField] GameObject button_holder;
    /// <summary>
    /// First space-separated token of each saved recipe, compared against button names. It is only
    /// filled in Start, so a recipe saved during this scene unlocks its button after the next scene
    /// load.
    /// </summary>
    private List<string> buttonName = new List<string>();

    /// <summary>
    /// Confirmation counter for deleteRecipes: 0 means no pending confirmation, 1 means the warning
    /// is showing and the next press deletes.
    /// </summary>
    private int clickedIndex = 0;

    // make sure that the collected recipes are shown after loading
    void Start()
    {
        // if the player has collected recipes, show them
        if (PlayerPrefs.HasKey("SavedRecipes"))
        {
            // The "###" separator must match the one used in saveRecipe's string.Join, otherwise
            // saved recipes would load as one merged entry.
            string[] recipes = PlayerPrefs.GetString("SavedRecipes").Split("###", System.StringSplitOptions.None);
            foreach(string savedRecipe in recipes)
            {
                collectedRecipes.Add(savedRecipe);

                // used to enable new buttons when opening the recipe book
                string[] recipeSplit = savedRecipe.Split(' ', System.StringSplitOptions.None);
                // For the first recipe, the token before the first space is
                // "<b>Kana-caesarsalaatti</b>" followed by a line break, which Trim removes. A
                // button unlocks only if its name equals that string exactly, tags included.
                buttonName.Add(recipeSplit[0].Trim());
            }
        }
    }

    /// <summary>
    /// sceneIndex is the build index loaded after saving, whether or not a new recipe was added.
    /// </summary>
    public void saveRecipe(int sceneIndex)
    {
        // Food_script stores its Random.Range(0, 5) choice here, and that value indexes
        // realRecipes' five entries, 0 to 4. Any other value makes the array access throw.
        int path = KitchenUI_script.instance.CurrentRecipePath;

        // making sure no same recipe is added twice
        if (!collectedRecipes.Contains(realRecipes[path]))
        {
            // The whole recipe text is stored, not an index, so Contains above compares full
            // strings and showRecipe can display the entry directly.
            collectedRecipes.Add(realRecipes[path]);
            // The full list is rewritten each time rather than appended, so PlayerPrefs always
            // holds exactly the in-memory list.
            PlayerPrefs.SetString("SavedRecipes", string.Join("###", collectedRecipes));
            // Writes the prefs to storage before LoadScene tears this object down.
            PlayerPrefs.Save();
        }

        SceneManager.LoadScene(sceneIndex);
    }

    public void deleteRecipes(TextMeshProUGUI text)
    {
        // The first press only arms the deletion; nothing is removed until a second press.
        if (clickedIndex <= 0)
        {
            // The warning goes into the caller's text field, so the same button shows the
            // confirmation prompt.
            text.text = "Oletko varma? Tämä poistaa kaikki keräämäsi reseptit";
            clickedIndex++;
        }
        else
        {
            // Restores the button's original label so the next press starts the two-step cycle
            // again.
            text.text = "Poista reseptit?";
            PlayerPrefs.DeleteKey("SavedRecipes");
            // Both in-memory lists are cleared along with the key, otherwise setButtonsActive
            // would re-enable buttons for deleted recipes.
            collectedRecipes.Clear();
            buttonName.Clear();
            foreach(UnityEngine.UI.Button button in recipeButtons)
            {
                // Locks every button, because setButtonsActive only ever enables buttons and never
                // disables them.
                button.interactable = false;
            }
            // Resets the counter so a later delete again needs two presses.
            clickedIndex = 0;
        }
    }

    // used to close the goofflippuri pop up
    public void hideRecipe() {
        // Closing the pop-up brings the button list back, reversing what showRecipe hid.
        showRecipe_object.SetActive(false);
        button_holder.SetActive(true);
    }

    // show the proper recipe in the pop up
    public void showRecipe(UnityEngine.UI.Button btn) {
        // Uses substring matching, so the button name only needs to appear somewhere in the recipe
        // text. If several recipes contain it, each match overwrites the text and the last one
        // stays shown.
        foreach(string recipe in collectedRecipes) {
            if (recipe.Contains(btn.name)) {
                // The holder is hidden only when a match is found, so a button with no collected
                // recipe leaves the book unchanged.
                button_holder.SetActive(false);
                showRecipe_text.text = recipe;
                showRecipe_object.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Called when the book opens or closes. Buttons are refreshed each time so names loaded in
    /// Start take effect.
    /// </summary>
    public void showButtonHolder(bool isOpen) {
        button_holder.SetActive(isOpen);
        setButtonsActive();
    }

    /// <summary>
    /// Compares every button against every saved name, so cost grows with buttons times names.
    /// Duplicate names are harmless because they set the same flag.
    /// </summary>
    private void setButtonsActive() {
        foreach(UnityEngine.UI.Button button in recipeButtons) {
            foreach(string nameOf in buttonName) {
                if (button.name == nameOf) {
                    // Enables but never disables, so a button unlocked earlier stays unlocked
                    // until deleteRecipes runs.
                    button.interactable = true;
                }
            }
        }
    }
}
