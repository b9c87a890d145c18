/*
 * Each time it is enabled, asks UpgradeManager to prepare the next item, then hovers 6 units above
 * the player for 2.6 s. The item is activated and the box disabled when that time ends or when a
 * layer-16 collider enters, whichever happens first.
 */
using UnityEngine;

public class ItemBox : MonoBehaviour {

    private bool aktivoitu;
    private float dropTime;
    private float dropDelay = 2.6f;
    private int heightOffset = 6;

    void OnEnable()
    {

        aktivoitu = false;
        UpgradeManager.Instance.PrepareNextItem();
        dropTime = Time.time + dropDelay;
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 16 && GameManager.Instance != null && !aktivoitu)
        {
            EquipItem();
        }
    }

    void Update()
    {
        // Once the delay has run out, Update hands over to EquipItem.
        if (!aktivoitu && dropTime > Time.time)
        {
            transform.position = GameManager.Instance.getPlayerCurrentPos() + Vector3.up * heightOffset;
        }
        else
        {
            EquipItem();
        }
    }

    public void EquipItem()
    {
        // The aktivoitu flag makes ActivateNextItem run only once per enable, whether the trigger
        // or the timer gets here first.
        if (!aktivoitu)
        {
            aktivoitu = true;
            UpgradeManager.Instance.ActivateNextItem();
            gameObject.SetActive(false);
        }
    }
}
