/*
 * Tracks which of three hand-held objects the player carries. It shows or hides each model and
 * keeps a matching flag, which the hazards read before killing.
 */
using UnityEngine;

public class EquipAnObject : MonoBehaviour
{
    public GameObject rateau;
    public GameObject baton;
    public GameObject partition;
    public bool isRateau = false;
    public bool isBaton = false;
    public bool isPartition = false;

    void Start()
    {
    }
    
    void Update()
    {
        
    }

    /// <summary>
    /// Only the exact strings Rateau, Baton and Partition match. Any other value, including one in
    /// a different case, changes nothing. Equipping the same item twice leaves the same state.
    /// </summary>
    public void EquipObjet(string objet)
    {
        if (objet == "Rateau")
        {
            rateau.SetActive(true);
            isRateau = true;
        }
        else if (objet == "Baton")
        {
            baton.SetActive(true);
            isBaton = true;
        }
        else if (objet == "Partition")
        {
            partition.SetActive(true);
            isPartition = true;
        } 
    }

    /// <summary>
    /// Mirrors EquipObjet with the same names. Cable, Ruche and JeterGuitare call it before a
    /// death.
    /// </summary>
    public void UnequipObjet(string objet)
    {
        if (objet == "Rateau")
        {
            rateau.SetActive(false);
            isRateau = false;
        }
        else if (objet == "Baton")
        {
            baton.SetActive(false);
            isBaton = false;
        }
        else if (objet == "Partition")
        {
            partition.SetActive(false);
            isPartition = false;
        } 
    }
}
