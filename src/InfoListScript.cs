/*
 * Shows one exercise fact in this object's TextMeshPro text, rewriting it every frame from
 * informationList at index randomFact. Start appends four Finnish-language facts. FactUpdater,
 * which BikeMove calls on each goal, moves the index forward one place and then holds at the last
 * entry. The index is never chosen at random.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InfoListScript : MonoBehaviour
{
    public int randomFact;
    /// <summary>
    /// Start appends its facts after any entries already held in the list.
    /// </summary>
    public List<string> informationList = new();
    TextMeshProUGUI editableText;

    void Start()
    {
        randomFact = 0;
        editableText = GetComponent<TextMeshProUGUI>();
    
        informationList.Add("Säännöllinen liikkuminen lisää arjen toimintakykyä ja vireyttä. Liikkumisen ja vireyden pohjana on riittävästi palauttavaa unta. Lisäksi on hyvä kiinnittää huomiota paikallaan olon vähentämiseksi kuten tv:n katselun lomassa voi nousta säännöllisesti liikuskelemaan. ");
        informationList.Add("Kaikenlainen liikkuminen kannattaa: kotiaskareet, ulkoilu, kauppareissut ja muut tavalliset puuhat. Tee päivittäisiä valintoja kuten kävele portaat hissin käytön sijaan, mene kauppaan kävellen auton sijaan, jää bussista aiemmin pois ja kävele loppumatka");
        informationList.Add("Sydämen sykettä kohottavaa liikkumista on hyvä harrastaa säännöllisesti. Reipasta liikkumista 2 tuntia 30 minuuttia viikossa tai rasittavaa liikkumista 1 tunti ja 15 minuuttia viikossa. Liikkuminen on reipasta, jos pystyt puhumaan hengästymisestä huolimatta. Saat samat terveyshyödyt lyhyemmässä ajassa, kun lisäät liikkumisesi tehoa");
        informationList.Add("Lihasvoimaa, tasapainoa ja notkeutta tulisi harrastaa ainakin kaksi kertaa viikossa. Kuormita suuria lihaksiasi ja haasta tasapainoasi. Yhdistä liikkumiseen venyttelyä.");
    }

    void Update()
    {
        // Because the text is rewritten every frame, a change of index shows on the next frame.
        editableText.text = informationList[randomFact];
    }

    public void FactUpdater()
    {
        // With four entries, the index goes 0, 1, 2, 3 and then stays at 3.
        if (randomFact < informationList.Count - 1)
        {
            randomFact++;
        }
    }


}
