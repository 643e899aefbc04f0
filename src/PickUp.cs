/*
 * Gives the player the item named by objet when they hold E inside this trigger, and hides the
 * assigned world object.
 */
using UnityEngine;

public class PickUp : MonoBehaviour
{
    public string objet;
    /// <summary>
    /// This field hides the inherited gameObject property, so the inspector-assigned object is the
    /// one that gets hidden.
    /// </summary>
    public GameObject gameObject;
    void Start()
    {
    }
    
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider collision)
    {
        if (Input.GetKey(KeyCode.E) && collision.CompareTag("Player"))
        {
            gameObject.SetActive(false);
            collision.GetComponent<EquipAnObject>().EquipObjet(objet);
        }
    }
}
