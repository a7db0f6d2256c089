/*
 * Tracks live NPCs. Each NPCHit adds itself at Start and removes itself just before it is
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCManager : MonoBehaviour
{
    public List<NPCHit> npcList = new List<NPCHit>();

    public void AddNPCToList(NPCHit npcHit)
    {
        npcList.Add(npcHit);
    }

    public void RemoveNPCFromList(NPCHit npcHit)
    {
        npcList.Remove(npcHit);
    }
}
