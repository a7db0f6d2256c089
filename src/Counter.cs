/*
 * Checks the age, weight and height typed into three input fields and, when all are in range,
 * works out a daily protein range and a body mass index. Calculate parses the fields, sets a flag
 * for each, writes the protein and BMI texts, and then either lists what to correct and locks the
 * start button through UIController, or unlocks it and schedules BMIExplained two seconds later to
 * replace the feedback with a BMI category. Awake finds the fields and texts by object name, so
 * those objects must exist in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UIElements;
using UnityEngine.UI;

public class Counter : MonoBehaviour
{
    //calculating the suitable protein intake

    internal float proteinNeedMin;
    /// <summary>
    /// The upper end is always 0.2 above the minimum, whatever the weight.
    /// </summary>
    private float proteinNeedMax;
    /// <summary>
    /// Grams of protein per kilogram of body weight, the first for ages 18 to 63 and the second for
    /// 64 to 120.
    /// </summary>
    private float proteinRecommedationAdult = 1.1f;
    private float proteinRecommedationElderly = 1.2f;

    private float weight;
    private float age;
    private float height;
    private float bmi;

    internal TextMeshProUGUI proteinNeedText;
    internal TextMeshProUGUI bmiText;
    private TMP_InputField setAge;
    private TMP_InputField setWeight;
    private TMP_InputField setHeight;
    private UIController UI;

    private bool correctAge = false;
    private bool correctWeight = false;
    private bool correctHeight = false;

    void Awake()
    {
        proteinNeedText = GameObject.Find("ProteinNeed").GetComponent<TextMeshProUGUI>();
        bmiText = GameObject.Find("BMI").GetComponent<TextMeshProUGUI>();
        setAge = GameObject.Find("SetAge").GetComponent<TMP_InputField>();
        setWeight = GameObject.Find("SetWeight").GetComponent<TMP_InputField>();
        setHeight = GameObject.Find("SetHeight").GetComponent<TMP_InputField>();
        UI = FindObjectOfType<UIController>();
    }

    void Start()
    {
        proteinNeedText.text = "Päivittäinen proteiinintarve : 0 g/vrk";
        UI.feedbackText.text = "";
    }

    /// <summary>
    /// Height must be in metres here; a zero height returns 0, which BMIExplained treats as no
    /// category.
    /// </summary>
    private float CalculateBMI(float weight, float height)
    {
        if (height == 0)
        {
            Debug.LogWarning("Height cannot be zero.");
            return 0;
        }

        return weight/ (height*height);
    }

    public void Calculate()
    {
        // The TryParse results are not checked; text that does not parse leaves 0, which then
        // fails every range check below.
        float.TryParse(setAge.text.Trim(), out float inputAge);
        float.TryParse(setWeight.text.Trim(), out float inputWeight);
        float.TryParse(setHeight.text.Trim(), out float inputHeight);

        age = inputAge;
        weight = inputWeight;
        height = inputHeight;

        // Weight is accepted from 50 to 200 inclusive and gates both the protein and the BMI
        // result.
        if (inputWeight >= 50 && inputWeight <= 200) {
            correctWeight = true;
        } else {
            correctWeight = false;
        }

        // Accepts ages 18 to 120; the inner branches split it at 64 and together cover the same
        // range.
        if (age > 17 && age < 121)
        {
            if (age > 17 && age < 64)
            {
                correctAge = true;
                if (correctWeight)
                {
                    // Example: weight 80 gives 88.00 - 88.20.
                    proteinNeedMin = weight * proteinRecommedationAdult;
                    proteinNeedMax = proteinNeedMin + 0.2f;
                    proteinNeedText.text = "Päivittäinen proteiinintarve : " + proteinNeedMin.ToString("0.00") + " - " + proteinNeedMax.ToString("0.00") + " g per vrk";
                    UI.proteinText.text = proteinNeedText.text;
                }
                
            } else if (age > 63 && age < 121) {
                correctAge = true;
                if (correctWeight)
                {
                // Example: age 64 and weight 70 give 84.00 - 84.20.
                proteinNeedMin = weight * proteinRecommedationElderly;
                proteinNeedMax = proteinNeedMin + 0.2f;
                proteinNeedText.text = "Päivittäinen proteiinintarve : " + proteinNeedMin.ToString("0.00") + " - " + proteinNeedMax.ToString("0.00") + " g per vrk";
                UI.proteinText.text = proteinNeedText.text;
                }
                
            }
        } else 
        {
            correctAge = false;
        }

        // Height is read in centimetres, 70 to 250 inclusive, and converted to metres before
        // CalculateBMI.
        if (height >= 70 && height <= 250)
        {
            correctHeight = true;
            if (correctWeight)
            {
                // Example: 180 cm and 81 kg give 81 / (1.8 × 1.8) = 25.00.
                float heightInMeters = height / 100;
                bmi = CalculateBMI(weight, heightInMeters);
                bmiText.text = "Painoindeksisi: " + bmi.ToString("0.00");
            }
        }
        else if (height < 70 || height > 250)
        {
            correctHeight = false;
        }

        // Any failed field keeps the start button off and shows one hint line per failed field,
        // joined by newlines.
        if (!(correctWeight && correctAge && correctHeight))
        {
            List<string> lines = new List<string>();

            if (!correctWeight)
            {
                lines.Add("Syötä painosi kokonaislukuna. Laskuri tukee painoja välillä 50 - 200 kilogrammaa.");
            }

            if (!correctAge)
            {
                lines.Add("Syötä ikäsi kokonaislukuna. Laskuri hyväksyy iät välillä 18 - 120 vuotta.");
            }

            if (!correctHeight)
            {
                lines.Add("Syötä pituutesi kokonaislukuna esimerkiksi 170. Laskuri hyväksyy pituudet välillä 70 - 250.");
            }

            if (correctWeight)
            {
                lines.Remove("Syötä painosi kokonaislukuna. Laskuri tukee painoja välillä 50 - 200 kilogrammaa.");
            }
            if (correctAge)
            {
                lines.Remove("Syötä ikäsi kokonaislukuna. Laskuri hyväksyy iät välillä 18 - 120 vuotta.");
            }
            if (correctHeight)
            {
                lines.Remove("Syötä pituutesi kokonaislukuna esimerkiksi 170. Laskuri hyväksyy pituudet välillä 70 - 250.");
            }

            UI.feedbackText.text = string.Join("\n", lines);
            UI.proteinNeedCounted = false;
            UI.startGameButton.interactable = false;
            UI.ifNotProteinCalculated.SetActive(true);
        }
        else
        {
            UI.feedbackText.text = "Laskutoimitus onnistui";
            UI.proteinNeedCounted = true;
            UI.startGameButton.interactable = true;
            UI.ifNotProteinCalculated.SetActive(false);
            // Invoke finds the method by its string name, so renaming BMIExplained would stop the
            // category message without a compile error.
            Invoke("BMIExplained", 2);
        }
    }

    /// <summary>
    /// Neighbouring bands overlap by 0.1, and later checks overwrite earlier ones, so in an overlap
    /// the higher band wins; example: a BMI of 24.95 passes both the normal check and the next one
    /// and shows the second message.
    /// </summary>
    private void BMIExplained()
    {
        if (bmi > 0 && bmi < 15)
        {
            UI.feedbackText.text = "Painoindeksisi viittaa sairaanloiseen alipainoon";
        }

        if (bmi > 14.9 && bmi < 18)
        {
            UI.feedbackText.text = "Painoindeksisi viittaa merkittävään alipainoon";
        }

        if (bmi > 17.9 && bmi < 19)
        {
            UI.feedbackText.text = "Painoindeksisi viittaa lievään alipainoon";
        }

        if (bmi > 18.9 && bmi < 25)
        {
            UI.feedbackText.text = "Painoindeksisi viittaa normaaliin painoon";
        }

        if (bmi > 24.9 && bmi < 30)
        {
            UI.feedbackText.text = "Painoindeksisi viittaa lievään ylipainoon";
        }

        if (bmi > 29.9 && bmi < 35)
        {
            UI.feedbackText.text = "Painoindeksisi viittaa merkittävään ylipainoon";
        }

        if (bmi > 34.9 && bmi < 40)
        {
            UI.feedbackText.text = "Painoindeksisi viittaa vaikeaan ylipainoon";
        }

        if (bmi > 39.9)
        {
            UI.feedbackText.text = "Painoindeksisi viittaa sairaanloiseen ylipainoon";
        }
    }
}
